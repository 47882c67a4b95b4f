/*
 * Reads the columns of every table the connected user owns from USER_TAB_COLUMNS, ordered by table
 * and column position, into the shared DataSet. GetDataAdapter wraps the query and connection
 * string in an OracleDataAdapter, and Execute fills the table named by _tableName with it.
 */
using System.Data;
using System.Data.OracleClient;
using Common;
using MideNor;

namespace OracleSchema
{
	public class Columns : MideNor.Columns
	{
		/// <summary>
		/// The inner join to USER_TABLES keeps only table columns, so view columns are left out.
		/// TABLE_SCHEMA is the tablespace name, and NULLABLE 'Y' becomes 'YES' while any other
		/// value becomes 'NO'.
		/// </summary>
		protected string _sql =
			@"SELECT T.TABLESPACE_NAME AS TABLE_SCHEMA,
	C.TABLE_NAME,
	C.COLUMN_NAME,
	C.COLUMN_ID AS ORDINAL_POSITION,
	C.DATA_DEFAULT AS COLUMN_DEFAULT,
	CASE C.NULLABLE 
		             WHEN 'Y' THEN 'YES'
		             ELSE 'NO'
	            END AS IS_NULLABLE,
	C.DATA_TYPE,
    NULL AS USER_DATA_TYPE_SCHEMA,
    NULL AS USER_DATA_TYPE,
	C.CHAR_LENGTH AS CHARACTER_MAXIMUM_LENGTH,
	NULL AS CHARACTER_OCTET_LENGTH,
	C.DATA_PRECISION AS NUMERIC_PRECISION,
	NULL AS NUMERIC_PRECISION_RADIX,
	C.DATA_SCALE AS NUMERIC_SCALE,
	NULL AS DATETIME_PRECISION,
	NULL AS CHARACTER_SET_CATALOG,
	NULL AS CHARACTER_SET_SCHEMA,
	C.CHARACTER_SET_NAME,
	NULL AS COLLATION_CATALOG,
	NULL AS COLLATION_SCHEMA,
	NULL AS COLLATION_NAME,
    NULL AS COLUMN_TYPE,
	NULL AS EXTRA,
	NULL AS DOMAIN_CATALOG,
	NULL AS DOMAIN_SCHEMA,
	NULL AS DOMAIN_NAME, 
	NULL AS IS_ROWGUIDCOL, 
	NULL AS IS_COMPUTED, 
	NULL AS IS_IDENTITY, 
	NULL AS SEED_VALUE, 
	NULL AS INCREMENT_VALUE, 
	NULL AS IS_NOT_FOR_REPLICATION,
	2 AS COMPARED 
FROM USER_TAB_COLUMNS C INNER JOIN USER_TABLES T
	   ON C.TABLE_NAME = T.TABLE_NAME
ORDER BY C.TABLE_NAME, C.COLUMN_ID";

		public Columns(DBConnectionInfo connectionInfo) : base(connectionInfo)
		{

		}

		public Columns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
		{

		}

        protected override IDbDataAdapter GetDataAdapter()
        {
            return new OracleDataAdapter(_sql, _connectionInfo.connectionString);
        }

        /// <summary>
        /// The cast expects the adapter from GetDataAdapter; any other IDbDataAdapter throws
        /// InvalidCastException.
        /// </summary>
        protected override void Execute(IDbDataAdapter da)
        {
            ((OracleDataAdapter)da).Fill(_ds, _tableName.ToString());
        }
	}
}
