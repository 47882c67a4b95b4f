/*
 * Reads each trigger the user owns, with its description and body, ordered by owner, table and
 * trigger name, into the DataSet table named by _tableName.
 */
using System.Data;
using System.Data.OracleClient;

using Common;
using MideNor;

namespace OracleSchema
{
    /// <summary>
    /// Has no access modifier, so it is internal; OracleSchema.GetTriggers hands it out typed as
    /// MideNor.Triggers.
    /// </summary>
    class Triggers : MideNor.Triggers
    {
        protected string _sql = "SELECT TABLE_OWNER AS SCHEMA_NAME, TABLE_NAME AS TABLE_NAME, TRIGGER_NAME, DESCRIPTION , TRIGGER_BODY, 2 AS COMPARED FROM USER_TRIGGERS ORDER BY TABLE_OWNER, TABLE_NAME, TRIGGER_NAME";

        public Triggers(DBConnectionInfo connectionInfo) : base(connectionInfo)
        {

        }

        public Triggers(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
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
