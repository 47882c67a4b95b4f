/*
 * Narrows ConstraintColumns to primary key columns, one row per key column with its position, for
 * OracleDataSchema. It keeps the inherited Execute and replaces only the query and the adapter
 * that runs it.
 */
using System.Data;
using System.Data.OracleClient;
using MideNor;
using Common;

namespace OracleSchema
{
	public class DataConstraintColumns : ConstraintColumns
	{
		/// <summary>
		/// Hides ConstraintColumns._sql. The base constructor first sets that field to the full
		/// query, and this constructor then sets this one, so each instance holds both.
		/// </summary>
		protected new string _sql;

		public DataConstraintColumns(DBConnectionInfo connectionInfo) : this(new DataSet(), connectionInfo)
		{
		}

		public DataConstraintColumns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
		{
			_sql =
				@"SELECT k.tablespace_name AS CONSTRAINT_SCHEMA, t.CONSTRAINT_NAME, k.tablespace_name AS TABLE_SCHEMA, k.table_name, 
	                CASE t.constraint_type
		                 WHEN 'P' THEN 'PRIMARY KEY'
		                 ELSE ''
	                END AS CONSTRAINT_TYPE, C.COLUMN_NAME, null as COLUMN_TYPE, C.position AS ORDINAL_POSITION, NULL AS check_clause, 
	                k.tablespace_name AS FK_SCHEMA, NULL AS FK_COLUMN, k.tablespace_name AS PK_SCHEMA, k.table_name AS PK_TABLE, C.COLUMN_NAME AS PK_COLUMN, 2 AS COMPARED   
	                FROM USER_TABLES k inner join USER_CONSTRAINTS t ON k.table_name = t.table_name 
		                inner join USER_CONS_COLUMNS C ON t.CONSTRAINT_NAME = C.CONSTRAINT_NAME AND t.constraint_type = 'P'";
		}

        /// <summary>
        /// The override is needed because the inherited GetDataAdapter reads
        /// ConstraintColumns._sql.
        /// </summary>
        protected override IDbDataAdapter GetDataAdapter()
        {
            // Both constructors set this field; the base query stays the fallback.
            return new OracleDataAdapter(_sql ?? base._sql, _connectionInfo.connectionString);
        }
	}
}
