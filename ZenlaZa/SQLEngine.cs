/*
 * Turns compared table rows into SQL Server change scripts, and runs scripts and SELECT queries
 * against SQL Server. SQLDataCompareEngine.GetDataCompareEngine picks an engine by server type.
 * MSSQLDataCompareEngine.ScriptData reads each table's rows from a DataSet, builds insert, update
 * and delete templates from the column list, and fills one template per chosen row in ScriptRow.
 * It raises RowScripted for each statement, and the base class's own handler appends that
 * statement to one buffer that ScriptingComplete receives at the end. MSSQLEngine loads tables
 * into DataTables named "[schema].[name]", the same key ScriptData looks up, and runs a script
 * split into commands after stripping GO and the rich text markers the buffer may hold.
 * MSSQLQueryGenerator builds the same per-table SELECT text as query objects.
 */
namespace ZenlaZa
{
    using System;
    using System.Data;
    using System.Data.SqlClient;//MS SQL Server
    using System.Globalization;
    using System.Text.RegularExpressions;
    using Common;
    using System.Collections.Generic;
    using System.Text;

    #region dataCompareEngines

    /// <summary>
    /// Shared base for the data script engines: it holds the statement buffer and the type tests,
    /// and leaves statement templates, row scripting and constraint and trigger statements to each
    /// server's subclass.
    /// </summary>
    public abstract class SQLDataCompareEngine
    {
        /// <summary>
        /// A public delegate field rather than an event. The constructor subscribes OnRowScripted,
        /// so ScriptData invokes it without a null check; assigning a handler with = instead of +=
        /// would replace that collector, and statements would stop reaching _completeSql.
        /// </summary>
        public EventHandler<RowScriptedEventArgs> RowScripted;
        /// <summary>
        /// Raised once at the end of ScriptData with the whole buffered script; it starts null and
        /// is checked before use.
        /// </summary>
        public EventHandler<RowScriptedEventArgs> ScriptingComplete;
        /// <summary>
        /// Statements are appended here in the order they are raised. The SQL Server ScriptData
        /// only appends to it, so a second call on the same engine reports the text of both runs.
        /// </summary>
        protected StringBuilder _completeSql = new StringBuilder();

        public SQLDataCompareEngine()
        {
            RowScripted += new EventHandler<RowScriptedEventArgs>(this.OnRowScripted);
        }

        /// <summary>
        /// Appends one statement to _completeSql. With DataColorfullKeywords set, keywords are
        /// wrapped in the RTF color switches \cf3 and \cf0 and the line ends with \par, the markers
        /// RemoveRichText strips before a script runs.
        /// </summary>
        protected void OnRowScripted(object sender, RowScriptedEventArgs e)
        {
            string sql = e.SQL;

            if (CommonSettings.Default.DataColorfullKeywords)
            {
                // Replacements are plain substring matches over the whole statement, quoted data
                // included, applied in this order. For example, SET IDENTITY_INSERT [dbo].[T] ON;
                // becomes \cf3SET \cf0IDENTITY_INSERT [dbo].[T] \cf3ON\cf0;
                sql = sql.Replace("INSERT INTO ", "\\cf3INSERT INTO \\cf0");
                sql = sql.Replace("VALUES ", "\\cf3VALUES \\cf0");

                sql = sql.Replace("UPDATE ", "\\cf3UPDATE \\cf0");
                sql = sql.Replace("DELETE ", "\\cf3DELETE \\cf0");
                sql = sql.Replace("FROM ", "\\cf3FROM \\cf0");
                sql = sql.Replace("SET ", "\\cf3SET \\cf0");

                sql = sql.Replace("EXEC ", "\\cf3EXEC \\cf0");
                sql = sql.Replace(" ON", " \\cf3ON\\cf0");

                sql = sql.Replace("IF ", "\\cf3IF \\cf0");
                sql = sql.Replace("ELSE ", "\\cf3ELSE \\cf0");
                sql = sql.Replace(" OFF", " \\cf3OFF\\cf0");

                sql = sql.Replace("BEGIN ", "\\cf3BEGIN \\cf0");
                sql = sql.Replace("TRANSACTION", "\\cf3TRANSACTION\\cf0");
                sql = sql.Replace("COMMIT", "\\cf3COMMIT\\cf0");
                sql = sql.Replace("ROLLBACK ", "\\cf3ROLLBACK \\cf0");

                _completeSql.AppendLine(sql + "\\par");
            }
            else
            {
                _completeSql.AppendLine(sql);
            }
        }

        /// <summary>
        /// Returns null for any server type without a case, so callers must check the result before
        /// calling ScriptData.
        /// </summary>
        public static SQLDataCompareEngine GetDataCompareEngine(DBServerType serverType)
        {
            SQLDataCompareEngine engine = null;
            switch (serverType)
            {
                case DBServerType.SQLServer:
                    engine = new MSSQLDataCompareEngine();
                    break;
                case DBServerType.MySql:
                    engine = new MySQLDataCompareEngine();
                    break;
                case DBServerType.Oracle:
                    engine = new OracleDataCompareEngine();
                    break;
                default:
                    break;
            }

            return engine;
        }

        public abstract void ScriptData(DataSet ds, List<DataCompareTable> tbs);
        protected abstract string ScriptRow(DataRowView dr, DataCompareTable tb, string insert, string update, string delete);
        protected abstract string GetInsertTemplate(DataCompareTable tb);
        protected abstract string GetUpdateTemplate(DataCompareTable tb);
        protected abstract string GetDeleteTemplate(DataCompareTable tb);
        protected abstract string EnableTableConstraints(List<DataCompareTable> tbs);
        protected abstract string DisableTableConstraints(List<DataCompareTable> tbs);
        protected abstract string EnableTableTriggers(List<DataCompareTable> tbs);
        protected abstract string DisableTableTriggers(List<DataCompareTable> tbs);
        /// <summary>
        /// Default transaction statements; the SQL Server engine overrides both with its own
        /// syntax.
        /// </summary>
        protected virtual string BeginTransaction()
        {
            return "START TRANSACTION;";
        }
        protected virtual string CommitTransaction()
        {
            return "COMMIT;";
        }
        /// <summary>
        /// Matches the lowered type name exactly, so a type string carrying a size such as
        /// decimal(10,2) is not treated as numeric. In the SQL Server templates, numeric values are
        /// written unquoted.
        /// </summary>
        protected virtual bool IsNumeric(string dataType)
        {
            bool value = false;

            switch (dataType.ToLower())
            {
                case "tinyint":
                case "smallint":
                case "mediumint":
                case "int":
                case "bigint":
                case "float":
                case "double":
                case "real":
                case "decimal":
                case "numeric":
                case "number":
                case "bit":
                case "money":
                //postgresql
                case "integer":
                case "double precision":
                    value = true;
                    break;
                default:
                    break;
            }

            return value;
        }

        /// <summary>
        /// Date and time types get quoted placeholders; ScriptRow formats their values through
        /// DateTime where it can.
        /// </summary>
        protected virtual bool IsDatetime(string dataType)
        {
            bool value = false;

            switch (dataType.ToLower())
            {
                case "datetime":
                case "smalldatetime":
                case "date":
                case "datetime2":
                case "time":
                case "datetimeoffset":
                    value = true;
                    break;
                default:
                    break;
            }

            return value;
        }

        /// <summary>
        /// Kept apart from IsDatetime: a SQL Server timestamp is a row version, not a date.
        /// </summary>
        protected virtual bool IsTimestamp(string dataType)
        {
            bool value = false;
            switch (dataType.ToLower())
            {
                case "timestamp":
                    value = true;
                    break;
                default:
                    break;
            }

            return value;
        }

        /// <summary>
        /// The base engine treats no type as binary; the SQL Server engine overrides this with its
        /// binary types.
        /// </summary>
        protected virtual bool IsBinary(string dataType)
        {
            bool value = false;

            return value;
        }
    }

    public class MSSQLDataCompareEngine : SQLDataCompareEngine
    {
        public MSSQLDataCompareEngine()
        {           
        }

        /// <summary>
        /// Emits statements in this order: session SET options, optional BEGIN TRANSACTION and
        /// optional constraint disabling, then for each table IDENTITY_INSERT ON, its rows and
        /// IDENTITY_INSERT OFF, then constraint re-enabling, the commit, and finally
        /// ScriptingComplete with the buffered text. Each statement goes through RowScripted, whose
        /// own handler builds the buffer.
        /// </summary>
        public override void ScriptData(DataSet ds, List<DataCompareTable> tbs)
        {
            EventHandler<RowScriptedEventArgs> rowScripted = this.RowScripted;
            EventHandler<RowScriptedEventArgs> scriptComplete = this.ScriptingComplete;

            //script the server configuration options at the start of the file
            string set = SetServerConfigOff();
            string setOn = SetServerConfigOn();
            rowScripted(this, new RowScriptedEventArgs(set));
            rowScripted(this, new RowScriptedEventArgs(setOn));

            // The matching commit is emitted only if the same setting is still on after the table
            // loop, so BEGIN and COMMIT pair up only while the setting stays unchanged during the
            // run.
            if (CommonSettings.Default.DataTransaction)
            {
                string begin = this.BeginTransaction();
                rowScripted(this, new RowScriptedEventArgs(begin));
            }

            // Disabling constraints lets deletes and inserts run in table order without foreign
            // key checks; they are re-enabled after the last table.
            if (CommonSettings.Default.DataDisableForeignKeys)
            {
                string disable = DisableTableConstraints(tbs);
                rowScripted(this, new RowScriptedEventArgs(disable));
            }

            foreach (DataCompareTable tb in tbs)
            {                
                // The key must match the DataTable names MSSQLEngine.DataExecute creates,
                // "[schema].[name]". A table missing from the DataSet is skipped with no
                // statements at all, not even IDENTITY_INSERT.
                DataTable dt = ds.Tables["[" + tb.Schema + "].[" + tb.Name + "]"];
                // Keeps only rows marked 1 (delete) or 3 (insert), or 2 with LORMEZO_COMP_RES 2
                // (update), and only rows the user checked. LORMEZO_CHECKED is compared as the string
                // 'true'.
                string condition = "((LORMEZO_SORT_RES = 1) OR (LORMEZO_SORT_RES = 3) OR (LORMEZO_SORT_RES = 2 AND LORMEZO_COMP_RES = 2)) AND LORMEZO_CHECKED = 'true'";

                if (dt != null)
                {
                    // No sort is given, so rows are scripted in the DataTable's order; CurrentRows
                    // leaves out rows deleted in the DataTable.
                    DataView dv = new DataView(dt, condition, "", DataViewRowState.CurrentRows);

                    // Templates are built once per table and reused for every row, so their
                    // placeholder order must stay the tb.Columns order in which ScriptRow fills
                    // values.
                    string insertTemplate = GetInsertTemplate(tb);
                    string updateTemplate = GetUpdateTemplate(tb);
                    string deleteTemplate = GetDeleteTemplate(tb);

                    // SQL Server allows IDENTITY_INSERT ON for only one table per session, so it
                    // is switched off after each table's rows before the next table turns it on.
                    if (tb.ContainsIdentityColumns)
                    {
                        string identityInsertOn = SetIdentityInsert(tb.Schema, tb.Name, true);
                        rowScripted(this, new RowScriptedEventArgs(identityInsertOn));
                    }

                    for (int i = 0; i < dv.Count; i++)
                    {
                        string sql = ScriptRow(dv[i], tb, insertTemplate, updateTemplate, deleteTemplate);

                        rowScripted(this, new RowScriptedEventArgs(sql));
                    }

                    if (tb.ContainsIdentityColumns)
                    {
                        string identityInsertOff = SetIdentityInsert(tb.Schema, tb.Name, false);
                        rowScripted(this, new RowScriptedEventArgs(identityInsertOff));
                    }
                }
            }

            // CHECK CONSTRAINT ALL re-enables the constraints without re-checking rows already in
            // the tables.
            if (CommonSettings.Default.DataDisableForeignKeys)
            {
                string enable = EnableTableConstraints(tbs);
                rowScripted(this, new RowScriptedEventArgs(enable));
            }

            if (CommonSettings.Default.DataTransaction)
            {
                string commit = this.CommitTransaction();
                rowScripted(this, new RowScriptedEventArgs(commit));
            }

            if (scriptComplete != null)
            {
                scriptComplete(this, new RowScriptedEventArgs(_completeSql.ToString()));
            }
        }

        /// <summary>
        /// Fills one template with the row's values, one per column in tb.Columns order, so value i
        /// lands in placeholder {i}. Null values become the DBTYPNULL marker and are turned into
        /// NULL after formatting.
        /// </summary>
        protected override string ScriptRow(DataRowView dr, DataCompareTable tb, string insertTemplate, string updateTemplate, string deleteTemplate)
        {
            List<string> lValues = new List<string>();
            string scriptTemp = string.Empty;
            // LORMEZO_SORT_RES picks the statement: 1 deletes, 2 updates, 3 inserts. Any other value
            // leaves the template empty, so the row scripts to just ";".
            switch (dr["LORMEZO_SORT_RES"].ToString())
            {
                case "1":
                    scriptTemp = deleteTemplate;
                    break;
                case "2":
                    scriptTemp = updateTemplate;
                    break;
                case "3":
                    scriptTemp = insertTemplate;
                    break;
                default:
                    break;
            }
            foreach (DataCompareColumn dcc in tb.Columns)
            {
                if (dr[dcc.Name] == System.DBNull.Value)
                {
                    lValues.Add("DBTYPNULL");
                }
                else
                {
                    if (IsDatetime(dcc.DataType))
                    {
                        try
                        {
                            // Convert.ToDateTime throws for the TimeSpan and DateTimeOffset values
                            // SqlClient returns for time and datetimeoffset columns. Those values
                            // fall to the catch and are written as their own ToString text in
                            // quotes. Formatted values keep three fractional digits.
                            DateTime time = Convert.ToDateTime(dr[dcc.Name]);
                            lValues.Add("'" + time.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'");
                        }
                        catch (Exception)
                        {
                            lValues.Add("'" + dr[dcc.Name].ToString() + "'");
                        }
                    }
                    else
                    {
                        if (IsNumeric(dcc.DataType))
                        {
                            // A bit column's value is a bool, written as 1 or 0.
                            object number = dr[dcc.Name];
                            // Invariant culture keeps the decimal point, so 1.5 is written 1.5,
                            // not 1,5, under a comma culture.
                            lValues.Add(number is bool ? ((bool)number ? "1" : "0") : Convert.ToString(number, CultureInfo.InvariantCulture));
                        } 
                        else if (IsBinary(dcc.DataType))
                        {
                            try
                            {
                                // A non-null value that is not a byte array is written as NULL.
                                byte[] arrayByte = dr[dcc.Name] as byte[];

                                if (arrayByte != null)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    foreach (byte b in arrayByte)
                                    {
                                        // Each byte becomes two uppercase hex digits, padded with
                                        // a leading zero: bytes 0x0A and 0xFF give 0x0AFF.
                                        string tmpStr = b.ToString("X");

                                        if (tmpStr.Length == 1)
                                        {
                                            tmpStr = "0" + tmpStr;
                                        }
                                        sb.Append(tmpStr);
                                    }

                                    lValues.Add("0x" + sb.ToString());
                                }
                                else
                                {
                                    //using nchar etc.
                                    lValues.Add("DBTYPNULL");
                                }
                                
                            }
                            catch
                            {
                                lValues.Add("'" + dr[dcc.Name].ToString() + "'");
                            }
                        }
                        else
                        {
                            // Only text values have quotes doubled; O'Brien becomes O''Brien.
                            lValues.Add(dr[dcc.Name].ToString().Replace("'", "''"));
                        }
                    }
                }
            }
            // Values are format arguments, not part of the format string, so braces in data pass
            // through unchanged.
            string sql = string.Format(scriptTemp, lValues.ToArray());
            // Quoted forms are replaced before the bare marker; replacing 'DBTYPNULL' or the bare
            // marker first would leave NNULL or N'NULL'. For example, N'{1}' with a null Name
            // becomes N'DBTYPNULL' and then NULL.
            sql = sql.Replace("N'DBTYPNULL'", "NULL");
            sql = sql.Replace("'DBTYPNULL'", "NULL");
            sql = sql.Replace("DBTYPNULL", "NULL");

            return sql + ";";
        }

        /// <summary>
        /// Builds INSERT text with one numbered placeholder per column. Numeric, date and binary
        /// placeholders are bare because ScriptRow quotes or formats those values itself, while
        /// text is wrapped in quotes with an N prefix for unicode types. Columns Id int and Name
        /// nvarchar on dbo.T give INSERT INTO [dbo].[T] ([Id],[Name]) VALUES ({0},N'{1}').
        /// </summary>
        protected override string GetInsertTemplate(DataCompareTable tb)
        {
            StringBuilder script = new StringBuilder();
            StringBuilder scriptValues = new StringBuilder();
            script.AppendFormat("INSERT INTO [{0}].[{1}] (", tb.Schema, tb.Name);

            int i = 0;
            foreach (DataCompareColumn dcc in tb.Columns)
            {
                script.AppendFormat("[{0}],", dcc.Name);
                if (IsNumeric(dcc.DataType) || IsDatetime(dcc.DataType) || IsBinary(dcc.DataType))
                {
                    scriptValues.Append("{" + i + "},");
                }
                else
                {
                    scriptValues.Append(UnicodePrefix(dcc) + "'{" + i + "}',");
                }

                i++;
            }
            // Only the last two characters are searched, so this drops just the trailing comma,
            // e.g. [Name], becomes [Name]; earlier commas stay.
            script.Replace(",", "", script.Length - 2, 2);
            scriptValues.Replace(",", "", scriptValues.Length - 2, 2);
            script.Append(") VALUES (");
            script.Append(scriptValues.ToString());
            script.Append(")");
            return script.ToString();
        }

        /// <summary>
        /// Non-key columns go to SET and key columns to WHERE, but each placeholder keeps its index
        /// in the full column list so ScriptRow's values line up. Key Id int and column Name
        /// nvarchar give UPDATE [dbo].[T] SET [Name] = N'{1}' WHERE [Id] = {0} with a trailing
        /// space.
        /// </summary>
        protected override string GetUpdateTemplate(DataCompareTable tb)
        {
            StringBuilder script = new StringBuilder();
            StringBuilder condition = new StringBuilder();
            script.AppendFormat("UPDATE [{0}].[{1}] SET ", tb.Schema, tb.Name);

            int i = 0;
            foreach (DataCompareColumn dcc in tb.Columns)
            {
                if (dcc.IsPrimaryKeyColumn)
                {
                    condition.Append("[" + dcc.Name + "] = ");
                    // Key conditions are unquoted for numeric, date and binary types, as in the SET
                    // and VALUES lists.
                    if (IsNumeric(dcc.DataType) || IsDatetime(dcc.DataType) || IsBinary(dcc.DataType))
                    {
                        condition.Append("{" + i + "} AND ");
                    }
                    else
                    {
                        condition.Append(UnicodePrefix(dcc) + "'{" + i + "}' AND ");
                    }
                }
                else
                {
                    script.Append("[" + dcc.Name + "] = ");
                    if (IsNumeric(dcc.DataType) || IsDatetime(dcc.DataType) || IsBinary(dcc.DataType))
                    {
                        script.Append("{" + i + "},");
                    }
                    else
                    {
                        script.Append(UnicodePrefix(dcc) + "'{" + i + "}',");
                    }
                }
                i++;
            }
            script.Replace(",", "", script.Length - 2, 2);
            // The last five characters are " AND ", and removing "AND " there leaves a trailing
            // space. With no key column the condition is empty, the start index is negative and
            // Replace throws ArgumentOutOfRangeException, so the table needs a primary key.
            condition.Replace("AND ", "", condition.Length - 5, 5);
            script.Append(" WHERE ");
            script.Append(condition.ToString());
            return script.ToString();
        }

        /// <summary>
        /// Only key columns appear in the WHERE clause; non-key columns still advance i so the
        /// placeholder numbers match the values ScriptRow passes. Key Id int gives DELETE FROM
        /// [dbo].[T] WHERE [Id] = {0} with a trailing space.
        /// </summary>
        protected override string GetDeleteTemplate(DataCompareTable tb)
        {
            StringBuilder script = new StringBuilder();
            StringBuilder condition = new StringBuilder();
            script.AppendFormat("DELETE FROM [{0}].[{1}] WHERE ", tb.Schema, tb.Name);

            int i = 0;
            foreach (DataCompareColumn dcc in tb.Columns)
            {
                if (dcc.IsPrimaryKeyColumn)
                {
                    condition.Append("[" + dcc.Name + "] = ");
                    if (IsNumeric(dcc.DataType) || IsDatetime(dcc.DataType) || IsBinary(dcc.DataType))
                    {
                        condition.Append("{" + i + "} AND ");
                    }
                    else
                    {
                        condition.Append(UnicodePrefix(dcc) + "'{" + i + "}' AND ");
                    }
                }
                i++;
            }
            // Same trailing AND removal as in the update template, with the same need for at least
            // one key column.
            condition.Replace("AND ", "", condition.Length - 5, 5);
            script.Append(condition.ToString());
            return script.ToString();
        }

        /// <summary>
        /// N for the unicode types nchar, nvarchar and ntext, whose literals need it.
        /// </summary>
        private static string UnicodePrefix(DataCompareColumn dcc)
        {
            // Callers reach this only for types that are not numeric, date or binary, so numeric
            // never gets an N even though it starts with n.
            return dcc.DataType.ToLower().StartsWith("n") ? "N" : "";
        }

        /// <summary>
        /// sp_MSforeachtable runs the statement for every user table in the database, putting each
        /// table's name in place of ?, so the passed table list does not narrow it.
        /// </summary>
        protected override string EnableTableConstraints(List<DataCompareTable> tbs)
        {
            return "EXEC sp_MSforeachtable 'ALTER TABLE ? CHECK CONSTRAINT ALL';";
        }

        protected override string DisableTableConstraints(List<DataCompareTable> tbs)
        {
            return "EXEC sp_MSforeachtable 'ALTER TABLE ? NOCHECK CONSTRAINT ALL';";
        }

        protected override string EnableTableTriggers(List<DataCompareTable> tbs)
        {
            return "EXEC sp_MSforeachtable 'ALTER TABLE ? ENABLE TRIGGER ALL';";
        }

        protected override string DisableTableTriggers(List<DataCompareTable> tbs)
        {
            return "EXEC sp_MSforeachtable 'ALTER TABLE ? DISABLE TRIGGER ALL';";
        }

        protected override string BeginTransaction()
        {
            return "BEGIN TRANSACTION;";
        }

        protected override string CommitTransaction()
        {
            return "IF @@ERROR <> 0 ROLLBACK ELSE COMMIT;";
        }

        #region server configuration

        protected string SetIdentityInsert(string schema, string table, bool on)
        {
            string script = string.Format("SET IDENTITY_INSERT [{0}].[{1}] ", schema, table);

            if (on)
            {
                script += "ON;";
            }
            else
            {
                script += "OFF;";
            }

            return script;
        }

        /// <summary>
        /// Emitted first in the script, before any transaction, with SetServerConfigOn right after.
        /// </summary>
        protected string SetServerConfigOff()
        {
            return "SET NUMERIC_ROUNDABORT OFF;";
        }

        /// <summary>
        /// XACT_ABORT ON makes a run-time error end and roll back the open transaction; NOCOUNT ON
        /// keeps row-count messages out of the results.
        /// </summary>
        protected string SetServerConfigOn()
        {
            return "SET XACT_ABORT, NOCOUNT, ANSI_WARNINGS, ARITHABORT ON ;";
        }

        #endregion

        /// <summary>
        /// Values of these types are written by ScriptRow as 0x hex literals and get bare
        /// placeholders in the templates.
        /// </summary>
        protected override bool IsBinary(string dataType)
        {
            bool value = false;
            switch (dataType.ToLower())
            {
                case "binary":
                case "varbinary":
                case "image":                    
                    value = true;
                    break;
                default:
                    break;
            }

            return value;
        }
    }

    #endregion

    /// <summary>
    /// Holds connection details plus either a command array or a table list, depending on the
    /// constructor. The other field stays null, so Execute needs the array form and the data
    /// methods need the table list.
    /// </summary>
    public class SQLEngineBase
    {
        protected DBConnectionInfo _cnInfo;
        protected string[] _arrCmd;
        protected List<DataCompareTable> _listTables;

        public SQLEngineBase(DBConnectionInfo cnInfo, string[] arrCmd)
        {
            _cnInfo = cnInfo;
            _arrCmd = arrCmd;
        }

        public SQLEngineBase(DBConnectionInfo cnInfo, List<DataCompareTable> listTables)
        {
            _cnInfo = cnInfo;
            _listTables = listTables;
        }

        /// <summary>
        /// The base queries are empty; MSSQLEngine supplies the SELECT text.
        /// </summary>
        protected virtual string GenerateQuery(DataCompareTable t)
        {
            string query = string.Empty;
            return query;
        }

        protected virtual string GenerateSearchQuery(DataCompareTable t)
        {
            string query = string.Empty;
            return query;
        }

        /// <summary>
        /// Removes the script's rich text markers \par, \cf0 and \cf3. A marker is a whole
        /// control word, so text such as C:\parts keeps its letters.
        /// </summary>
        internal static string RemoveRichText(string script)
        {
            return Regex.Replace(script, @"\\par(?![a-zA-Z])|\\cf[03](?![0-9])", "");
        }
    }

    #region sql execute engine

    public class MSSQLEngine : SQLEngineBase, ISQLExecute
    {
        public MSSQLEngine(DBConnectionInfo cnInfo, string[] arrCmd)
            : base(cnInfo, arrCmd)
        {
        }

        public MSSQLEngine(DBConnectionInfo cnInfo, List<DataCompareTable> listTables) : base(cnInfo,listTables)
        {
        }

        /// <summary>
        /// Runs each element of _arrCmd as one command, in order, on a single connection with no
        /// transaction of its own. The first failing command throws out of the loop, later commands
        /// are not run, and the using block still disposes the connection.
        /// </summary>
        public void Execute()
        {
            using (SqlConnection cn = new SqlConnection(_cnInfo.connectionString))
            {
                cn.Open();

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;

                for (int i = 0; i < _arrCmd.Length; i++)
                {
                    // Elements exactly equal to GO are batch separators and are skipped; GO with
                    // other text around it is handled by the pattern below.
                    if (_arrCmd[i] != "GO")
                    {
                        // Trailing semicolons are trimmed and a GO that starts the text or a line
                        // of the script is removed; GO inside identifiers or data stays.
                        string cmdText = Regex.Replace(_arrCmd[i].TrimEnd(";".ToCharArray()), @"(^|\\par)\s*GO(?=\s|\\|$)", "$1");
                        //Clears RTF tags since result messages don't require these tags.
                        cmdText = SQLEngineBase.RemoveRichText(cmdText);

                        // TrimEnd runs on the raw text, so a semicolon followed by \par stays. A
                        // command that holds only GO and markers, such as GO\par, ends up empty
                        // here and is not sent.
                        if (cmdText.Trim() != string.Empty)
                        {
                            cmd.CommandText = cmdText;

                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                cmd.Dispose();
                cn.Close();
            }
        }

        /// <summary>
        /// Reads every table in _listTables into its own DataTable named [schema].[name], the key
        /// ScriptData uses to look tables up. Each reader is closed before the next query because a
        /// SqlConnection serves one open reader at a time unless MARS is on.
        /// </summary>
        public DataSet DataExecute()
        {
            DataSet ds = new DataSet();

            using (SqlConnection cn = new SqlConnection(_cnInfo.connectionString))
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                for (int i = 0; i < _listTables.Count; i++)
                {
                    DataCompareTable t = _listTables[i];
                    DataTable dt = new DataTable("[" + t.Schema + "].[" + t.Name + "]"); ;

                    cmd.CommandText = GenerateQuery(t);

                    SqlDataReader r = cmd.ExecuteReader();
                    if (r != null)
                    {
                        dt.Load(r);
                        r.Close();
                    }

                    // DataSet table names must be unique, so a schema and name pair listed twice
                    // makes Add throw DuplicateNameException.
                    ds.Tables.Add(dt);
                }

                cmd.Dispose();
                cn.Close();
            }

            return ds;
        }

        /// <summary>
        /// Same loop as DataExecute, but each table's query comes from GenerateSearchQuery, so the
        /// DataSet holds only rows that match the search phrase.
        /// </summary>
        public DataSet DataSearchExecute()
        {
            DataSet ds = new DataSet();

            using (SqlConnection cn = new SqlConnection(_cnInfo.connectionString))
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                for (int i = 0; i < _listTables.Count; i++)
                {
                    DataCompareTable t = _listTables[i];
                    DataTable dt = new DataTable("[" + t.Schema + "].[" + t.Name + "]"); ;

                    cmd.CommandText = GenerateSearchQuery(t);

                    SqlDataReader r = cmd.ExecuteReader();
                    if (r != null)
                    {
                        dt.Load(r);
                        r.Close();
                    }

                    ds.Tables.Add(dt);
                }

                cmd.Dispose();
                cn.Close();
            }

            return ds;
        }

        public void BulkExecute()
        {

        }

        /// <summary>
        /// Selects the compared columns in table order and appends t.Condition after WHERE as raw
        /// SQL text. Columns Id and Name on dbo.T with condition Id &gt; 5 give SELECT [Id], [Name]
        /// FROM [dbo].[T] WHERE Id &gt; 5.
        /// </summary>
        protected override string GenerateQuery(DataCompareTable t)
        {
            string query = "SELECT";

            foreach (DataCompareColumn c in t.Columns)
            {
                query = query + " [" + c.Name + "],";
            }

            query = query.TrimEnd(",".ToCharArray());

            query = query + " FROM [" + t.Schema + "].[" + t.Name + "]";

            if (t.Condition != string.Empty)
            {
                query = query + " WHERE " + t.Condition;
            }

            return query;
        }

        /// <summary>
        /// Same SELECT as GenerateQuery, but filtered by the search phrase instead of t.Condition;
        /// an empty phrase adds no WHERE and returns every row.
        /// </summary>
        protected override string GenerateSearchQuery(DataCompareTable t)
        {
            string query = "SELECT";

            foreach (DataCompareColumn c in t.Columns)
            {
                query = query + " [" + c.Name + "],";
            }

            query = query.TrimEnd(",".ToCharArray());

            query = query + " FROM [" + t.Schema + "].[" + t.Name + "]";

            // With no matching column type the condition is empty, and the search finds no row.
            // Whether any column qualifies depends on the column types.
            if (t.SearchCondition.SearchPhrase != string.Empty)
            {
                string condition = GetSearchCondition(t);
                query = query + " WHERE " + (condition == string.Empty ? "1 = 0" : condition);
            }

            return query;
        }

        /// <summary>
        /// Gets the search condition for the passed-in data compare table.
        /// </summary>
        /// <param name="t">The table.</param>
        /// <returns>String containing search condition.</returns>
        private string GetSearchCondition(DataCompareTable t)
        {
            // Builds one OR'ed test per qualifying column. Numeric search compares numeric columns
            // with = when the phrase parses as a number, and matches text columns with an exact
            // LIKE; other searches match only text columns with %phrase%. Phrase 42 on Id int and
            // Name nvarchar gives [Id] = 42 OR [Name] like '42' for numeric search, and [Name]
            // like '%42%' otherwise.
            string cond = string.Empty;
            int colCount = 0;
            string phrase = t.SearchCondition.SearchPhrase;
            // Only the LIKE form has quotes doubled. Non-exact search wraps it in %, so the phrase
            // is found anywhere in the value.
            string likePhrase = phrase == null ? null : phrase.Replace("'", "''");
            decimal number;
            // Float style with invariant culture accepts forms such as -2.5 or 1e3 but not 1,000,
            // since thousands separators are not allowed; decimal.TryParse gives false for null.
            bool phraseIsNumber = decimal.TryParse(phrase, NumberStyles.Float, CultureInfo.InvariantCulture, out number);

            foreach (DataCompareColumn c in t.Columns)
            {
                if (t.SearchCondition.SearchType == SearchType.Numeric)
                {
                    if (IsNumeric(c))
                    {
                        if (phraseIsNumber)
                        {
                            if (colCount > 0)
                            {
                                cond += " OR ";
                            }

                            // Once parsing has succeeded, the phrase text itself is inserted, not
                            // the parsed number.
                            cond += "[" + c.Name + "] = " + phrase;
                            colCount++;
                        }
                    }
                    else if (!IsDateTime(c) && !IsXML(c) && !IsBinary(c))
                    {
                        if (colCount > 0)
                        {
                            cond += " OR ";
                        }

                        // No % here, so LIKE matches the whole value, though a % or _ typed in the
                        // phrase still acts as a wildcard.
                        cond += "[" + c.Name + "] like '" + likePhrase + "'";
                        colCount++;
                    }
                }
                else
                {
                    if (!IsNumeric(c) && !IsDateTime(c) && !IsXML(c) && !IsBinary(c))
                    {
                        if (colCount > 0)
                        {
                            cond += " OR ";
                        }

                        cond += "[" + c.Name + "] like '%" + likePhrase + "%'";
                        colCount++;
                    }
                }
            }

            return cond;
        }

        private bool IsBinary(DataCompareColumn col)
        {
            string dataType = col.DataType.ToLower();
            bool value = false;
            switch (dataType.ToLower())
            {
                case "binary":
                case "varbinary":
                case "image":
                    value = true;
                    break;
                default:
                    break;
            }

            return value;
        }

        /// <summary>
        /// Same type list as SQLDataCompareEngine.IsNumeric, repeated here for columns; adding a
        /// type to one list leaves the other unchanged.
        /// </summary>
        private bool IsNumeric(DataCompareColumn col)
        {
            string dataType = col.DataType.ToLower();
            bool value = false;

            switch (dataType.ToLower())
            {
                case "tinyint":
                case "smallint":
                case "mediumint":
                case "int":
                case "bigint":
                case "float":
                case "double":
                case "real":
                case "decimal":
                case "numeric":
                case "number":
                case "bit":
                case "money":
                //postgresql
                case "integer":
                case "double precision":
                    value = true;
                    break;
                default:
                    break;
            }

            return value;
        }

        private bool IsDateTime(DataCompareColumn col)
        {
            string dataType = col.DataType.ToLower();
            bool value = false;
            switch (dataType.ToLower())
            {
                case "datetime":
                case "smalldatetime":
                case "date":
                case "datetime2":
                case "time":
                case "datetimeoffset":
                    value = true;
                    break;
                default:
                    break;
            }

            return value;
        }

        private bool IsXML(DataCompareColumn col)
        {
            string dataType = col.DataType.ToLower();
            bool value = false;
            switch (dataType.ToLower())
            {
                case "xml":
                    value = true;
                    break;
                default:
                    break;
            }

            return value;
        }
    }

    #endregion sql execute engine

    #region sql query generator engines

    public class MSSQLQueryGenerator : ISQLQueryGenerator
    {
        public MSSQLQueryGenerator()
        {
        }

        /// <summary>
        /// Builds, in list order, one query per table with the same SELECT text
        /// MSSQLEngine.GenerateQuery produces, paired with the table's schema and name.
        /// </summary>
        public List<DataCompareQuery> GenerateQueries(List<DataCompareTable> listTables)
        {
            List<DataCompareQuery> queryList = new List<DataCompareQuery>();
            foreach (DataCompareTable t in listTables)
            {
                string query = "SELECT";

                foreach (DataCompareColumn c in t.Columns)
                {
                    query = query + " [" + c.Name + "],";
                }

                query = query.TrimEnd(",".ToCharArray());

                query = query + " FROM [" + t.Schema + "].[" + t.Name + "]";

                if (t.Condition != string.Empty)
                {
                    query = query + " WHERE " + t.Condition;
                }

                DataCompareQuery dcQuery = new DataCompareQuery(t.Schema, t.Name, query);
                queryList.Add(dcQuery);
            }

            return queryList;
        }
    }

    #endregion		
}
