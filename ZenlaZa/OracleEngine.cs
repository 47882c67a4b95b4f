/*
 * Runs SQL against Oracle through System.Data.OracleClient and loads table contents into a DataSet
 * for comparison and search. Execute runs a list of script commands on one connection. DataExecute
 * and DataSearchExecute run one generated SELECT per table and store the rows in a DataTable named
 * [schema].[name]. Unlike the MySQL engine, identifiers are left unquoted and qualified by schema,
 * and loaded tables keep the column types the provider reports. The search builder adds a regular
 * expression mode that applies REGEXP_LIKE to every column.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data;
using Common;
using System.Data.OracleClient;

namespace ZenlaZa
{
    /// <summary>
    /// Class for Oracle specific operations like querying and execution 
    /// </summary>
    /// <seealso cref="ZenlaZa.SQLEngineBase" />
    /// <seealso cref="ZenlaZa.ISQLExecute" />
    public class OracleEngine : SQLEngineBase, ISQLExecute
    {
        #region [ Constructor ]

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cnInfo">Database Connection Information</param>
        /// <param name="arrCmd">The array command.</param>
        public OracleEngine(DBConnectionInfo cnInfo, string[] arrCmd)
            : base(cnInfo, arrCmd) { }

        public OracleEngine(DBConnectionInfo cnInfo, List<DataCompareTable> listTables)
            : base(cnInfo, listTables) { }
        
        #endregion [ Constructor ]

        #region [ Public Methods ]

        /// <summary>
        /// Executes the script.
        /// </summary>
        /// <exception cref="System.Data.Common.DbException"></exception>
        public void Execute()
        {
            // The using block disposes the connection even if a command throws. There is no
            // transaction, so an exception leaves the remaining commands unrun.
            using (var cn = new OracleConnection(this._cnInfo.connectionString))
            {
                cn.Open();
                var cmd = new OracleCommand();
                cmd.Connection = cn;

                // As in the MySQL engine, the rich text markers are stripped before the emptiness
                // test, so an item holding only markers is skipped.
                for (int i = 0; i < this._arrCmd.Count(); i++)
                {
                    // Every trailing semicolon is trimmed from each command before it is sent.
                    var query = this._arrCmd[i].TrimEnd(";".ToCharArray());
                    //Remove Rich Text Content and font size informations
                    query = RemoveRichText(query);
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
        public DataSet DataExecute()
        {
            DataSet ds = new DataSet();
            using (var cn = new OracleConnection(this._cnInfo.connectionString))
            {
                cn.Open();
                var cmd = new OracleCommand();
                cmd.Connection = cn;
                // Each table gets its own reader, closed before the next query, and tables are
                // added in list order.
                for (int i = 0; i < this._listTables.Count; i++)
                {
                    var tbl = this._listTables[i];

                    // Naming the table [schema].[name] lets callers find it by that key in the
                    // returned DataSet.
                    var dt = new DataTable(string.Concat("[", tbl.Schema, "].[", tbl.Name, "]"));
                    cmd.CommandText = GenerateQuery(tbl);

                    var rdr = cmd.ExecuteReader();
                    if (rdr != null)
                    {
                        dt.Load(rdr);
                        rdr.Close();
                    }
                    ds.Tables.Add(dt);
                }

                cmd.Dispose();
                cmd = null;
                cn.Close();
            }
            return ds;
        }

        /// <summary>
        /// Follows the same flow as DataExecute, with each query built by GenerateSearchQuery.
        /// </summary>
        public DataSet DataSearchExecute()
        {
            DataSet ds = new DataSet();
            using (var cn = new OracleConnection(this._cnInfo.connectionString))
            {
                cn.Open();
                var cmd = new OracleCommand();
                cmd.Connection = cn;
                for (int i = 0; i < this._listTables.Count; i++)
                {
                    var tbl = this._listTables[i];

                    var dt = new DataTable(string.Concat("[", tbl.Schema, "].[", tbl.Name, "]"));
                    cmd.CommandText = GenerateSearchQuery(tbl);

                    var rdr = cmd.ExecuteReader();
                    if (rdr != null)
                    {
                        dt.Load(rdr);
                        rdr.Close();
                    }
                    ds.Tables.Add(dt);
                }

                cmd.Dispose();
                cmd = null;
                cn.Close();
            }
            return ds;
        }

        /// <summary>
        /// Executes the bulk query.
        /// </summary>
        /// <exception cref="System.NotSupportedException"></exception>
        public void BulkExecute()
        {
            // Bulk execution is not available for Oracle; any call throws NotSupportedException.
            throw new NotSupportedException();
        }

        #endregion [ Public Methods ]

        #region [ Private Methods ]

        /// <summary>
        /// Generates the query.
        /// </summary>
        /// <returns>Generated Query.</returns>
        protected override string GenerateQuery(DataCompareTable t)
        {
            // Names are written unquoted and the table is qualified by its schema. Example: schema
            // S, table T, columns A and B, and an empty condition give SELECT A, B FROM S.T.
            string qry = "SELECT";
            foreach (var col in t.Columns)
            {
                qry = qry + " " + col.Name + ",";
            }
            qry = qry.TrimEnd(",".ToCharArray());
            qry = qry + " FROM " + t.Schema + "." + t.Name;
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
                qry = qry + " " + col.Name + ",";
            }
            qry = qry.TrimEnd(",".ToCharArray());
            qry = qry + " FROM " + t.Schema + "." + t.Name;
            if (t.SearchCondition.SearchPhrase != string.Empty)
            {
                string condition = GetSearchCondition(t);
                // An empty condition, meaning no column can hold the phrase, becomes 1 = 0 so no
                // rows return; an empty phrase adds no WHERE and returns all rows.
                qry = qry + " WHERE " + (condition == string.Empty ? "1 = 0" : condition);
            }
            return qry;
        }

        /// <summary>
        /// Builds an OR list; it is empty when no column qualifies.
        /// </summary>
        private string GetSearchCondition(DataCompareTable t)
        {
            string s = string.Empty;
            int counter = 0;
            string phrase = EscapeSearchPhrase(t.SearchCondition.SearchPhrase);
            bool isNumericPhrase = IsNumericPhrase(t.SearchCondition.SearchPhrase);
            foreach (var col in t.Columns)
            {
                // Normal mode uses = and like as the MySQL engine does. Any other mode applies
                // REGEXP_LIKE to every column, whatever its type, with the escaped phrase as the
                // pattern. Example: phrase ^a over columns A and B gives REGEXP_LIKE(A,  '^a') OR
                // REGEXP_LIKE(B,  '^a').
                if (t.SearchCondition.SearchMode == SearchMode.Normal)
                {
                    if (t.SearchCondition.SearchType == SearchType.Numeric)
                    {
                        if (IsNumeric(col))
                        {
                            if (isNumericPhrase)
                            {
                                if (counter > 0)
                                    s += " OR ";
                                s += col.Name + " = " + phrase;
                                counter++;
                            }
                        }
                        else if (!IsDateTime(col) && !IsBinary(col) && !IsXML(col))
                        {
                            if (counter > 0) s += " OR ";
                            s += string.Concat(col.Name, " like '", phrase, "'");
                            counter++;
                        }
                    }
                    else
                    {
                        // Contains search matches text columns with %phrase%, finding the phrase
                        // anywhere in the value.
                        if (!IsNumeric(col) && !IsDateTime(col) && !IsBinary(col))
                        {
                            if (counter > 0) s += " OR ";
                            s += string.Concat(col.Name, " like '%", phrase, "%'");
                            counter++;
                        }
                    }
                }
                else
                {
                    if (counter > 0) s += " OR ";
                    s += "REGEXP_LIKE(" + col.Name + ",  '" + phrase + "')";
                    counter++;
                }
            }
            return s;
        }

        /// <summary>
        /// Only single quotes are doubled, so it's becomes it''s; backslashes are left as they are.
        /// </summary>
        private static string EscapeSearchPhrase(string phrase)
        {
            if (phrase == null)
                return string.Empty;
            return phrase.Replace("'", "''");
        }

        /// <summary>
        /// Accepts a sign, a dot, an exponent and surrounding spaces in the invariant culture, so
        /// 1.5 passes and 1,5 fails.
        /// </summary>
        private static bool IsNumericPhrase(string phrase)
        {
            decimal value;
            return decimal.TryParse(phrase, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Oracle binary type names, matched without regard to case; an unlisted type counts as not
        /// binary.
        /// </summary>
        private bool IsBinary(DataCompareColumn col)
        {
            string dt = col.DataType.ToLower();
            bool isBinary = false;
            switch (dt.ToLower())
            {
                case "blob":
                case "raw":
                case "long raw":
                case "bfile":
                    isBinary = true;
                    break;
                default:
                    break;
            }
            return isBinary;
        }

        private bool IsXML(DataCompareColumn col)
        {
            string dt = col.DataType.ToLower();
            bool isXML = false;
            switch (dt.ToLower())
            {
                case "xmltype":
                case "sys.xmltype":
                    isXML = true;
                    break;
                default:
                    break;
            }
            return isXML;
        }

        /// <summary>
        /// NUMBER is in this list, so Oracle NUMBER columns get = in a numeric search when the
        /// phrase parses as a number.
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
        /// Columns of these types are never matched in normal mode; any other type name falls
        /// through to the remaining type tests.
        /// </summary>
        private bool IsDateTime(DataCompareColumn col)
        {
            string dt = col.DataType.ToLower();
            bool isDT = false;
            switch (dt.ToLower())
            {
                case "datetime":
                case "smalldatetime":
                case "date":
                case "datetime2":
                case "time":
                case "datetimeoffset":
                    isDT = true;
                    break;
                default:
                    break;
            }
            return isDT;
        }

        #endregion [ Private Methods ]
    }
}
