/*
 * Loads the primary key constraints of a SQL Server database for the data comparison, one row per
 * constraint with COMPARED set to 2, through an adapter built on the connection string.
 */
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Win32;
using MideNor;
using Common;

namespace MSSQLSchema
{
    /// <summary>
    /// Restricts constraints to primary keys, the only kind the data comparison needs.
    /// </summary>
    public class DataConstraints : Constraints
    {
        protected string _sql = @"select 
									CONSTRAINT_SCHEMA,
									CONSTRAINT_NAME,
									TABLE_SCHEMA,
									TABLE_NAME,
									CONSTRAINT_TYPE,
									2 as COMPARED
								from INFORMATION_SCHEMA.TABLE_CONSTRAINTS
								where CONSTRAINT_TYPE = 'PRIMARY KEY'";

        public DataConstraints(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
        public DataConstraints(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

        protected override IDbDataAdapter GetDataAdapter()
        {
            // The adapter gets a connection string rather than a connection, so Fill opens and
            // closes its own connection.
            return new SqlDataAdapter(_sql, _connectionInfo.connectionString);
        }
    }
}
