using System.Collections.Generic;
using Common;

namespace BrameLix
{
    /// <summary>
    /// One schema comparison of a project: the source and target connections, the object types
    /// to compare, and for each side the listed objects with their Compare flags. Objects that are
    /// not listed take no part.
    /// </summary>
    public class ComparisonDefinition
    {
        public DBConnectionInfo SourceConnection;
        public DBConnectionInfo TargetConnection;

        public bool CompareTables;
        public bool CompareViews;
        public bool CompareStoredProcedures;
        public bool CompareFunctions;
        public bool CompareIndexes;

        public List<Table> SourceTables = new List<Table>();
        public List<Table> TargetTables = new List<Table>();
        public List<View> SourceViews = new List<View>();
        public List<View> TargetViews = new List<View>();
        public List<StoredProcedure> SourceStoredProcedures = new List<StoredProcedure>();
        public List<StoredProcedure> TargetStoredProcedures = new List<StoredProcedure>();
        public List<Function> SourceFunctions = new List<Function>();
        public List<Function> TargetFunctions = new List<Function>();
    }

    /// <summary>
    /// One data comparison of a project: the two connections and the tables to compare, each with
    /// its columns; a column with Compare off is excluded and IsDataComparisonKey marks the key.
    /// </summary>
    public class ComparisonDataDefinition
    {
        public DBConnectionInfo SourceConnection;
        public DBConnectionInfo TargetConnection;

        public List<Table> Tables = new List<Table>();
    }
}
