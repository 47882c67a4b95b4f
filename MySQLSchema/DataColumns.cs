/*
 * Fills _ds, under _tableName, with one row per column of the current database's base tables,
 * ordered by table and position. Its column set differs from that of Columns: it lacks
 * USER_DATA_TYPE and the seed and increment fields, and it adds constraint_name and PK_POSITION.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads the columns of the base tables with their primary key position, identity and computed flags, for the data comparison.
	/// </summary>
	public class DataColumns : MideNor.Columns
	{
		/// <summary>
		/// The inner join to TABLES drops view columns. The left join keeps columns outside the
		/// primary key, with NULL constraint_name and PK_POSITION. A column occurs at most once in
		/// PRIMARY, so the join adds no rows. With PRIMARY KEY (b, a), column a gets
		/// ORDINAL_POSITION 1 and PK_POSITION 2.
		/// </summary>
		protected new string _sql = @"SELECT C.TABLE_SCHEMA,
	C.TABLE_NAME,
	C.COLUMN_NAME,
	K.CONSTRAINT_NAME AS constraint_name,
	C.ORDINAL_POSITION,
	K.ORDINAL_POSITION AS PK_POSITION,
	C.COLUMN_DEFAULT,
	C.IS_NULLABLE,
	C.DATA_TYPE,
	C.CHARACTER_MAXIMUM_LENGTH,
	C.CHARACTER_OCTET_LENGTH,
	C.NUMERIC_PRECISION,
	NULL AS NUMERIC_PRECISION_RADIX,
	C.NUMERIC_SCALE,
	C.DATETIME_PRECISION,
	NULL AS CHARACTER_SET_CATALOG,
	NULL AS CHARACTER_SET_SCHEMA,
	C.CHARACTER_SET_NAME,
	NULL AS COLLATION_CATALOG,
	NULL AS COLLATION_SCHEMA,
	C.COLLATION_NAME,
	C.COLUMN_TYPE,
	IFNULL(C.EXTRA, '') AS EXTRA,
	NULL AS DOMAIN_CATALOG,
	NULL AS DOMAIN_SCHEMA,
	NULL AS DOMAIN_NAME,
	0 AS IS_ROWGUIDCOL,
	C.IS_GENERATED = 'ALWAYS' AS IS_COMPUTED,
	C.EXTRA LIKE '%auto_increment%' AS IS_IDENTITY,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.COLUMNS C
	INNER JOIN INFORMATION_SCHEMA.TABLES T ON T.TABLE_SCHEMA = C.TABLE_SCHEMA AND T.TABLE_NAME = C.TABLE_NAME AND T.TABLE_TYPE IN ('BASE TABLE', 'SYSTEM VERSIONED')
	LEFT OUTER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE K ON K.TABLE_SCHEMA = C.TABLE_SCHEMA AND K.TABLE_NAME = C.TABLE_NAME
		AND K.COLUMN_NAME = C.COLUMN_NAME AND K.CONSTRAINT_NAME = 'PRIMARY'
WHERE C.TABLE_SCHEMA = DATABASE()
ORDER BY C.TABLE_NAME, C.ORDINAL_POSITION";

		public DataColumns(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public DataColumns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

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
