/*
 * Fills _ds, under _tableName, with one row per primary key column of the current database, in the
 * ConstraintColumns column set.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads the primary key columns only, for the data comparison.
	/// </summary>
	public class DataConstraintColumns : MideNor.ConstraintColumns
	{
		/// <summary>
		/// Only PRIMARY rows pass, so the type is a literal, PK_* repeat the owning table and FK_*
		/// are NULL. Sorting by key position alone interleaves tables: keys t1(a, b) and t2(c)
		/// yield a and c before b.
		/// </summary>
		protected new string _sql = @"SELECT K.CONSTRAINT_SCHEMA,
	K.CONSTRAINT_NAME,
	K.TABLE_SCHEMA,
	K.TABLE_NAME,
	'PRIMARY KEY' AS CONSTRAINT_TYPE,
	K.COLUMN_NAME,
	NULL AS COLUMN_TYPE,
	K.ORDINAL_POSITION,
	NULL AS CHECK_CLAUSE,
	K.TABLE_SCHEMA AS PK_SCHEMA,
	K.TABLE_NAME AS PK_TABLE,
	K.COLUMN_NAME AS PK_COLUMN,
	NULL AS FK_SCHEMA,
	NULL AS FK_TABLE,
	NULL AS FK_COLUMN,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE K
WHERE K.TABLE_SCHEMA = DATABASE() AND K.CONSTRAINT_NAME = 'PRIMARY'
ORDER BY K.ORDINAL_POSITION";

		public DataConstraintColumns(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public DataConstraintColumns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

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
