/*
 * Fills _ds, under _tableName, with one row per index of the current database, folded from the
 * per-column rows of STATISTICS.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads one row per index; INDEX_TYPE is the method written after USING.
	/// </summary>
	public class Indexes : MideNor.Indexes
	{
		/// <summary>
		/// MAX over a boolean gives 1 if any column row matches, and an index on (a, b) has two
		/// rows but yields one. The primary key has NON_UNIQUE 0, so it is also flagged unique.
		/// </summary>
		protected new string _sql = @"SELECT TABLE_SCHEMA,
	TABLE_NAME,
	INDEX_NAME,
	MAX(INDEX_TYPE) AS INDEX_TYPE,
	MAX(INDEX_NAME = 'PRIMARY') AS IS_PRIMARY_KEY,
	MAX(NON_UNIQUE = 0) AS IS_UNIQUE_CONSTRAINT,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.STATISTICS
WHERE TABLE_SCHEMA = DATABASE()
GROUP BY TABLE_SCHEMA, TABLE_NAME, INDEX_NAME";

		public Indexes(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Indexes(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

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
