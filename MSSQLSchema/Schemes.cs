/*
 * Lists SQL Server schemas with their owners, ordered by name, into the DataSet table named by
 * _tableName.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using MideNor;
using Common;

namespace MSSQLSchema
{
    public class Schemes : MideNor.Schemes
    {
        /// <summary>
        /// SCHEMATA gives one row per schema of the connection's current database, and COMPARED is
        /// fixed at 2.
        /// </summary>
        protected string _sql = "SELECT SCHEMA_NAME, SCHEMA_OWNER, 2 AS COMPARED FROM INFORMATION_SCHEMA.SCHEMATA ORDER BY SCHEMA_NAME";

        public Schemes(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
        public Schemes(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

        protected override IDbDataAdapter GetDataAdapter()
        {
			return new SqlDataAdapter(this._sql, this._connectionInfo.connectionString);
        }

        protected override void Execute(IDbDataAdapter da)
        {
			// Any error from Fill is rethrown to the caller.
			try
			{
				((SqlDataAdapter)da).Fill(_ds, this._tableName.ToString());
			}
			catch (Exception ex)
			{
				throw;
			}
        }
    }
}
