/*
 * Registers the schemes table without querying Oracle: Execute only adds an empty DataTable named
 * by _tableName to the shared DataSet.
 */
using System.Data;
using System.Data.OracleClient;
using Common;
using MideNor;

namespace OracleSchema
{
    public class Schemes : MideNor.Schemes
    {
        public Schemes(DBConnectionInfo connectionInfo) : base(connectionInfo)
        {
        }

        public Schemes(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
        {

        }

        protected override IDbDataAdapter GetDataAdapter()
        {
            return new OracleDataAdapter(_sql, _connectionInfo.connectionString);
        }

        protected override void Execute(IDbDataAdapter da)
        {
            // DataTableCollection.Add throws DuplicateNameException if the DataSet already has a
            // table of this name.
            _ds.Tables.Add(_tableName.ToString());
        }

    }
}
