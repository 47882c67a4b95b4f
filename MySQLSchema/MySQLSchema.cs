/*
 * Binds the MySQL readers to the two generic loaders: each override is a factory that takes the
 * DataSet being filled and returns the MySQL reader for one object kind, so all of them share that
 * set. MySQLSchema supplies eleven readers for the structural comparison; MySQLDataSchema supplies
 * four narrower ones for the data comparison. Neither class holds state of its own beyond what the
 * base constructor receives.
 */
using System;
using System.Data;
using MideNor;
using Common;

namespace MySQLSchema
{
    /// <summary>
    /// Full schema loader for structural comparison of one MySQL database: tables, views, columns,
    /// routines, parameters, constraints, indexes, triggers and the database as its schema.
    /// </summary>
    [Serializable]
    public class MySQLSchema : MideNor.DatabaseSchema
    {
        public MySQLSchema(DBConnectionInfo dbConnectionInfo) : base(dbConnectionInfo) { }

        /// <summary>
        /// Each factory binds its reader to the DataSet it is given; cnInfo is not used, and the
        /// schema's own _dbConnectionInfo is passed instead.
        /// </summary>
        protected override MideNor.Tables GetTables(DataSet ds, DBConnectionInfo cnInfo) { return new Tables(ds, _dbConnectionInfo); }
        protected override MideNor.Views GetViews(DataSet ds, DBConnectionInfo cnInfo) { return new Views(ds, _dbConnectionInfo); }
        protected override MideNor.Columns GetColumns(DataSet ds, DBConnectionInfo cnInfo) { return new Columns(ds, _dbConnectionInfo); }
        protected override MideNor.Routines GetRoutines(DataSet ds, DBConnectionInfo cnInfo) { return new Routines(ds, _dbConnectionInfo); }
        protected override MideNor.Parameters GetParameters(DataSet ds, DBConnectionInfo cnInfo) { return new Parameters(ds, _dbConnectionInfo); }
        protected override MideNor.Constraints GetConstraints(DataSet ds, DBConnectionInfo cnInfo) { return new Constraints(ds, _dbConnectionInfo); }
        protected override MideNor.ConstraintColumns GetConstraintColumns(DataSet ds, DBConnectionInfo cnInfo) { return new ConstraintColumns(ds, _dbConnectionInfo); }
        protected override MideNor.Indexes GetIndexes(DataSet ds, DBConnectionInfo cnInfo) { return new Indexes(ds, _dbConnectionInfo); }
        protected override MideNor.IndexColumns GetIndexColumns(DataSet ds, DBConnectionInfo cnInfo) { return new IndexColumns(ds, _dbConnectionInfo); }
        protected override MideNor.Triggers GetTriggers(DataSet ds, DBConnectionInfo cnInfo) { return new Triggers(ds, _dbConnectionInfo); }
        protected override MideNor.Schemes GetSchemes(DataSet ds, DBConnectionInfo cnInfo) { return new Schemes(ds, _dbConnectionInfo); }
    }

    /// <summary>
    /// Slimmer schema for data comparison: base tables, their columns and primary keys.
    /// </summary>
    public class MySQLDataSchema : MideNor.DataSchema
    {
        public MySQLDataSchema(DBConnectionInfo dbConnectionInfo) : base(dbConnectionInfo) { }

        /// <summary>
        /// The data comparison replaces these four readers with its Data* variants, such as
        /// DataTables, which lists base tables only.
        /// </summary>
        protected override MideNor.Tables GetTables(DataSet ds, DBConnectionInfo cnInfo) { return new DataTables(ds, _dbConnectionInfo); }
        protected override MideNor.Columns GetColumns(DataSet ds, DBConnectionInfo cnInfo) { return new DataColumns(ds, _dbConnectionInfo); }
        protected override MideNor.Constraints GetConstraints(DataSet ds, DBConnectionInfo cnInfo) { return new DataConstraints(ds, _dbConnectionInfo); }
        protected override MideNor.ConstraintColumns GetConstraintColumns(DataSet ds, DBConnectionInfo cnInfo) { return new DataConstraintColumns(ds, _dbConnectionInfo); }
    }
}
