/*
 * Runs the comparisons described in a project file. It first handles every schema definition, then
 * every data definition. For each schema definition it reads both databases, keeps only the
 * objects the definition marks for comparison, compares them, and either runs the resulting
 * scripts on the target or writes them to a schema file. For each data definition it builds
 * per-table queries from the target's marked tables, maps them to source tables by name, reads and
 * compares both sides, and turns the row differences into SQL through the RowScripted event. Those
 * scripts are then run on the target or written to a data file. Scripts build up in the two list
 * fields across definitions, and Execute must create _log before any step can call ReportError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrameLix;
using VALRETECFactory;
using Common;
using MideNor;
using System.Data;
using ZenlaZa;
using System.IO;

namespace DBTYPCmd
{
    public class ProjectHandler
    {
        #region fields
        string _projectPath = null;
        /// <summary>
        /// Created in Execute right after the project loads and before any processing, because
        /// ReportError writes to it.
        /// </summary>
        Log _log = null;
        /// <summary>
        /// Either "DB" or "FILE", already upper-cased and checked by Program. Any value other than
        /// "DB" selects file output.
        /// </summary>
        string _command = null;
        /// <summary>
        /// Data scripts collect here across the data definitions of the project: -FILE writes all
        /// of them, in order, into one file, while -DB runs each definition's scripts on its own
        /// target and clears them.
        /// </summary>
        List<string> _syncDataCommands = null;
        /// <summary>
        /// Schema scripts of every definition, in order, for the one -FILE schema file.
        /// </summary>
        List<string> _syncSchemaCommands = null;
        #endregion

        public ProjectHandler(string projectPath, string command)
        {
            _projectPath = projectPath;
            _command = command;
            _syncDataCommands = new List<string>();
            _syncSchemaCommands = new List<string>();
        }

        /// <summary>
        /// Any exception that a step below does not catch ends the whole run here, whether it came
        /// from loading or from later processing. It is printed with the same message and written
        /// with its stack trace to a "Global" log, since the project log may not exist yet.
        /// </summary>
        public void Execute()
        {
            XmlSerialization ser = new XmlSerialization(typeof(Project));
            Project project = null;
            try
            {
                project = (Project)ser.DeserializeObject(_projectPath);
                // The project log is named after the project, so failures reported later go to
                // that project's file.
                _log = new Log(project.Name);
                ProcessProject(project);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Can not load project");
                Console.WriteLine("Full error message follow: \n\n" + ex.Message);
                //global logging
                Log genLog = new Log();
                genLog.Write("Can not load project");
                genLog.Write("Error message follow: " + System.Environment.NewLine + ex.Message + System.Environment.NewLine + "Stack call:" + System.Environment.NewLine + ex.StackTrace);
            }

        }
        /// <summary>
        /// Every schema definition is fully synchronized before any data definition starts, and
        /// each list is handled in its stored order.
        /// </summary>
        private void ProcessProject(Project project)
        {
            #region Schema
            foreach (ComparisonDefinition def in project.ComparisonDefinitions)
            {
                ProcessSchemaComparison(def);
            }
            #endregion

            #region Data
            foreach (ComparisonDataDefinition def in project.ComparisonDataDefinitions)
            {
                ProcessDataComparison(def);
            }

            #endregion

        }
        /// <summary>
        /// Loads both schemas of one definition and sets the Compare flag on each table, view,
        /// procedure and function. An object stays compared only if the definition's matching list
        /// has an entry with the same name and schema whose own Compare is true. The two schemas
        /// are then compared, and the result goes to SyncSchema.
        /// </summary>
        private void ProcessSchemaComparison(ComparisonDefinition def)
        {
            Table currentTable = null;
            View currentView = null;
            StoredProcedure currentSp = null;
            Function currentFn = null;
            Column currentColumn = null;
            Common.Constraint currentConstraint = null;
            // These predicates read the current* variables when Find calls them, not when they are
            // created. That is why each loop below assigns current* before calling Find. Two of
            // them, the compare-only and column and constraint ones, are not used in this method.
            Predicate<Table> findFunctionTable = delegate(Table t) { return ((t.Name == currentTable.Name) && (t.Schema == currentTable.Schema)); };
            Predicate<Table> findFunctionTableCompare = delegate(Table t) { return (t.Compare && (t.Name == currentTable.Name) && (t.Schema == currentTable.Schema)); };
            Predicate<Column> findFunctionCompareColumn = delegate(Column c) { return (c.Compare && (c.Name == currentColumn.Name)); };
            Predicate<Column> findFunctionColumn = delegate(Column c) { return (c.Name == currentColumn.Name); };
            Predicate<Common.Constraint> findFunctionConstraint = delegate(Common.Constraint cn) { return (cn.Name == currentConstraint.Name); };
            Predicate<View> findFunctionView = delegate(View v) { return ((v.Name == currentView.Name) && (v.Schema == currentView.Schema)); };
            Predicate<StoredProcedure> findFunctionStoredProcedure = delegate(StoredProcedure sp) { return ((sp.Name == currentSp.Name) && (sp.Schema == currentSp.Schema)); };
            Predicate<Common.Function> findFunctionFunction = delegate(Function fn) { return ((fn.Name == currentFn.Name) && (fn.Schema == currentFn.Schema)); };

            SchemaFactory factory = new SchemaFactory();
            DatabaseSchema srcSchema = factory.GetDatabaseSchema(def.SourceConnection);
            DatabaseSchema dstSchema = factory.GetDatabaseSchema(def.TargetConnection);
            // Both sides get the same object-kind flags, and they are set before Initialize runs
            // on either schema.
            srcSchema.CompareTables = dstSchema.CompareTables = def.CompareTables;
            srcSchema.CompareViews = dstSchema.CompareViews = def.CompareViews;
            srcSchema.CompareProcedures = dstSchema.CompareProcedures = def.CompareStoredProcedures;
            srcSchema.CompareFunctions = dstSchema.CompareFunctions = def.CompareFunctions;
            srcSchema.CompareIndexes = dstSchema.CompareIndexes = def.CompareIndexes;
            srcSchema.Initialize();
            dstSchema.Initialize();
            //exclusions (this implementation is due to future upgrade that may come with some more new object types)
            Table foundTable;
            // A database table that the definition's SourceTables does not list gets Compare set
            // to false and is left out. The later loops apply the same rule to the target side and
            // to views, procedures and functions.
            foreach (Table t in srcSchema.Tables)
            {
                currentTable = t;
                foundTable = def.SourceTables.Find(findFunctionTable);
                if (foundTable != null)
                    t.Compare = foundTable.Compare;
                else
                    t.Compare = false;
            }
            foreach (Table t in dstSchema.Tables)
            {
                currentTable = t;
                foundTable = def.TargetTables.Find(findFunctionTable);
                if (foundTable != null)
                    t.Compare = foundTable.Compare;
                else
                    t.Compare = false;
            }
            View foundView;
            foreach (View v in srcSchema.Views)
            {
                currentView = v;
                foundView = def.SourceViews.Find(findFunctionView);
                if (foundView != null)
                    v.Compare = foundView.Compare;
                else
                    v.Compare = false;
            }
            foreach (View v in dstSchema.Views)
            {
                currentView = v;
                foundView = def.TargetViews.Find(findFunctionView);
                if (foundView != null)
                    v.Compare = foundView.Compare;
                else
                    v.Compare = false;
            }
            StoredProcedure foundStoredProcedure;
            foreach (StoredProcedure sp in srcSchema.StoredProcedures)
            {
                currentSp = sp;
                foundStoredProcedure = def.SourceStoredProcedures.Find(findFunctionStoredProcedure);
                if (foundStoredProcedure != null)
                    sp.Compare = foundStoredProcedure.Compare;
                else
                    sp.Compare = false;
            }
            foreach (StoredProcedure sp in dstSchema.StoredProcedures)
            {
                currentSp = sp;
                foundStoredProcedure = def.TargetStoredProcedures.Find(findFunctionStoredProcedure);
                if (foundStoredProcedure != null)
                    sp.Compare = foundStoredProcedure.Compare;
                else
                    sp.Compare = false;
            }
            Function foundFunction;
            foreach (Function fn in srcSchema.Functions)
            {
                currentFn = fn;
                foundFunction = def.SourceFunctions.Find(findFunctionFunction);
                if (foundFunction != null)
                    fn.Compare = foundFunction.Compare;
                else
                    fn.Compare = false;
            }
            foreach (Function fn in dstSchema.Functions)
            {
                currentFn = fn;
                foundFunction = def.TargetFunctions.Find(findFunctionFunction);
                if (foundFunction != null)
                    fn.Compare = foundFunction.Compare;
                else
                    fn.Compare = false;
            }
            // CompareTo runs on the source against the target. Both sync paths then read the
            // scripts from the source schema's SyncCmd.
            srcSchema.CompareTo(dstSchema);
            SyncSchema(srcSchema, dstSchema);
        }

        private void SyncSchema(DatabaseSchema dbSource, DatabaseSchema dbTarget)
        {
            #region synchronize

            if (_command == "DB")
                SyncSchema2DB(dbSource, dbTarget);
            else
                SyncSchema2File(dbSource, dbTarget);
            #endregion

        }

        /// <summary>
        /// Each call adds this definition's scripts to _syncSchemaCommands and rewrites the whole
        /// file. After the last definition, the file therefore holds every definition's scripts in
        /// order.
        /// </summary>
        private void SyncSchema2File(DatabaseSchema dbSource, DatabaseSchema dbTarget)
        {
            // The output goes beside the project file, e.g. "C:\p\x.xml" gives
            // "C:\p\x_schema.sql"; an existing file is overwritten with the scripts of every
            // definition so far.
            string schemaFileName = Path.GetDirectoryName(_projectPath);
            string fileName = Path.GetFileNameWithoutExtension(_projectPath) + "_schema.sql";
            schemaFileName = Path.Combine(schemaFileName,fileName);
            string content = string.Empty;
            try
            {
                // A null SyncCmd adds nothing, but the file is still rewritten with the earlier
                // scripts.
                if (dbSource.SyncCmd != null)
                    _syncSchemaCommands.AddRange(dbSource.SyncCmd);
                content = String.Join(Environment.NewLine, _syncSchemaCommands.ToArray());
                // RTF-style markup is removed here. Each \par becomes a line break, \cf0 through
                // \cf3 are dropped, and any other control word stays as it is.
                content = content.Replace("\\par", Environment.NewLine);
                content = content.Replace("\\cf0", string.Empty);
                content = content.Replace("\\cf1", string.Empty);
                content = content.Replace("\\cf2", string.Empty);
                content = content.Replace("\\cf3", string.Empty);
                using (StreamWriter w = File.CreateText(schemaFileName))
                {
                    if (w != null)
                    {
                        w.Write(content);
                        w.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                ReportError("Can not write schema script", ex);
            }
        }

        /// <summary>
        /// Runs the source schema's SyncCmd scripts against the target connection. Any failure is
        /// reported and the run moves on, including the exception raised when SyncCmd is null and
        /// ToArray is called on it.
        /// </summary>
        private void SyncSchema2DB(DatabaseSchema dbSource, DatabaseSchema dbTarget)
        {
            ISQLExecute sqlExecute = null;
            try
            {
                sqlExecute = SQLExecuteFactory.GetSQLExecuteEngine(dbTarget.ConnectionInfo, dbSource.SyncCmd.ToArray());
                sqlExecute.Execute();
            }
            catch (Exception ex)
            {
                ReportError("Can not synchronize schema", ex);
            }
        }

        /// <summary>
        /// Compares table data for one definition. It narrows the target tables and columns to
        /// those the definition selects, builds matching query structures for source and target,
        /// reads both sides, compares the results, scripts the differences, and hands the scripts
        /// to SyncData.
        /// </summary>
        private void ProcessDataComparison(ComparisonDataDefinition def)
        {
            Table currentTable = null;
            List<DataCompareTable> listSourceTables = new List<DataCompareTable>();
            List<DataCompareTable> listDestTables = new List<DataCompareTable>();
            Dictionary<DataCompareTable, DataCompareTable> dictMappings;
            Dictionary<DataCompareTable, List<DataCompareTable>> dictErrorMappings;

            // A table counts only if the definition's entry for it has Compare set to true and
            // matches by both name and schema.
            Predicate<Table> findFunctionTable = delegate(Table t) { return (t.Compare && (t.Name == currentTable.Name) && (t.Schema == currentTable.Schema)); };

            SchemaFactory factory = new SchemaFactory();
            DataSchema dbSource = factory.GetDataSchema(def.SourceConnection);
            DataSchema dbTarget = factory.GetDataSchema(def.TargetConnection);

            //schemes initialization
            dbSource.Initialize();
            dbTarget.Initialize();


            Table foundTable;
            // Only the target's tables are narrowed here, while the source tables keep the flags
            // that Initialize gave them. A definition column with Compare false turns off the
            // target column of the same name. Any other definition column copies its
            // IsDataComparisonKey onto that target column. Target columns the definition does not
            // list keep their flags.
            foreach (Table t in dbTarget.Tables)
            {
                currentTable = t;
                if (def.Tables.Exists(findFunctionTable))
                {
                    t.Compare = true;
                    // Find uses the same predicate as Exists, so it returns the first matching
                    // entry, which cannot be null here.
                    foundTable = def.Tables.Find(findFunctionTable);
                    foreach (Column column in foundTable.Columns)
                    {
                        if (column.Compare == false)
                        {
                            foreach (Column targetColumn in t.Columns)
                            {
                                if (targetColumn.Name == column.Name)
                                    targetColumn.Compare = false;
                            }
                        }
                        else
                        {
                            foreach (Column targetColumn in t.Columns)
                            {
                                if (targetColumn.Name == column.Name)
                                    targetColumn.IsDataComparisonKey = column.IsDataComparisonKey;
                            }
                        }
                    }
                }
                else
                {
                    t.Compare = false;
                }
            }

            ISQLExecute _sqlExecuteGetStructuresOfQueries, _sqlExecuteGetStructuresOfOtherQueries;
            _sqlExecuteGetStructuresOfQueries = _sqlExecuteGetStructuresOfOtherQueries = null;
            dictErrorMappings = new Dictionary<DataCompareTable, List<DataCompareTable>>();
            dictMappings = new Dictionary<DataCompareTable, DataCompareTable>();

            // This fills listDestTables from the target, and fills listSourceTables and
            // dictMappings with the source structures mapped to each target table.
            GetStructuresForQueries(dbSource, dbTarget, listSourceTables, listDestTables, dictMappings, dictErrorMappings);

            //sql engines init
            if (listSourceTables != null && listSourceTables.Count > 0)
                _sqlExecuteGetStructuresOfQueries = SQLExecuteFactory.GetSQLExecuteEngine(dbSource.ConnectionInfo, listSourceTables);
            if (listDestTables != null && listDestTables.Count > 0)
                _sqlExecuteGetStructuresOfOtherQueries = SQLExecuteFactory.GetSQLExecuteEngine(dbTarget.ConnectionInfo, listDestTables);


            //results initialization
            DataSet dsRes1 = null;
            DataSet dsRes2 = null;
            // A source read failure is only reported, and the target is still read afterward.
            try
            {
                if (_sqlExecuteGetStructuresOfQueries != null)
                    dsRes1 = _sqlExecuteGetStructuresOfQueries.DataExecute();

            }
            catch (Exception ex)
            {
                ReportError("Can not read source data", ex);
            }

            if (_sqlExecuteGetStructuresOfOtherQueries != null)
            {
                // A MySQL target paired with a non-MySQL source uses the MySQLEngine overload with
                // true, provided the engine really is a MySQLEngine. Otherwise the plain
                // DataExecute is called.
                if (dbTarget.ConnectionInfo.serverType == DBServerType.MySql && dbSource.ConnectionInfo.serverType != DBServerType.MySql)
                {
                    MySQLEngine myEngine = _sqlExecuteGetStructuresOfOtherQueries as MySQLEngine;
                    if (myEngine != null)
                        dsRes2 = myEngine.DataExecute(true);
                    else
                        dsRes2 = _sqlExecuteGetStructuresOfOtherQueries.DataExecute();
                }
                else
                    dsRes2 = _sqlExecuteGetStructuresOfOtherQueries.DataExecute();
            }

            // A failed or empty read on either side ends this definition with no scripts. A source
            // read failure is reported above, while a target read failure is not caught here and
            // reaches Execute's catch.
            if (dsRes1 == null || dsRes2 == null)
            {
                return;
            }


            // The comparator receives the target-to-source table mappings built in
            // GenerateMappings.
            SQLCompareEngine comparator = new SQLCompareEngine(dictMappings);
            DataSet dsRes = comparator.CompareResults(dsRes1, dsRes2);


            // Each RowScripted event adds its SQL to _syncDataCommands, and SyncData uses that
            // list next.
            InitializeScripting(dbTarget.ConnectionInfo.serverType, dsRes, listDestTables);


            #region synchronize

            SyncData(dbTarget.ConnectionInfo);

            #endregion


        }
        /// <summary>
        /// If no data compare engine exists for the server type, nothing is scripted. SyncData
        /// still runs afterward with whatever the list already holds.
        /// </summary>
        protected void InitializeScripting(DBServerType serverType, DataSet dsRes, List<DataCompareTable> listDestTables)
        {
            SQLDataCompareEngine engine = SQLDataCompareEngine.GetDataCompareEngine(serverType);
            if (engine == null)
                return;

            engine.RowScripted += new EventHandler<RowScriptedEventArgs>(OnRowScripted);

            engine.ScriptData(dsRes, listDestTables);
        }

        protected void OnRowScripted(object sender, RowScriptedEventArgs e)
        {
            _syncDataCommands.Add(e.SQL);

        }
        /// <summary>
        /// With DB, this definition's scripts run on its own target and are cleared. With FILE,
        /// they stay in the list for the data file.
        /// </summary>
        private void SyncData(DBConnectionInfo cniTarget)
        {
            if (_command == "DB")
                SyncData2DB(cniTarget);
            else
                SyncData2File();
        }

        /// <summary>
        /// The data file goes beside the project file, so "C:\p\x.xml" gives "C:\p\x_data.sql". The
        /// list is never cleared on this path, so each rewrite contains the scripts of every data
        /// definition so far. An empty list writes an empty file.
        /// </summary>
        private void SyncData2File()
        {
            string folder = Path.GetDirectoryName(_projectPath);
            string dataFileName = Path.GetFileNameWithoutExtension(_projectPath) + "_data.sql";
            
            dataFileName = Path.Combine(folder, dataFileName);
            string content = string.Empty;
            try
            {
                if (_syncDataCommands.Count > 0)
                    content = String.Join(Environment.NewLine, _syncDataCommands.ToArray());
                using (StreamWriter w = File.CreateText(dataFileName))
                {
                    if (w != null)
                    {
                        w.Write(content);
                        w.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                ReportError("Can not write data script", ex);
            }
        }

        /// <summary>
        /// The engine is created outside the try block, so a failure in the factory goes up to
        /// Execute. A failure while executing is only reported.
        /// </summary>
        private void SyncData2DB(DBConnectionInfo cniTarget)
        {
            ISQLExecute sqlExecute = SQLExecuteFactory.GetSQLExecuteEngine(cniTarget, _syncDataCommands.ToArray());
            try
            {
                sqlExecute.Execute();
            }
            catch (Exception ex)
            {
                ReportError("Can not synchronize data", ex);
            }
            // The list is cleared even after a failure, so the next definition does not run these
            // scripts against its own target.
            _syncDataCommands.Clear();
        }

        /// <summary>
        /// Prints a failure of one step and writes it to the project's log; the run goes on with
        /// the next step.
        /// </summary>
        private void ReportError(string message, Exception ex)
        {
            Console.WriteLine(message + ": " + ex.Message);
            _log.Write(message + System.Environment.NewLine + ex.Message);
        }

        /// <summary>
        /// Builds one DataCompareTable with an empty condition for each target table whose Compare
        /// is true. It holds only the columns whose Compare is true, and records whether any of
        /// them is an identity or computed column. A table left with no compared columns is
        /// skipped. The structures are then mapped to source tables.
        /// </summary>
        protected bool GetStructuresForQueries(DataSchema db1, DataSchema db2, List<DataCompareTable> listSourceTables, List<DataCompareTable> listDestTables, Dictionary<DataCompareTable, DataCompareTable> dictMappings, Dictionary<DataCompareTable, List<DataCompareTable>> dictErrorMappings)
        {
            bool rdbDetected = false;

            DataCompareTable dct;
            DataCompareColumn dcc;
            foreach (Table t in db2.Tables)
            {
                if (t.Compare)
                {
                    dct = new DataCompareTable(t.Schema, t.Name, "");
                    foreach (Column col in t.Columns)
                    {
                        if (col.Compare)
                        {
                            dcc = new DataCompareColumn(col.Name, col.DataType, col.IsDataComparisonKey);
                            dcc.IsComputed = col.IsComputed;
                            dcc.IsIdentity = col.IsIdentity;
                            dct.Columns.Add(dcc);
                            if (col.IsIdentity)
                            {
                                dct.ContainsIdentityColumns = true;
                            }
                            if (col.IsComputed)
                            {
                                dct.ContainsComputedColumns = true;
                            }
                        }
                    }
                    if (dct.Columns.Count > 0)
                        listDestTables.Add(dct);
                }
            }


            GenerateMappings(db1, db2, listSourceTables, listDestTables, dictMappings, dictErrorMappings);
            return rdbDetected;
        }

        /// <summary>
        /// Finds a source table for each target structure by case-insensitive name. Each match gets
        /// a source structure built from the target's own schema, name, condition and column
        /// objects. A target table matched once is recorded in dictMappings and listSourceTables. A
        /// second match removes that mapping and records both source structures in
        /// dictErrorMappings. A missing column also marks the target table there.
        /// </summary>
        protected void GenerateMappings(DataSchema db1, DataSchema db2, List<DataCompareTable> listSourceTables, List<DataCompareTable> listDestTables, Dictionary<DataCompareTable, DataCompareTable> dictMappings, Dictionary<DataCompareTable, List<DataCompareTable>> dictErrorMappings)
        {
            bool bSchemaSupported = true;
            // Schema is compared only when both servers are SQL Server. Otherwise only names are
            // compared, so "Orders" in any source schema matches the target's "dbo.Orders".
            if (db1.ServerType == DBServerType.SQLServer && db2.ServerType == DBServerType.SQLServer)
            {
                bSchemaSupported = false;
            }


            DataCompareTable t;
            bool found;

            foreach (DataCompareTable dctDestTable in listDestTables)
            {
                foreach (Table t2 in db1.Tables)
                {
                    if ((bSchemaSupported && dctDestTable.Name.ToLower() == t2.Name.ToLower())
                        || (!bSchemaSupported && dctDestTable.Name.ToLower() == t2.Name.ToLower() && dctDestTable.Schema.ToLower() == t2.Schema.ToLower()))
                    {
                        #region columns check
                        // At the first target column with no source column of the same name, the
                        // table is added to dictErrorMappings with a null list and the check
                        // stops. The table is still mapped below.
                        foreach (DataCompareColumn dcc in dctDestTable.Columns)
                        {
                            //if column is not found, add relation in dictionary dictErrorMappings
                            found = false;
                            foreach (Column col in t2.Columns)
                            {
                                if (dcc.Name.ToLower() == col.Name.ToLower())
                                    found = true;
                            }
                            if (!found)
                            {
                                if (dictErrorMappings == null)
                                    dictErrorMappings = new Dictionary<DataCompareTable, List<DataCompareTable>>();

                                if (dictErrorMappings.ContainsKey(dctDestTable))
                                {
                                    //source table has one to many mappings, thus bringing in a duplicate entry
                                    dictErrorMappings.Remove(dctDestTable);
                                    dictErrorMappings.Add(dctDestTable, null);
                                    break;
                                }
                                else
                                {
                                    dictErrorMappings.Add(dctDestTable, null);
                                    break;
                                }
                            }
                        }
                        #endregion

                        //generate structure with dependability to source table structure (based on columns)
                        t = new DataCompareTable(dctDestTable.Schema, dctDestTable.Name, dctDestTable.Condition);
                        t.Columns.AddRange(dctDestTable.Columns);

                        #region add to list tables and mappings
                        if (dictMappings.ContainsKey(dctDestTable))
                        {
                            //source table has one to many mappings, thus bringing in a duplicate entry

                            if (dictErrorMappings == null)
                                dictErrorMappings = new Dictionary<DataCompareTable, List<DataCompareTable>>();

                            // The first source structure is kept before its mapping is removed, so
                            // it can start the error list together with the new one.
                            DataCompareTable dctSrc = dictMappings[dctDestTable];
                            dictMappings.Remove(dctDestTable);

                            if (listSourceTables.Contains(t))
                                listSourceTables.Remove(t);
                            List<DataCompareTable> existingTables = new List<DataCompareTable>();
                            if (dictErrorMappings.ContainsKey(dctDestTable))
                            {
                                dictErrorMappings.TryGetValue(dctDestTable, out existingTables);
                                // A missing column left a null list; the first source table starts it.
                                if (existingTables == null)
                                    existingTables = new List<DataCompareTable> { dctSrc };
                                existingTables.Add(new DataCompareTable(dctDestTable.Schema, dctDestTable.Name, dctDestTable.Condition));
                                dictErrorMappings.Remove(dctDestTable);
                                dictErrorMappings.Add(dctDestTable, existingTables);
                            }
                            else
                            {
                                // A target table matched twice gets an error list holding the
                                // earlier source structure and a new one built from the target's
                                // names.
                                existingTables.Add(dctSrc);
                                existingTables.Add(new DataCompareTable(dctDestTable.Schema, dctDestTable.Name, dctDestTable.Condition));
                                dictErrorMappings.Add(dctDestTable, existingTables);
                            }
                        }
                        else
                        {
                            // The first match for a target table becomes its mapping, and the
                            // comparator later uses it.
                            listSourceTables.Add(t);
                            dictMappings.Add(dctDestTable, t);
                        }
                        #endregion
                    }
                }
            }



        }




    }
}
