/*
 * Enumerates SQL Server instances visible on the network into the shared static table
 * SQLServerInstances.
 */
using System;
using System.Data.Sql;
using System.Data;

namespace Common
{
    public class Constant
    {
        public static DataTable SQLServerInstances;

        /// <summary>
        /// Failures are swallowed, leaving SQLServerInstances unchanged, which is null if no call
        /// has yet succeeded.
        /// </summary>
        public static void FindMSSQLInstances()
        {
            try
            {
                SQLServerInstances = SqlDataSourceEnumerator.Instance.GetDataSources();
            }
            catch (Exception) { }
        }
    }
}
