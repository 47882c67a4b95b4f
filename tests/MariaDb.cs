/*
 * Sets up and queries MySQL-protocol test databases. Create rebuilds a database from scratch and
 * optionally runs a script in it through Run, while Scalar reads a single value.
 */
using Common;
using MySql.Data.MySqlClient;

namespace Tests
{
    /// <summary>
    /// Test databases on the MariaDB that .ci/run starts on 127.0.0.1 (user dbtyp).
    /// </summary>
    internal static class MariaDb
    {
        internal const string Server = "Server=127.0.0.1;Port=3306;User ID=dbtyp;Password=dbtyp;SslMode=None;";

        internal static DBConnectionInfo Create(string database, string script)
        {
            // Dropping first gives each test an empty database, even after a failed earlier run.
            Run(Server, "DROP DATABASE IF EXISTS `" + database + "`; CREATE DATABASE `" + database + "`;");
            DBConnectionInfo info = new DBConnectionInfo(DBServerType.MySql, Server + "Database=" + database + ";");
            if (script != null)
                Run(info.connectionString, script);
            return info;
        }

        internal static void Run(string connectionString, string sql)
        {
            // Allow User Variables lets scripts use @variables, which the connector otherwise
            // treats as parameters.
            using (MySqlConnection cn = new MySqlConnection(connectionString + "Allow User Variables=true;"))
            {
                cn.Open();
                new MySqlCommand(sql, cn).ExecuteNonQuery();
            }
        }

        internal static string Scalar(DBConnectionInfo info, string sql)
        {
            using (MySqlConnection cn = new MySqlConnection(info.connectionString))
            {
                cn.Open();
                object value = new MySqlCommand(sql, cn).ExecuteScalar();
                // Returns null when there is no row. A SQL NULL comes back as DBNull and becomes
                // an empty string.
                return value == null ? null : value.ToString();
            }
        }
    }
}
