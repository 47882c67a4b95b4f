/*
 * Reads the user's tables with the query inherited from Tables and fills the DataSet table named
 * by _tableName; OracleDataSchema uses it for its table list.
 */
using System.Data;
using System.Data.OracleClient;
using MideNor;
using Common;

namespace OracleSchema
{
	public class DataTables : Tables
	{
		public DataTables(DBConnectionInfo connectionInfo) : base(connectionInfo)
		{

		}

		public DataTables(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
		{

		}

        protected override IDbDataAdapter GetDataAdapter()
        {
            // Here _sql resolves to the protected Tables field, so both classes run the same
            // query.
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
