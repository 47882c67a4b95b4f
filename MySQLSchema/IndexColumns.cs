/*
 * Fills _ds, under _tableName, with one row per indexed column of the current database.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads the index columns in key order.
	/// </summary>
	public class IndexColumns : MideNor.IndexColumns
	{
		/// <summary>
		/// SEQ_IN_INDEX is not returned, so row order is the only record of a column's place: index
		/// (b, a) gives b, then a.
		/// </summary>
		protected new string _sql = @"SELECT TABLE_SCHEMA,
	TABLE_NAME,
	INDEX_NAME,
	INDEX_TYPE,
	COLUMN_NAME,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.STATISTICS
WHERE TABLE_SCHEMA = DATABASE()
ORDER BY TABLE_NAME, INDEX_NAME, SEQ_IN_INDEX";

		public IndexColumns(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public IndexColumns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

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
