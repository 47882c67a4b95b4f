/*
 * Narrows Constraints to primary keys, one row per primary key of a user table, for
 * OracleDataSchema; Execute is inherited from Constraints.
 */
using System.Data;
using System.Data.OracleClient;
using MideNor;
using Common;

namespace OracleSchema
{
	public class DataConstraints : Constraints
	{
		protected new string _sql =
			@"SELECT t.tablespace_name AS CONSTRAINT_SCHEMA, C.constraint_name, t.tablespace_name AS TABLE_SCHEMA, t.table_name,
		                           CASE C.constraint_type
		   		                        WHEN 'P' THEN 'PRIMARY KEY'
				                        ELSE ''
			                        END AS CONSTRAINT_TYPE,
			                        2 AS COMPARED
	                                FROM USER_CONSTRAINTS C inner join USER_TABLES t ON C.table_name = t.table_name AND C.constraint_type = 'P'";

		public DataConstraints(DBConnectionInfo connectionInfo) : base(connectionInfo)
		{

		}

		public DataConstraints(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
		{
		}

        /// <summary>
        /// Overridden because the inherited GetDataAdapter reads Constraints._sql, which the new
        /// field here hides; without it the full constraint list would load.
        /// </summary>
        protected override IDbDataAdapter GetDataAdapter()
        {
            return new OracleDataAdapter(_sql, _connectionInfo.connectionString);
        }
	}
}
