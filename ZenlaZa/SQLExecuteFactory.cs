/*
 * Picks the ISQLExecute engine for a connection's server type: SQL Server, MySQL or Oracle. Both
 * overloads switch on cnInfo.serverType the same way and differ only in what the engine is built
 * from, an array of command strings or a list of compared tables. Any other server type returns
 * null, so callers need to check the result before using it.
 */
using System.Collections.Generic;
using Common;

namespace ZenlaZa
{
    public class SQLExecuteFactory
    {
        public SQLExecuteFactory()
        { 
        }

        #region ISQLExecute Method
        
        public static ISQLExecute GetSQLExecuteEngine(DBConnectionInfo cnInfo, string[] arrCmd)
        {
            ISQLExecute isql = null;

            switch (cnInfo.serverType)
            {
                case DBServerType.SQLServer:
                    isql = new MSSQLEngine(cnInfo, arrCmd);
                    break;
                case DBServerType.MySql:
                    isql = new MySQLEngine(cnInfo, arrCmd);
                    break;
                case DBServerType.Oracle:
                    isql = new OracleEngine(cnInfo, arrCmd);
                    break;
            }

            return isql;
        }

        public static ISQLExecute GetSQLExecuteEngine(DBConnectionInfo cnInfo, List<DataCompareTable> listTables)
        {
            ISQLExecute isql = null;

            switch (cnInfo.serverType)
            {
                case DBServerType.SQLServer:
                    isql = new MSSQLEngine(cnInfo, listTables);
                    break;
                case DBServerType.MySql:
                    isql = new MySQLEngine(cnInfo, listTables);
                    break;
                case DBServerType.Oracle:
                    isql = new OracleEngine(cnInfo, listTables);
                    break;
            }

            return isql;
        }
        #endregion
    }
}
