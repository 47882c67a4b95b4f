/*
 * Turns compared rows into MySQL INSERT, UPDATE and DELETE text and passes it out piece by piece
 * through the RowScripted event. ScriptData picks the rows in each table that the LORMEZO_SORT_RES
 * and LORMEZO_CHECKED columns mark for scripting. It builds the three statement templates once per
 * table and passes each row to ScriptRow. ScriptRow chooses a template from the row's sort result,
 * renders every column value as a literal, and fills the template's numbered placeholders by
 * column position. The template builders and ScriptRow must walk tb.Columns in the same order,
 * because placeholder {i} takes the i-th column's value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Common;
using System.Data;

namespace ZenlaZa
{
    /// <summary>
    /// Gets the necessary data from the MySQL database and generates the DML scripts.
    /// </summary>
    /// <seealso cref="Common.SQLDataCompareEngine" />
    public class MySQLDataCompareEngine : SQLDataCompareEngine
    {
        #region [ Constructor ]

        /// <summary>
        /// Constructor
        /// </summary>
        public MySQLDataCompareEngine()
            : base()
        {
        }

        #endregion [ Constructor ]

        #region [ Public Methods ]

        /// <summary>
        /// Scripts the data.
        /// </summary>
        /// <param name="ds">The dataset that containing the data.</param>
        /// <param name="tbs">List of tables.</param>
        public override void ScriptData(DataSet ds, List<DataCompareTable> tbs)
        {
            // The handler is read once and invoked for every chunk, so the transaction, constraint
            // and row statements reach subscribers in the order they are raised below.
            var e = RowScripted;

            // Statements are raised in a fixed nesting: begin transaction, disable foreign keys,
            // all rows, enable foreign keys, commit. Each opening step and its closing step depend
            // on the same setting.
            if (CommonSettings.Default.DataTransaction)
            {
                var strBeginTransaction = this.BeginTransaction();
                e(this, new RowScriptedEventArgs(strBeginTransaction));
            }

            if (CommonSettings.Default.DataDisableForeignKeys)
            {
                string strDisableConstraints = DisableTableConstraints(tbs);
                e(this, new RowScriptedEventArgs(strDisableConstraints));
            }

            DataTable t;
            string condition;
            DataView dv;

            foreach (DataCompareTable table in tbs)
            {
                // The key has the form [schema].[name], the same name MySQLEngine gives each
                // DataTable it loads; a table missing from the dataset yields null and is skipped.
                t = ds.Tables[string.Concat("[", table.Schema, "].[", table.Name, "]")];
                // Selects checked rows whose sort result is 1 or 3, or 2 together with a
                // comparison result of 2. ScriptRow maps 1 to DELETE, 2 to UPDATE and 3 to INSERT.
                // LORMEZO_CHECKED is compared as the text 'true'.
                condition = "((LORMEZO_SORT_RES = 1) OR (LORMEZO_SORT_RES = 3) OR (LORMEZO_SORT_RES = 2 AND LORMEZO_COMP_RES = 2)) AND LORMEZO_CHECKED = 'true'";

                if (t != null)
                {
                    // No sort expression is given, so the view keeps the table's current row
                    // order.
                    dv = new DataView(t, condition, "", DataViewRowState.CurrentRows);

                    // Templates depend only on the table's columns, so they are built once here
                    // and reused for every row.
                    var insertTemplate = GetInsertTemplate(table);
                    var updateTemplate = GetUpdateTemplate(table);
                    var deleteTemplate = GetDeleteTemplate(table);

                    for (int i = 0; i < dv.Count; i++)
                    {
                        var row = ScriptRow(dv[i], table, insertTemplate, updateTemplate, deleteTemplate);
                        e(this, new RowScriptedEventArgs(row));
                    }
                }
            }

            if (CommonSettings.Default.DataDisableForeignKeys)
            {
                string strEnableConstraints = EnableTableConstraints(tbs);
                e(this, new RowScriptedEventArgs(strEnableConstraints));
            }

            if (CommonSettings.Default.DataTransaction)
            {
                var strCommitTransaction = CommitTransaction();
                e(this, new RowScriptedEventArgs(strCommitTransaction));
            }

        } //end of method ScriptData

        #endregion [ Public Methods ]

        #region [ Internal Methods ]

        /// <summary>
        /// Scripts a DataRow as an INSERT/UPDATE/DELETE SQL Statement.
        /// </summary>
        /// <param name="dr">The current row.</param>
        /// <param name="tb">The Table Information.</param>
        /// <param name="insertTemplate">Template for INSERT statement.</param>
        /// <param name="updateTemplate">Template for UPDATE statement.</param>
        /// <param name="deleteTemplate">Template for DELETE statement.</param>
        /// <returns>
        /// A SQL Statement. 
        /// </returns>
        protected override string ScriptRow(DataRowView dr, DataCompareTable tb,
            string insertTemplate, string updateTemplate, string deleteTemplate)
        {
            // li holds one rendered value per column, in tb.Columns order, so li[i] fills
            // placeholder {i} of whichever template is chosen.
            List<string> li = new List<string>();
            string template = string.Empty;
            // A sort result other than 1, 2 or 3 leaves the template empty, and the method then
            // returns just a semicolon.
            switch (dr["LORMEZO_SORT_RES"].ToString())
            {
                case "1":
                    template = deleteTemplate;
                    break;
                case "2":
                    template = updateTemplate;
                    break;
                case "3":
                    template = insertTemplate;
                    break;
                default:
                    break;
            }
            foreach (DataCompareColumn col in tb.Columns)
            {
                // A null becomes the marker DBTYPNULL rather than NULL directly, because text
                // templates wrap the value in quotes; the marker is rewritten after formatting.
                if (dr[col.Name] == DBNull.Value)
                {
                    li.Add("DBTYPNULL"); // Make it "NULL", after generating script
                }
                else if (IsDatetime(col.DataType))
                {
                    // Check whether the column is a timestamp type in nature
                    // MySQL specific change for timestamp
                    if (col.DataType.ToLower() == "timestamp" &&
                        dr[col.Name].ToString().IndexOf("HH:mm:ss") > -1)
                    {
                        li.Add("DBTYPNULL"); // No need to set, as it is a default value.
                        continue;
                    }
                    try
                    {
                        // Datetime values are written quoted as yyyy-MM-dd HH:mm:ss.fff; if the
                        // value cannot be converted, its own text is quoted as it stands.
                        var dt = Convert.ToDateTime(dr[col.Name]);
                        li.Add("'" + dt.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'");
                    }
                    catch (Exception)
                    {
                        li.Add("'" + dr[col.Name].ToString() + "'");
                    }
                }
                else if (IsNumeric(col.DataType))
                {
                    // The invariant culture keeps a dot as the decimal separator whatever the
                    // machine's locale, so 1.5 is written as 1.5, not 1,5.
                    li.Add(Convert.ToString(dr[col.Name], CultureInfo.InvariantCulture));
                }
                else
                {
                    if (IsBinary(col.DataType))
                    {
                        try
                        {
                            // Bytes are written as a 0x hex literal with two upper-case digits per
                            // byte; for example, the bytes 10 and 255 give 0x0AFF. A value that is
                            // not a byte array is written as NULL.
                            var d = dr[col.Name] as byte[];
                            if (d != null)
                            {
                                StringBuilder sb = new StringBuilder();
                                foreach (byte b in d)
                                {
                                    var s = b.ToString("X");
                                    // ToString("X") drops the leading zero, so 10 becomes "A" and
                                    // is padded here to "0A".
                                    if (s.Length == 1)
                                        s = "0" + s;
                                    sb.Append(s);
                                }
                                li.Add("0x" + sb.ToString());
                            }
                            else
                            {
                                li.Add("DBTYPNULL");
                            }
                        }
                        catch
                        {
                            li.Add("'" + dr[col.Name].ToString() + "'");
                        }
                    }
                    else
                    {
                        // Backslashes and single quotes are doubled for a MySQL string literal,
                        // for example it's becomes it''s; the template supplies the surrounding
                        // quotes.
                        li.Add(dr[col.Name].ToString().Replace("\\", "\\\\").Replace("'", "''"));
                    }
                }
            }

            // Example: with the template INSERT INTO `t` (`id`,`name`) VALUES ({0},'{1}') and
            // values 7 and DBTYPNULL, formatting gives VALUES (7,'DBTYPNULL'), which the next
            // lines turn into VALUES (7,NULL).
            string sqlStatement = string.Format(template, li.ToArray());
            // MySQL specific change for placing Null values
            sqlStatement = sqlStatement.Replace("'DBTYPNULL'", "NULL");
            // The quoted form is replaced first; replacing the bare form first would leave 'NULL',
            // a text value, inside the quotes.
            sqlStatement = sqlStatement.Replace("DBTYPNULL", "NULL");
            return sqlStatement + ";";
        }

        /// <summary>
        /// Builds a column list and a matching list of numbered placeholders. Numeric, datetime and
        /// binary placeholders are bare because ScriptRow already formats or quotes those values,
        /// while other types get quotes here. Example: columns id (int) and name (varchar) in table
        /// t give INSERT INTO `t` (`id`,`name`) VALUES ({0},'{1}').
        /// </summary>
        protected override string GetInsertTemplate(DataCompareTable tb)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbFormatter = new StringBuilder();

            //INSERT INTO table VALUES ();
            sb.AppendFormat("INSERT INTO `{0}` (", tb.Name);
            int i = 0;
            foreach (DataCompareColumn col in tb.Columns)
            {
                sb.AppendFormat("`{0}`,", col.Name);
                if (IsNumeric(col.DataType) ||
                    IsDatetime(col.DataType) ||
                    IsBinary(col.DataType))
                {
                    sbFormatter.Append("{" + i + "},");
                }
                else
                {
                    sbFormatter.Append("'{" + i + "}',");
                }
                i++;
            }
            // The trailing comma sits within the last two characters of each builder, after a
            // backtick, brace or quote, so limiting the replace to that range removes it without
            // touching earlier separators.
            sb.Replace(",", "", sb.Length - 2, 2);
            sbFormatter.Replace(",", "", sbFormatter.Length - 2, 2);
            sb.Append(") VALUES (");
            sb.Append(sbFormatter.ToString());
            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Primary key columns go to the WHERE clause joined by AND, and all others go to the SET
        /// list. The placeholder number still counts every column, so {i} lines up with ScriptRow's
        /// values. Example: id (int, key) and name (varchar) give UPDATE `t` SET `name` = '{1}'
        /// WHERE `id` = {0}.
        /// </summary>
        protected override string GetUpdateTemplate(DataCompareTable tb)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbWhere = new StringBuilder();

            //UPDATE TABLE SET col = 'a', col2 = "abcd" WHERE col3 = 'c';
            sb.AppendFormat("UPDATE `{0}` SET ", tb.Name);
            int i = 0;
            foreach (DataCompareColumn col in tb.Columns)
            {
                if (col.IsPrimaryKeyColumn)
                {
                    sbWhere.Append("`" + col.Name + "` = ");
                    if (IsNumeric(col.DataType) ||
                        IsDatetime(col.DataType) ||
                        IsBinary(col.DataType))
                    {
                        sbWhere.Append("{" + i + "} AND ");
                    }
                    else
                    {
                        sbWhere.Append("'{" + i + "}' AND ");
                    }
                }
                else
                {
                    sb.Append("`" + col.Name + "` = ");
                    if (IsNumeric(col.DataType) ||
                        IsDatetime(col.DataType) ||
                        IsBinary(col.DataType))
                    {
                        sb.Append("{" + i + "},");
                    }
                    else
                    {
                        sb.Append("'{" + i + "}',");
                    }
                }

                i++;
            }
            sb.Replace(",", "", sb.Length - 2, 2);
            // The last five characters are " AND ", so this strips the final AND and leaves a
            // trailing space.
            sbWhere.Replace("AND ", "", sbWhere.Length - 5, 5);
            sb.Append(" WHERE ");
            sb.Append(sbWhere.ToString());

            return sb.ToString();
        }

        /// <summary>
        /// Only key columns are emitted, but i advances for every column so the placeholders match
        /// ScriptRow's full value list; the non-key values passed to string.Format are ignored.
        /// Example: key id (int) in table t gives DELETE FROM `t` WHERE `id` = {0}.
        /// </summary>
        protected override string GetDeleteTemplate(DataCompareTable tb)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbWhere = new StringBuilder();

            //DELETE FROM table WHERE col = 'value';
            sb.AppendFormat("DELETE FROM `{0}` WHERE ", tb.Name);
            int i = 0;
            foreach (DataCompareColumn col in tb.Columns)
            {
                if (col.IsPrimaryKeyColumn)
                {
                    sbWhere.Append("`" + col.Name + "` = ");
                    if (IsNumeric(col.DataType) ||
                        IsDatetime(col.DataType) ||
                        IsBinary(col.DataType))
                    {
                        sbWhere.Append("{" + i + "} AND ");
                    }
                    else
                    {
                        sbWhere.Append("'{" + i + "}' AND ");
                    }
                }
                i++;
            }
            sbWhere.Replace("AND ", "", sbWhere.Length - 5, 5);
            sb.Append(sbWhere.ToString());

            return sb.ToString();
        }

        protected override string EnableTableConstraints(List<DataCompareTable> tbs)
        {
            return "SET FOREIGN_KEY_CHECKS = 1;";
        }

        /// <summary>
        /// In MySQL, foreign key checking is one session setting that covers every table, so tbs is
        /// not used; EnableTableConstraints sets it back to 1.
        /// </summary>
        protected override string DisableTableConstraints(List<DataCompareTable> tbs)
        {
            return "SET FOREIGN_KEY_CHECKS = 0;";
        }

        /// <summary>
        /// Triggers are not switched for MySQL; both trigger methods return an empty string.
        /// </summary>
        protected override string EnableTableTriggers(List<DataCompareTable> tbs)
        {
            return string.Empty;
        }

        protected override string DisableTableTriggers(List<DataCompareTable> tbs)
        {
            return string.Empty;
        }

        /// <summary>
        /// Matching ignores case. Any type not listed counts as not datetime and falls to the
        /// numeric, binary or text handling.
        /// </summary>
        protected override bool IsDatetime(string dataType)
        {
            bool isDT = false;
            switch (dataType.ToLower())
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
        /// Only the four blob types count as binary; ScriptRow scripts any other non-numeric,
        /// non-datetime type as text.
        /// </summary>
        protected override bool IsBinary(string dataType)
        {
            bool isBinary = false;
            switch (dataType.ToLower())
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

        #endregion [ Internal Methods ]
    }
}
