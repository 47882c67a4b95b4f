/*
 * Runs SQL against MySQL through MySql.Data and loads table contents into a DataSet for comparison
 * and search. Execute runs a list of script commands one by one. DataExecute and DataSearchExecute
 * each open one connection, run a generated SELECT per table, and load the rows into a DataTable
 * named [schema].[name], which is the key MySQLDataCompareEngine.ScriptData uses to find them.
 * When bHandleDateTime is set, columns are created up front so MySQL date values land in DateTime
 * columns, and the table's constraints are removed. GetSearchCondition and the type tests decide
 * which columns a search phrase can match and how.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data;
using Common;
using MySql.Data.MySqlClient;

namespace ZenlaZa
{
    /// <summary>
    /// Class for MySQL specific operations like querying and execution 
    /// </summary>
    /// <seealso cref="ZenlaZa.SQLEngineBase" />
    /// <seealso cref="ZenlaZa.ISQLExecute" />
    public class MySQLEngine : SQLEngineBase, ISQLExecute
    {
        #region [ Constructor ]

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cnInfo">Database Connection Information</param>
        /// <param name="arrCmd">The array command.</param>
        public MySQLEngine(DBConnectionInfo cnInfo, string[] arrCmd)
            : base(cnInfo, arrCmd) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cnInfo">The database connection information.</param>
        /// <param name="listTables">The list tables.</param>
        public MySQLEngine(DBConnectionInfo cnInfo, List<DataCompareTable> listTables)
            : base(cnInfo, listTables) { }

        #endregion [ Constructor ]

        #region [ Public Methods ]

        /// <summary>
        /// Executes the script.
        /// </summary>
        /// <exception cref="System.Data.Common.DbException"></exception>
        public void Execute()
        {
            // The using block disposes the connection even when a command throws. No transaction
            // is opened here, so an exception stops the loop and the later commands are not run.
            using (MySqlConnection cn = new MySqlConnection(this._cnInfo.connectionString))
            {
                cn.Open();
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = cn;

                for (int i = 0; i < this._arrCmd.Length; i++)
                {
                    // TrimEnd removes every trailing semicolon, so "DELETE FROM `t`;;" becomes
                    // "DELETE FROM `t`"; a semicolon followed by whitespace is kept.
                    string query = this._arrCmd[i].TrimEnd(";".ToCharArray());
                    //Remove Rich Text Content
                    query = RemoveRichText(query);
                    // Items left empty or blank once the markers are removed are skipped, since the
                    // server refuses a blank command.
                    if (query.Trim() != string.Empty)
                    {
                        cmd.CommandText = query;
                        cmd.ExecuteNonQuery();
                    }
                }

                cmd.Dispose();
                cmd = null;
                cn.Close();
            }
        }

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <returns>
        /// DataSet contains the result of the query.
        /// </returns>
        /// <exception cref="System.Data.Common.DbException"></exception>
        public DataSet DataExecute(bool bHandleDateTime)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection cn = new MySqlConnection(this._cnInfo.connectionString))
            {
                cn.Open();
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = cn;
                // One command object is reused for all tables, and each reader is closed before
                // the next query runs on the same connection.
                for (int i = 0; i < this._listTables.Count; i++)
                {
                    var tbl = this._listTables[i];
                    
                    // The name [schema].[name] is the lookup key used by the scripting engine,
                    // even though the MySQL query itself names only the table.
                    DataTable dt = new DataTable(string.Concat("[", tbl.Schema, "].[", tbl.Name, "]"));
                    cmd.CommandText = GenerateQuery(tbl);

                    MySqlDataReader rdr = cmd.ExecuteReader();
                    if (rdr != null)
                    {
                        if (bHandleDateTime)
                        {
                            // Columns are built from the reader's names and types before Load, so
                            // Load fills these existing columns, with MySqlDateTime mapped to
                            // DateTime.
                            GenerateTableStructure(dt, rdr);
                        }

                        dt.Load(rdr);
                        rdr.Close();
                    }
                    // DataSet table names must be unique, so a second list entry with the same
                    // schema and name is loaded but not added.
                    if (!ds.Tables.Contains(dt.TableName))
                    {
                        if (bHandleDateTime)
                        {
                            // This clears every constraint on the loaded table. Removal runs from
                            // the last index down, so no removal shifts a position still to be
                            // visited.
                            for (int tblIndex = dt.Constraints.Count - 1; tblIndex >= 0; tblIndex--)
                            {
                                var constraint = dt.Constraints[tblIndex];
                                dt.Constraints.Remove(constraint);
                            }
                        }
                        ds.Tables.Add(dt);
                    }
                }
                cmd.Dispose();
                cmd = null;
                cn.Close();
            }
            return ds;
        }
        /// <summary>
        /// The overload without arguments loads without the datetime column handling.
        /// </summary>
        public DataSet DataExecute()
        {
            return DataExecute(false);
        }
        /// <summary>
        /// Follows the same flow as DataExecute, but each table's rows come from
        /// GenerateSearchQuery, so only rows matching the search phrase are loaded.
        /// </summary>
        public DataSet DataSearchExecute(bool bHandleDateTime)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection cn = new MySqlConnection(this._cnInfo.connectionString))
            {
                cn.Open();
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = cn;
                for (int i = 0; i < this._listTables.Count; i++)
                {
                    var tbl = this._listTables[i];

                    DataTable dt = new DataTable(string.Concat("[", tbl.Schema, "].[", tbl.Name, "]"));
                    cmd.CommandText = GenerateSearchQuery(tbl);

                    MySqlDataReader rdr = cmd.ExecuteReader();
                    if (rdr != null)
                    {
                        if (bHandleDateTime)
                        {
                            GenerateTableStructure(dt, rdr);
                        }

                        dt.Load(rdr);
                        rdr.Close();
                    }
                    if (!ds.Tables.Contains(dt.TableName))
                    {
                        if (bHandleDateTime)
                        {
                            for (int tblIndex = dt.Constraints.Count - 1; tblIndex >= 0; tblIndex--)
                            {
                                var constraint = dt.Constraints[tblIndex];
                                dt.Constraints.Remove(constraint);
                            }
                        }
                        ds.Tables.Add(dt);
                    }
                }
                cmd.Dispose();
                cmd = null;
                cn.Close();
            }
            return ds;
        }
        public DataSet DataSearchExecute()
        {
            return DataSearchExecute(false);
        }

        void GenerateTableStructure(DataTable t, MySqlDataReader rdr)
        {
            for (int counter = 0; counter < rdr.FieldCount; counter++)
            {
                // Each column takes the reader's field name, so Load matches it by name and fills
                // it instead of adding a new one.
                DataColumn col = new DataColumn(rdr.GetName(counter), rdr.GetFieldType(counter), null, MappingType.Element);
                //Type resolution for datetime field
                if (col.DataType == typeof(MySql.Data.Types.MySqlDateTime))
                {
                    col.DataType = typeof(DateTime);
                }
                t.Columns.Add(col);
            }
            return;
        }

        /// <summary>
        /// Executes the bulk query.
        /// </summary>
        public void BulkExecute()
        {

        }

        #endregion [ Public Methods ]

        #region [ Private Methods ]

        /// <summary>
        /// Generates the query.
        /// </summary>
        /// <returns>Generated Query.</returns>
        protected override string GenerateQuery(DataCompareTable t)
        {
            // Column and table names are quoted with backticks, the schema is not used, and the
            // condition text is appended as given. Example: table t, columns id and name, and
            // condition id > 5 give SELECT `id`, `name` FROM `t` WHERE id > 5.
            string qry = "SELECT";
            foreach (var col in t.Columns)
            {
                qry = qry + " `" + col.Name + "`,";
            }
            // Only the final comma sits at the end, so TrimEnd leaves the separators between
            // columns.
            qry = qry.TrimEnd(",".ToCharArray());
            qry = qry + " FROM `" + t.Name + "`";
            if (t.Condition != string.Empty)
            {
                qry = qry + " WHERE " + t.Condition;
            }
            return qry;
        }

        protected override string GenerateSearchQuery(DataCompareTable t)
        {
            string qry = "SELECT";
            foreach (var col in t.Columns)
            {
                qry = qry + " `" + col.Name + "`,";
            }
            qry = qry.TrimEnd(",".ToCharArray());
            qry = qry + " FROM `" + t.Name + "`";
            // An empty phrase returns every row of the table; a phrase that no column can hold
            // returns none.
            if (t.SearchCondition.SearchPhrase != string.Empty)
            {
                string condition = GetSearchCondition(t);
                qry = qry + " WHERE " + (condition == string.Empty ? "1 = 0" : condition);
            }
            return qry;
        }

        /// <summary>
        /// Builds an OR list over the searchable columns; if no column qualifies the result is
        /// empty.
        /// </summary>
        private string GetSearchCondition(DataCompareTable t)
        {
            // counter records how many terms have been added, so " OR " goes only between terms.
            string s = string.Empty;
            int counter = 0;
            // The escaped phrase goes into the SQL, while the number test uses the raw phrase.
            string phrase = EscapeSearchPhrase(t.SearchCondition.SearchPhrase);
            bool isNumericPhrase = IsNumericPhrase(t.SearchCondition.SearchPhrase);
            foreach (var col in t.Columns)
            {
                // Numeric search compares numeric columns with = only when the phrase reads as a
                // number. Text columns are compared with like and no added wildcards, so they
                // match the whole value unless the phrase has % or _. Example: phrase 42 over id
                // (int) and code (varchar) gives `id` = 42 OR `code` like '42'; phrase abc gives
                // only `code` like 'abc'.
                if (t.SearchCondition.SearchType == SearchType.Numeric)
                {
                    if (IsNumeric(col))
                    {
                        if (isNumericPhrase)
                        {
                            if (counter > 0)
                                s += " OR ";
                            // The phrase goes in unquoted; it reaches this point only after
                            // parsing as a decimal.
                            s += string.Concat("`", col.Name, "` = ", phrase);
                            counter++;
                        }
                    }
                    else if (!IsDateTime(col) && !IsBinary(col))
                    {
                        if (counter > 0) s += " OR ";
                        s += string.Concat("`", col.Name, "` like '", phrase, "'");
                        counter++;
                    }
                }
                else
                {
                    // Non-exact search covers text columns only and finds the phrase anywhere in
                    // the value.
                    if (!IsNumeric(col) && !IsDateTime(col) && !IsBinary(col))
                    {
                        if (counter > 0) s += " OR ";
                        // Example: phrase ab over a varchar column code gives `code` like '%ab%'.
                        s += string.Concat("`", col.Name, "` like '%", phrase, "%'");
                        counter++;
                    }
                }             
            }
            return s;
        }

        /// <summary>
        /// Null becomes empty. Backslashes and single quotes are doubled for a MySQL string
        /// literal, so a\b'c becomes a\\b''c.
        /// </summary>
        private static string EscapeSearchPhrase(string phrase)
        {
            if (phrase == null)
                return string.Empty;
            return phrase.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// NumberStyles.Float with the invariant culture accepts a sign, a dot, an exponent and
        /// surrounding spaces, but no thousands separator: 1.5 and 1e3 pass, 1,5 fails.
        /// </summary>
        private static bool IsNumericPhrase(string phrase)
        {
            decimal value;
            return decimal.TryParse(phrase, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Matching ignores case. A type not listed counts as non-numeric, and the search then
        /// treats it as text unless it is datetime or binary.
        /// </summary>
        private bool IsNumeric(DataCompareColumn col)
        {
            string dt = col.DataType.ToLower();
            bool isNumeric = false;
            switch (dt.ToLower())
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
                case "integer":
                case "double precision":
                    isNumeric = true;
                    break;
                default:
                    break;
            }
            return isNumeric;
        }

        /// <summary>
        /// Uses the same five datetime names as the scripting engine; columns of these types are
        /// never put into a search term.
        /// </summary>
        private bool IsDateTime(DataCompareColumn col)
        {
            string dt = col.DataType.ToLower();
            bool isDT = false;
            switch (dt.ToLower())
            {
                case "datetime":
                case "date":
                case "time":
                case "smalldatetime":
                case "timestamp":
                    isDT = true;
                    break;
                default:
                    break;
            }
            return isDT;
        }

        /// <summary>
        /// Blob columns are left out of every search term.
        /// </summary>
        private bool IsBinary(DataCompareColumn col)
        {
            string dt = col.DataType.ToLower();
            bool isBinary = false;
            switch (dt.ToLower())
            {
                case "blob":
                case "tinyblob":
                case "mediumblob":
                case "longblob":
                    isBinary = true;
                    break;
                default:
                    break;
            }
            return isBinary;
        }

        #endregion [ Private Methods ]
    }
}
