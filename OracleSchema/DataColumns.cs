/*
 * Loads every column of the user's tables, as Columns does, and adds the primary key each column
 * belongs to; OracleDataSchema uses it in place of Columns. It derives from MideNor.Columns
 * directly, so it shares only that base class with OracleSchema.Columns.
 */
using System.Data;
using System.Data.OracleClient;
using MideNor;
using Common;

namespace OracleSchema
{
	public class DataColumns : MideNor.Columns
	{
		/// <summary>
		/// The first left join attaches the table's primary key to every column of that table. So
		/// constraint_name holds the key's name even on non-key columns, and is NULL only where the
		/// table has no primary key. The second join matches the column itself, so PK_POSITION is
		/// the column's place in the key, for example 2 for the second key column, and NULL outside
		/// the key.
		/// </summary>
		protected string _sql =
			@"SELECT t.tablespace_name AS TABLE_SCHEMA, t.table_name, C.column_name, uc.constraint_name, C.column_id AS ORDINAL_POSITION, 
	            cc.position AS PK_POSITION, C.DATA_DEFAULT AS COLUMN_DEFAULT, 
	            CASE C.NULLABLE 
		             WHEN 'Y' THEN 'YES'
		             ELSE 'NO'
	            END AS IS_NULLABLE, C.DATA_TYPE, C.CHAR_LENGTH AS CHARACTER_MAXIMUM_LENGTH,
	            NULL AS CHARACTER_OCTET_LENGTH, C.DATA_PRECISION AS NUMERIC_PRECISION, NULL AS NUMERIC_PRECISION_RADIX, 
	            C.DATA_SCALE AS NUMERIC_SCALE, NULL AS DATETIME_PRECISION, NULL AS CHARACTER_SET_CATALOG, NULL AS CHARACTER_SET_SCHEMA,
	            C.CHARACTER_SET_NAME, NULL AS COLLATION_CATALOG, NULL AS COLLATION_SCHEMA, NULL AS COLLATION_NAME,
	            NULL AS COLUMN_TYPE, NULL AS EXTRA, NULL AS DOMAIN_CATALOG, NULL AS DOMAIN_SCHEMA, NULL AS DOMAIN_NAME,  0 AS IS_ROWGUIDCOL, 0 AS IS_COMPUTED, 0 AS IS_IDENTITY, 2 AS COMPARED
	            FROM USER_TABLES t inner join USER_TAB_COLUMNS C ON t.table_name = C.table_name
	            left outer join USER_CONSTRAINTS uc ON t.table_name = uc.table_name AND uc.constraint_type = 'P'
	            left outer join USER_CONS_COLUMNS cc ON t.table_name = cc.table_name AND C.column_name = cc.column_name AND uc.constraint_name = cc.constraint_name
	            ORDER BY t.table_name, c.column_id";

		public DataColumns(DBConnectionInfo connectionInfo) : base(connectionInfo)
		{

		}

		public DataColumns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
		{

		}

        protected override IDbDataAdapter GetDataAdapter()
        {
            return new OracleDataAdapter(_sql, _connectionInfo.connectionString);
        }

        protected override void Execute(IDbDataAdapter da)
        {
            try
            {
                ((OracleDataAdapter)da).Fill(_ds, _tableName.ToString());
            }
            catch (System.Exception)
            {
                throw;
            }
            
        }
	}
}
