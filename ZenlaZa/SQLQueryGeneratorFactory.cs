/*
 * Returns a new ISQLQueryGenerator for SQL Server, MySQL or Oracle according to the given server
 * type, and null for any other value. Each call creates a new generator.
 */
using Common;

namespace ZenlaZa
{
    public class SQLQueryGeneratorFactory
    {
        public SQLQueryGeneratorFactory()
        { 
        }

        public static ISQLQueryGenerator GetSQLQueryGenerator(DBServerType serverType)
        {
            ISQLQueryGenerator isql = null;
            switch (serverType)
            {
                case DBServerType.SQLServer:
                    isql = new MSSQLQueryGenerator();
                    break;
                case DBServerType.MySql:
                    isql = new MySQLQueryGenerator();
                    break;
                case DBServerType.Oracle:
                    isql = new OracleQueryGenerator();
                    break;
            }
            return isql;
        }
    }
}
