/*
 * Builds the full SQL Server schema model: tables, views, columns, routines, parameters,
 * constraints, indexes, triggers and schemas. Each override is a factory that takes a DataSet and
 * returns a collection built on that DataSet and on this instance's stored connection info, so all
 * results share one set. Which concrete class each name creates depends on C# lookup, which checks
 * this namespace before the file's using aliases.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Xml.XPath;
using Microsoft.Win32;
using MideNor;
using Common;
using Constraints = MideNor.Constraints;
using ConstraintColumns = MideNor.ConstraintColumns;
using Indexes = MideNor.Indexes;
using IndexColumns = MideNor.IndexColumns;
using Triggers = MideNor.Triggers;
using Schemes = MideNor.Schemes;

namespace MSSQLSchema
{
    /// <summary>
    /// Marks instances for runtime serialization, which also needs every field type reached from
    /// them to be serializable.
    /// </summary>
    [Serializable]
    public class MSSQLSchema : MideNor.DatabaseSchema
    {
        #region Constructors
            public MSSQLSchema(DBConnectionInfo dbConnectionInfo) : base(dbConnectionInfo) { }
        #endregion
        protected override MideNor.Tables GetTables(DataSet ds, DBConnectionInfo cnInfo)
        {
            // Resolves to this namespace's Tables, which reads every row of
            // INFORMATION_SCHEMA.TABLES, views included, unlike the data schema's base-tables-only
            // DataTables.
            return new Tables(ds, _dbConnectionInfo);
        }

        protected override MideNor.Views GetViews(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Views(ds, _dbConnectionInfo);
        }

        protected override MideNor.Columns GetColumns(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Columns(ds, _dbConnectionInfo);
        }

        protected override MideNor.Routines GetRoutines(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Routines(ds, _dbConnectionInfo);
        }

        protected override MideNor.Parameters GetParameters(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Parameters(ds, _dbConnectionInfo);
        }

        protected override MideNor.Constraints GetConstraints(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Constraints(ds, _dbConnectionInfo);
        }

        protected override MideNor.ConstraintColumns GetConstraintColumns(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new ConstraintColumns(ds, _dbConnectionInfo);
        }

        protected override MideNor.Indexes GetIndexes(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Indexes(ds, _dbConnectionInfo);
        }

        protected override MideNor.IndexColumns GetIndexColumns(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new IndexColumns(ds, _dbConnectionInfo);
        }

        protected override MideNor.Triggers GetTriggers(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Triggers(ds, _dbConnectionInfo);
        }

        protected override MideNor.Schemes GetSchemes(DataSet ds, DBConnectionInfo cnInfo)
        {
            // Resolves to this namespace's Schemes class, which reads INFORMATION_SCHEMA.SCHEMATA,
            // because a class in the enclosing namespace is found before the Schemes alias at the
            // top of the file.
            return new Schemes(ds, _dbConnectionInfo);
        }

        
    }
}
