using System.Data;
using System.Data.SqlClient;
using Common;

namespace MSSQLSchema
{
	/// <summary>
	/// Reads one row per constraint column, in the Oracle reader's column order. For foreign keys
	/// PK_* name the referenced table and column and FK_* the owning side; for the other
	/// constraints PK_* repeat the owning table and column. Check and default constraints carry
	/// their expression in CHECK_CLAUSE; a table-level check gives its own name as the column.
	/// </summary>
	public class ConstraintColumns : MideNor.ConstraintColumns
	{
		protected string _sql = @"SELECT TC.CONSTRAINT_SCHEMA, TC.CONSTRAINT_NAME, TC.TABLE_SCHEMA, TC.TABLE_NAME, TC.CONSTRAINT_TYPE,
	K.COLUMN_NAME, C.DATA_TYPE AS COLUMN_TYPE, K.ORDINAL_POSITION, NULL AS CHECK_CLAUSE,
	ISNULL(K2.TABLE_SCHEMA, K.TABLE_SCHEMA) AS PK_SCHEMA, ISNULL(K2.TABLE_NAME, K.TABLE_NAME) AS PK_TABLE, ISNULL(K2.COLUMN_NAME, K.COLUMN_NAME) AS PK_COLUMN,
	CASE WHEN K2.COLUMN_NAME IS NULL THEN NULL ELSE K.TABLE_SCHEMA END AS FK_SCHEMA,
	CASE WHEN K2.COLUMN_NAME IS NULL THEN NULL ELSE K.TABLE_NAME END AS FK_TABLE,
	CASE WHEN K2.COLUMN_NAME IS NULL THEN NULL ELSE K.COLUMN_NAME END AS FK_COLUMN,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS TC
	INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE K ON K.CONSTRAINT_SCHEMA = TC.CONSTRAINT_SCHEMA AND K.CONSTRAINT_NAME = TC.CONSTRAINT_NAME
	INNER JOIN INFORMATION_SCHEMA.COLUMNS C ON C.TABLE_SCHEMA = K.TABLE_SCHEMA AND C.TABLE_NAME = K.TABLE_NAME AND C.COLUMN_NAME = K.COLUMN_NAME
	LEFT OUTER JOIN INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS R ON R.CONSTRAINT_SCHEMA = TC.CONSTRAINT_SCHEMA AND R.CONSTRAINT_NAME = TC.CONSTRAINT_NAME
	LEFT OUTER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE K2 ON K2.CONSTRAINT_SCHEMA = R.UNIQUE_CONSTRAINT_SCHEMA AND K2.CONSTRAINT_NAME = R.UNIQUE_CONSTRAINT_NAME AND K2.ORDINAL_POSITION = K.ORDINAL_POSITION
UNION ALL
SELECT SCHEMA_NAME(CK.schema_id), CK.name, SCHEMA_NAME(T.schema_id), T.name, 'CHECK',
	ISNULL(COL.name, CK.name), NULL, 1, CK.definition,
	SCHEMA_NAME(T.schema_id), T.name, ISNULL(COL.name, CK.name), NULL, NULL, NULL, 2
FROM sys.check_constraints CK INNER JOIN sys.tables T ON CK.parent_object_id = T.object_id
	LEFT OUTER JOIN sys.columns COL ON COL.object_id = T.object_id AND COL.column_id = CK.parent_column_id
UNION ALL
SELECT SCHEMA_NAME(D.schema_id), D.name, SCHEMA_NAME(T.schema_id), T.name, 'DEFAULT',
	COL.name, NULL, 1, D.definition,
	SCHEMA_NAME(T.schema_id), T.name, COL.name, NULL, NULL, NULL, 2
FROM sys.default_constraints D INNER JOIN sys.tables T ON D.parent_object_id = T.object_id
	INNER JOIN sys.columns COL ON COL.object_id = T.object_id AND COL.column_id = D.parent_column_id
ORDER BY 8";

		public ConstraintColumns(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public ConstraintColumns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

		protected override IDbDataAdapter GetDataAdapter()
		{
			return new SqlDataAdapter(_sql, _connectionInfo.connectionString);
		}

		protected override void Execute(IDbDataAdapter da)
		{
			((SqlDataAdapter)da).Fill(_ds, _tableName.ToString());
		}
	}
}
