/*
 * Lists the current database's base and system-versioned tables in name order, reporting both
 * kinds as BASE TABLE, for the data comparison.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads the base tables only, for the data comparison.
	/// </summary>
	public class DataTables : MideNor.Tables
	{
		/// <summary>
		/// This field hides the base field with new, so only code compiled in this class, like
		/// GetDataAdapter below, uses this query.
		/// </summary>
		protected new string _sql = @"SELECT TABLE_SCHEMA,
	TABLE_NAME,
	'BASE TABLE' AS TABLE_TYPE,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.TABLES
WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE IN ('BASE TABLE', 'SYSTEM VERSIONED')
ORDER BY TABLE_NAME";

		public DataTables(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public DataTables(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

		protected override IDbDataAdapter GetDataAdapter()
		{
			return new MySqlDataAdapter(_sql, _connectionInfo.connectionString);
		}

		protected override void Execute(IDbDataAdapter da)
		{
			((MySqlDataAdapter)da).Fill(_ds, _tableName.ToString());
		}
	}
}
