/*
 * Builds the data-oriented SQL Server schema by overriding the base factory methods. Each override
 * takes a DataSet and returns a collection built on that same DataSet and on this instance's
 * stored connection info, so every result lands in one set.
 */
using System.Data.SqlClient;
using System.Data;
using System.Xml.XPath;
using Microsoft.Win32;
using MideNor;
using Common;

namespace MSSQLSchema
{
    public class MSSQLDataSchema : MideNor.DataSchema
    {
        #region Constructors
            public MSSQLDataSchema(DBConnectionInfo dbConnectionInfo) : base(dbConnectionInfo) { }
        #endregion
        
        protected override MideNor.Tables GetTables(DataSet ds, DBConnectionInfo cnInfo)
        {
            // DataTables loads base tables only, whereas the full schema's Tables also returns
            // views.
            return new DataTables(ds, _dbConnectionInfo);
        }

        protected override MideNor.Columns GetColumns(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new DataColumns(ds, _dbConnectionInfo);
        }

        protected override MideNor.Constraints GetConstraints(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new DataConstraints(ds, _dbConnectionInfo);
        }

        protected override MideNor.ConstraintColumns GetConstraintColumns(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new DataConstraintColumns(ds, _dbConnectionInfo);
        }
    }
}
