using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads one row per constraint column in the Oracle reader's column order. For foreign keys PK_* name the referenced table and column and FK_* the owning side; for the other keys PK_* repeat the owning table, since every MySQL primary key is named PRIMARY. Check constraints carry their clause; a table-level check has an empty column name.
	/// </summary>
	public class ConstraintColumns : MideNor.ConstraintColumns
	{
		protected new string _sql = @"SELECT K.CONSTRAINT_SCHEMA,
	K.CONSTRAINT_NAME,
	K.TABLE_SCHEMA,
	K.TABLE_NAME,
	TC.CONSTRAINT_TYPE,
	K.COLUMN_NAME,
	C.COLUMN_TYPE,
	K.ORDINAL_POSITION,
	NULL AS CHECK_CLAUSE,
	COALESCE(K.REFERENCED_TABLE_SCHEMA, K.TABLE_SCHEMA) AS PK_SCHEMA,
	COALESCE(K.REFERENCED_TABLE_NAME, K.TABLE_NAME) AS PK_TABLE,
	COALESCE(K.REFERENCED_COLUMN_NAME, K.COLUMN_NAME) AS PK_COLUMN,
	CASE WHEN TC.CONSTRAINT_TYPE = 'FOREIGN KEY' THEN K.TABLE_SCHEMA END AS FK_SCHEMA,
	CASE WHEN TC.CONSTRAINT_TYPE = 'FOREIGN KEY' THEN K.TABLE_NAME END AS FK_TABLE,
	CASE WHEN TC.CONSTRAINT_TYPE = 'FOREIGN KEY' THEN K.COLUMN_NAME END AS FK_COLUMN,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE K
	INNER JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS TC ON TC.CONSTRAINT_SCHEMA = K.CONSTRAINT_SCHEMA AND TC.TABLE_NAME = K.TABLE_NAME AND TC.CONSTRAINT_NAME = K.CONSTRAINT_NAME
	INNER JOIN INFORMATION_SCHEMA.COLUMNS C ON C.TABLE_SCHEMA = K.TABLE_SCHEMA AND C.TABLE_NAME = K.TABLE_NAME AND C.COLUMN_NAME = K.COLUMN_NAME
WHERE K.TABLE_SCHEMA = DATABASE()
UNION ALL
SELECT CONSTRAINT_SCHEMA, CONSTRAINT_NAME, CONSTRAINT_SCHEMA, TABLE_NAME, 'CHECK',
	CASE WHEN LEVEL = 'Column' THEN CONSTRAINT_NAME ELSE '' END, NULL, 1, CHECK_CLAUSE,
	CONSTRAINT_SCHEMA, TABLE_NAME, CASE WHEN LEVEL = 'Column' THEN CONSTRAINT_NAME ELSE '' END, NULL, NULL, NULL, 2
FROM INFORMATION_SCHEMA.CHECK_CONSTRAINTS
WHERE CONSTRAINT_SCHEMA = DATABASE()
ORDER BY ORDINAL_POSITION";

		public ConstraintColumns(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public ConstraintColumns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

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
