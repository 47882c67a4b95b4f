/*
 * Lists every column of a SQL Server database as rows of one DataSet table. GetDataAdapter wraps
 * the query below in a SqlDataAdapter on the connection string, and Execute fills the DataSet
 * table named by _tableName from it. Execute casts its argument, so it must receive the adapter
 * that GetDataAdapter returned.
 */
using System.Data;
using System.Data.SqlClient;
using Common;

namespace MSSQLSchema
{
	/// <summary>
	/// Reads every column of the database's tables and views, in the column set the shared Columns
	/// base and the Oracle reader use; the flags and identity seed come from the sys views.
	/// </summary>
	public class Columns : MideNor.Columns
	{
		/// <summary>
		/// Each INFORMATION_SCHEMA column is matched to its sys.columns row through OBJECT_ID of
		/// the quoted schema and table name, so names with dots or brackets still resolve.
		/// USER_DATA_TYPE is filled only for user-defined types. A column without identity gets
		/// NULL seed and increment and 0 for IS_NOT_FOR_REPLICATION.
		/// </summary>
		protected string _sql = @"SELECT C.TABLE_SCHEMA,
	C.TABLE_NAME,
	C.COLUMN_NAME,
	C.ORDINAL_POSITION,
	C.COLUMN_DEFAULT,
	C.IS_NULLABLE,
	C.DATA_TYPE,
	CASE WHEN TY.is_user_defined = 1 THEN SCHEMA_NAME(TY.schema_id) END AS USER_DATA_TYPE_SCHEMA,
	CASE WHEN TY.is_user_defined = 1 THEN TY.name END AS USER_DATA_TYPE,
	C.CHARACTER_MAXIMUM_LENGTH,
	C.CHARACTER_OCTET_LENGTH,
	C.NUMERIC_PRECISION,
	C.NUMERIC_PRECISION_RADIX,
	C.NUMERIC_SCALE,
	C.DATETIME_PRECISION,
	C.CHARACTER_SET_CATALOG,
	C.CHARACTER_SET_SCHEMA,
	C.CHARACTER_SET_NAME,
	C.COLLATION_CATALOG,
	C.COLLATION_SCHEMA,
	C.COLLATION_NAME,
	NULL AS COLUMN_TYPE,
	'' AS EXTRA,
	C.DOMAIN_CATALOG,
	C.DOMAIN_SCHEMA,
	C.DOMAIN_NAME,
	SC.is_rowguidcol AS IS_ROWGUIDCOL,
	SC.is_computed AS IS_COMPUTED,
	SC.is_identity AS IS_IDENTITY,
	CAST(IC.seed_value AS varchar(40)) AS SEED_VALUE,
	CAST(IC.increment_value AS varchar(40)) AS INCREMENT_VALUE,
	ISNULL(IC.is_not_for_replication, 0) AS IS_NOT_FOR_REPLICATION,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.COLUMNS C
	INNER JOIN sys.columns SC ON SC.object_id = OBJECT_ID(QUOTENAME(C.TABLE_SCHEMA) + '.' + QUOTENAME(C.TABLE_NAME)) AND SC.name = C.COLUMN_NAME
	INNER JOIN sys.types TY ON TY.user_type_id = SC.user_type_id
	LEFT OUTER JOIN sys.identity_columns IC ON IC.object_id = SC.object_id AND IC.column_id = SC.column_id
ORDER BY C.TABLE_SCHEMA, C.TABLE_NAME, C.ORDINAL_POSITION";

		public Columns(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Columns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

		protected override IDbDataAdapter GetDataAdapter()
		{
			return new SqlDataAdapter(_sql, _connectionInfo.connectionString);
		}

		/// <summary>
		/// Fill adds the rows to the table of that name in _ds, creating it if absent.
		/// </summary>
		protected override void Execute(IDbDataAdapter da)
		{
			((SqlDataAdapter)da).Fill(_ds, _tableName.ToString());
		}
	}
}
