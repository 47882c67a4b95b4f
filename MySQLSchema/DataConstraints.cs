/*
 * Fills _ds, under _tableName, with the primary keys of the current database's tables, one row per
 * table that has one, in the server's order.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads the primary keys only, for the data comparison.
	/// </summary>
	public class DataConstraints : MideNor.Constraints
	{
		/// <summary>
		/// UNIQUE and FOREIGN KEY constraints are filtered out here, and a table without a primary
		/// key gives no row.
		/// </summary>
		protected new string _sql = @"SELECT CONSTRAINT_SCHEMA,
	CONSTRAINT_NAME,
	TABLE_SCHEMA,
	TABLE_NAME,
	CONSTRAINT_TYPE,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS
WHERE TABLE_SCHEMA = DATABASE() AND CONSTRAINT_TYPE = 'PRIMARY KEY'";

		public DataConstraints(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public DataConstraints(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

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
