/*
 * Lists every constraint on the user's tables, one row each, with its type code spelled out. It
 * fills the DataSet table named by _tableName through an OracleDataAdapter built from the
 * connection string.
 */
using System.Data;
using System.Data.OracleClient;
using MideNor;
using Common;

namespace OracleSchema
{
	public class Constraints : MideNor.Constraints
	{
		/// <summary>
		/// Codes P, C, R and U become PRIMARY KEY, CHECK, FOREIGN KEY and UNIQUE, and any other
		/// code passes through unchanged. CONSTRAINT_SCHEMA and TABLE_SCHEMA both carry the
		/// tablespace name.
		/// </summary>
		protected string _sql =
			@"SELECT t.tablespace_name AS CONSTRAINT_SCHEMA, C.constraint_name, t.tablespace_name AS TABLE_SCHEMA, t.table_name,
		                           CASE C.constraint_type
		   		                        WHEN 'P' THEN 'PRIMARY KEY'
				                        WHEN 'C' THEN 'CHECK'
										WHEN 'R' THEN 'FOREIGN KEY'
                                        WHEN 'U' THEN 'UNIQUE'
										ELSE C.constraint_type
			                        END AS CONSTRAINT_TYPE,
			                        2 AS COMPARED
	                                FROM USER_CONSTRAINTS C inner join USER_TABLES t ON C.table_name = t.table_name";

		public Constraints(DBConnectionInfo connectionInfo) : base(connectionInfo)
		{
		}

		public Constraints(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
		{

		}

        protected override IDbDataAdapter GetDataAdapter()
        {
            return new OracleDataAdapter(_sql, _connectionInfo.connectionString);
        }

        protected override void Execute(IDbDataAdapter da)
        {
            ((OracleDataAdapter)da).Fill(_ds, _tableName.ToString());
        }

	}
}
