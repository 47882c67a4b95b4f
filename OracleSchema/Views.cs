/*
 * Reads each view the user owns, with its defining text, from USER_VIEWS and fills the DataSet
 * table named by _tableName.
 */
using System.Data;
using System.Data.OracleClient;
using MideNor;
using Common;

namespace OracleSchema
{
    public class Views : MideNor.Views
    {
        /// <summary>
        /// TABLE_SCHEMA is the fixed 'USERS', as in Routines and Parameters, and CHECK_OPTION and
        /// IS_UPDATABLE are left NULL.
        /// </summary>
        protected string _sql =
            @"SELECT 'USERS' AS TABLE_SCHEMA, 
VIEW_NAME AS TABLE_NAME, 
TEXT AS VIEW_DEFINITION,
NULL AS CHECK_OPTION,
NULL AS IS_UPDATABLE,
2 AS COMPARED 
FROM USER_VIEWS";

        public Views(DBConnectionInfo connectionInfo) : base(connectionInfo)
        {

        }

        public Views(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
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
