/*
 * Fills _ds, under _tableName, with the constraint list of the current database; rows come in the
 * server's order, since the query has no ORDER BY.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads one row per constraint of the database's tables.
	/// </summary>
	public class Constraints : MideNor.Constraints
	{
		/// <summary>
		/// If the connection has no default database, DATABASE() is NULL and no row matches.
		/// </summary>
		protected new string _sql = @"SELECT CONSTRAINT_SCHEMA,
	CONSTRAINT_NAME,
	TABLE_SCHEMA,
	TABLE_NAME,
	CONSTRAINT_TYPE,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS
WHERE TABLE_SCHEMA = DATABASE()";

		public Constraints(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Constraints(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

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
