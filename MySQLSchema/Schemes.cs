using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads the connected database as the only schema.
	/// </summary>
	public class Schemes : MideNor.Schemes
	{
		/// <summary>
		/// Only the connected database matches, so at most one row comes back. SCHEMA_OWNER is
		/// filled with NULL so the column set stays complete.
		/// </summary>
		protected new string _sql = @"SELECT SCHEMA_NAME,
	NULL AS SCHEMA_OWNER,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.SCHEMATA
WHERE SCHEMA_NAME = DATABASE()";

		public Schemes(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Schemes(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

		protected override IDbDataAdapter GetDataAdapter()
		{
			return new MySqlDataAdapter(_sql, _connectionInfo.connectionString);
		}

		/// <summary>
		/// The table name given to Fill must be the one the base class later looks up in _ds.
		/// </summary>
		protected override void Execute(IDbDataAdapter da)
		{
			((MySqlDataAdapter)da).Fill(_ds, _tableName.ToString());
		}
	}
}
