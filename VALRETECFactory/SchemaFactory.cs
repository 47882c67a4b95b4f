/*
 * Picks a database-specific schema implementation from the server type in a connection-info
 * object, and tests whether a connection string can be opened. Both instance factory methods
 * switch on the same serverType value and build one of three SQL Server, MySQL or Oracle classes,
 * returning null for any other value. CanConnect is static and separate from them: it opens and
 * closes a provider connection and reports failure as a message string instead of throwing.
 */
using System;
using MideNor;
using MSSQLSchema;
using MySQLSchema;
using OracleSchema;
using Common;

namespace VALRETECFactory
{
    public class SchemaFactory
    {
        public SchemaFactory()
        {
        }

        /// <summary>
        /// Returns null when serverType matches none of the three cases, so callers must check for
        /// null before use.
        /// </summary>
        public DatabaseSchema GetDatabaseSchema(DBConnectionInfo connectionInfo)
        {
            DatabaseSchema schema = null;
            switch (connectionInfo.serverType)
            {
                case DBServerType.SQLServer:
                    schema = new MSSQLSchema.MSSQLSchema(connectionInfo);
                    break;
                case DBServerType.MySql:
                    schema = new MySQLSchema.MySQLSchema(connectionInfo);
                    break;
                case DBServerType.Oracle:
                    schema = new OracleSchema.OracleSchema(connectionInfo);
                    break;
            }

            return schema;
        }

        /// <summary>
        /// Uses the same dispatch as GetDatabaseSchema but builds the data-schema classes; a server
        /// type added to one switch and not the other yields null from the other.
        /// </summary>
        public DataSchema GetDataSchema(DBConnectionInfo connectionInfo)
        {
            DataSchema schema = null;
            switch (connectionInfo.serverType)
            {
                case DBServerType.SQLServer:
                    schema = new MSSQLDataSchema(connectionInfo);
                    break;
                case DBServerType.MySql:
                    schema = new MySQLDataSchema(connectionInfo);
                    break;
                case DBServerType.Oracle:
                    schema = new OracleDataSchema(connectionInfo);
                    break;
            }

            return schema;
        }

        /// <summary>
        /// An empty result means success; an unmatched server type also returns empty without
        /// attempting any connection.
        /// </summary>
        public static string CanConnect(DBConnectionInfo connectionInfo)
        {
            string result = string.Empty;

            try
            {
                switch (connectionInfo.serverType)
                {
                    case DBServerType.SQLServer:
                        // The using block disposes the connection even when Open throws, before
                        // control reaches the catch.
                        using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connectionInfo.connectionString))
                        {
                            conn.Open();
                            conn.Close();
                        }
                        break;
                    case DBServerType.MySql:
                        using (MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(connectionInfo.connectionString))
                        {
                            conn.Open();
                            conn.Close();
                        }
                        break;
                    case DBServerType.Oracle:
                        using (System.Data.OracleClient.OracleConnection conn = new System.Data.OracleClient.OracleConnection(connectionInfo.connectionString))
                        {
                            conn.Open();
                            conn.Close();
                        }
                        break;
                }
            }
            catch (System.Exception e)
            {
                // A null connectionInfo also lands here, because serverType is read inside the
                // try; only the exception's Message is appended, not inner exceptions.
                result = "Can not connect to database. Please check if you have defined connection properly.\nDetailed error message follows.\n\nError:\n" + e.Message;
            }

            return result;
        }
    }
}
