/*
 * Turns a merged comparison table into an Oracle SQL script and hands it out one statement at a
 * time through the RowScripted event. ScriptData selects, for each table, the rows whose
 * LORMEZO_SORT_RES and LORMEZO_COMP_RES values mark a delete, an insert or an update, provided
 * they are still checked. It builds the insert, update and delete templates once per table. Each
 * template has one numbered placeholder per column, in tb.Columns order, and ScriptRow fills them
 * with Oracle literals built in that same order. The begin-transaction and constraint hooks return
 * empty text here, so the events for those steps carry empty strings.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using Common;

namespace ZenlaZa
{
    public class OracleDataCompareEngine : SQLDataCompareEngine
    {
        public OracleDataCompareEngine()
            : base()
        {
        }

        /// <summary>
        /// Raises events in a fixed order: transaction start, constraint disabling when
        /// DataDisableForeignKeys is set, each table's rows, constraint enabling under the same
        /// setting, then commit. Each table is looked up in ds under the name "[schema].[name]",
        /// and a table with no match is skipped.
        /// </summary>
        public override void ScriptData(DataSet ds, List<DataCompareTable> tbs)
        {
            // Event declaration
            EventHandler<RowScriptedEventArgs> evt = RowScripted;

            DataTable dtTable;
            string strCondition;
            DataView dv;
            string strInsertTemplate;
            string strUpdateTemplate;
            string strDeleteTemplate;
            string strScriptedRow;

            string strBeginTransaction = BeginTransaction();
            evt(this, new RowScriptedEventArgs(strBeginTransaction));

            if (CommonSettings.Default.DataDisableForeignKeys)
            {
                string strDisableConstraints = DisableTableConstraints(tbs);
                evt(this, new RowScriptedEventArgs(strDisableConstraints));
            }

            foreach (DataCompareTable tb in tbs)
            {
                dtTable = ds.Tables["[" + tb.Schema + "].[" + tb.Name + "]"];
                // Rows with sort result 1 are scripted as deletes and rows with 3 as inserts. Rows
                // with sort result 2 are scripted as updates only when comp result is 2, so of the
                // two copies of a modified row just one becomes a statement. Rows whose
                // LORMEZO_CHECKED is false are left out.
                strCondition = "((LORMEZO_SORT_RES = 1) OR (LORMEZO_SORT_RES = 3) OR (LORMEZO_SORT_RES = 2 AND LORMEZO_COMP_RES = 2)) AND LORMEZO_CHECKED = 'true'";
                if (dtTable != null)
                {
                    dv = new DataView(dtTable, strCondition, "", DataViewRowState.CurrentRows);
                    // Templates depend only on the table's columns, so they are built once per
                    // table and reused for every row.
                    strInsertTemplate = GetInsertTemplate(tb);
                    strUpdateTemplate = GetUpdateTemplate(tb);
                    strDeleteTemplate = GetDeleteTemplate(tb);
                    for (int j = 0; j < dv.Count; j++)
                    {
                        strScriptedRow = ScriptRow(dv[j], tb, strInsertTemplate, strUpdateTemplate, strDeleteTemplate);
                        evt(this, new RowScriptedEventArgs(strScriptedRow));
                    }
                }
            }

            if (CommonSettings.Default.DataDisableForeignKeys)
            {
                string strEnableConstraints = EnableTableConstraints(tbs);
                evt(this, new RowScriptedEventArgs(strEnableConstraints));
            }

            string strCommitTransaction = CommitTransaction();
            evt(this, new RowScriptedEventArgs(strCommitTransaction));
        }

        /// <summary>
        /// Fills one statement template with the values of one merged row and ends it with a
        /// semicolon. The template is chosen by LORMEZO_SORT_RES: 1 gives a delete, 2 an update and 3
        /// an insert. Any other value leaves the template empty.
        /// </summary>
        protected override string ScriptRow(DataRowView dr, DataCompareTable tb, string insertTemplate, string updateTemplate, string deleteTemplate)
        {
            // Holds one literal per column in tb.Columns order, so entry i fills placeholder {i}
            // of whichever template was chosen.
            List<string> lst = new List<string>();
            string strScripted = string.Empty;

            switch (dr["LORMEZO_SORT_RES"].ToString())
            {
                case "1":
                    strScripted = deleteTemplate;
                    break;
                case "2":
                    strScripted = updateTemplate;
                    break;
                case "3":
                    strScripted = insertTemplate;
                    break;
            }

            foreach (DataCompareColumn col in tb.Columns)
            {
                // A null becomes the marker DBTYPNULL, which is turned into SQL NULL only after
                // formatting.
                if (dr[col.Name] == DBNull.Value)
                {
                    lst.Add("DBTYPNULL");
                }
                else if (IsDatetime(col.DataType))
                {
                    // A timestamp-typed column whose text contains the literal HH:mm:ss is
                    // scripted as NULL instead of being parsed.
                    if (col.DataType.ToLower() == "timestamp" && dr[col.Name].ToString().IndexOf("HH:mm:ss") > -1)
                    {
                        lst.Add("DBTYPNULL");
                    }
                    else
                    {
                        // Dates go out as TO_DATE with the .NET pattern yyyy-MM-dd HH:mm:ss
                        // matched by the Oracle mask YYYY-MM-DD HH24:MI:SS. Text that cannot be
                        // read as a date is quoted as it stands.
                        try
                        {
                            DateTime dt = Convert.ToDateTime(dr[col.Name]);
                            lst.Add("TO_DATE('" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "', 'YYYY-MM-DD HH24:MI:SS')");
                        }
                        catch (Exception)
                        {
                            lst.Add("'" + dr[col.Name].ToString() + "'");
                        }
                    }
                }
                else if (IsTimestamp(col.DataType))
                {
                    // Timestamps keep seven fractional digits (fffffff), matched by FF7 in the
                    // Oracle mask.
                    try
                    {
                        DateTime dt = Convert.ToDateTime(dr[col.Name]);
                        lst.Add("TO_TIMESTAMP('" + dt.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "', 'YYYY-MM-DD HH24:MI:SS.FF7')");
                    }
                    catch (Exception)
                    {
                        lst.Add("'" + dr[col.Name].ToString() + "'");
                    }
                }
                else if (IsNumeric(col.DataType))
                {
                    // Invariant culture keeps a point as the decimal separator whatever the
                    // machine's locale, so 3.5 is written 3.5 and never 3,5.
                    lst.Add(Convert.ToString(dr[col.Name], CultureInfo.InvariantCulture));
                }
                else if (IsBinary(col.DataType))
                {
                    try
                    {
                        byte[] bytes = dr[col.Name] as byte[];
                        if (bytes != null)
                        {
                            StringBuilder sbBytes = new StringBuilder();
                            foreach (byte b in bytes)
                            {

                                // Each byte becomes two uppercase hex digits. For example, bytes
                                // 0x0A and 0xFF give "A" padded to "0A", then "FF", so the literal
                                // is HEXTORAW('0AFF').
                                string h = b.ToString("X");
                                if (h.Length == 1)
                                {
                                    h = "0" + h;
                                }
                                sbBytes.Append(h);
                            }
                            lst.Add("HEXTORAW('" + sbBytes.ToString() + "')");
                        }
                        else
                        {
                            // A binary value that is not a byte array is scripted as NULL.
                            lst.Add("DBTYPNULL");
                        }
                    }
                    catch
                    {
                        lst.Add("'" + dr[col.Name].ToString() + "'");
                    }
                }
                else
                {
                    // Text fills a quoted placeholder, so each apostrophe is doubled: it's becomes
                    // it''s.
                    lst.Add(dr[col.Name].ToString().Replace("'", "''"));
                }
            }

            string strRes = string.Format(strScripted, lst.ToArray());
            // The quoted marker is replaced first, so a null text column yields NULL and not
            // 'NULL'. The second pass catches markers left in unquoted placeholders.
            strRes = strRes.Replace("'DBTYPNULL'", "NULL");
            strRes = strRes.Replace("DBTYPNULL", "NULL");
            return strRes + ";";
        }

        /// <summary>
        /// Numeric, date, timestamp and binary placeholders stay unquoted because ScriptRow
        /// supplies a complete literal for them; other placeholders are wrapped in quotes. For
        /// example, a numeric ID and a text NAME give INSERT INTO EMP (ID,NAME) VALUES ({0},'{1}').
        /// The table name is used without its schema.
        /// </summary>
        protected override string GetInsertTemplate(DataCompareTable tb)
        {
            StringBuilder sbFields = new StringBuilder();
            StringBuilder sbValues = new StringBuilder();

            sbFields.AppendFormat("INSERT INTO {0} (", tb.Name);
            int i = 0;
            foreach (DataCompareColumn col in tb.Columns)
            {
                sbFields.AppendFormat("{0},", col.Name);

                if (IsNumeric(col.DataType) || IsDatetime(col.DataType) || IsTimestamp(col.DataType) || IsBinary(col.DataType))
                {
                    sbValues.Append("{" + i + "},");
                }
                else
                {
                    sbValues.Append("'{" + i + "}',");
                }
                i++;
            }

            // The final comma always lies within the last two characters (after a name, a brace or
            // a closing quote), so replacing commas only in that range drops just the trailing
            // one.
            sbFields.Replace(",", "", sbFields.Length - 2, 2);
            sbValues.Replace(",", "", sbValues.Length - 2, 2);

            sbFields.Append(") VALUES (");
            sbFields.Append(sbValues.ToString());
            sbFields.Append(")");
            return sbFields.ToString();
        }

        /// <summary>
        /// Key columns go into WHERE and all others into SET, but every column advances i so
        /// placeholder numbers stay aligned with ScriptRow's full value list. For example, key ID
        /// at 0 and NAME at 1 give UPDATE EMP SET NAME = '{1}' WHERE ID = {0}, which with 7 and
        /// it's becomes UPDATE EMP SET NAME = 'it''s' WHERE ID = 7;.
        /// </summary>
        protected override string GetUpdateTemplate(DataCompareTable tb)
        {
            StringBuilder sbValues = new StringBuilder();
            StringBuilder sbCondition = new StringBuilder();

            sbValues.AppendFormat("UPDATE {0} SET ", tb.Name);
            int i = 0;
            foreach (DataCompareColumn col in tb.Columns)
            {
                if (col.IsPrimaryKeyColumn)
                {
                    sbCondition.Append(col.Name + " = ");
                    if (IsNumeric(col.DataType) || IsDatetime(col.DataType) || IsTimestamp(col.DataType) || IsBinary(col.DataType))
                    {
                        sbCondition.Append("{" + i + "} AND ");
                    }
                    else
                    {
                        sbCondition.Append("'{" + i + "}' AND ");
                    }
                }
                else
                {
                    sbValues.Append(col.Name + " = ");
                    if (IsNumeric(col.DataType) || IsDatetime(col.DataType) || IsTimestamp(col.DataType) || IsBinary(col.DataType))
                    {
                        sbValues.Append("{" + i + "},");
                    }
                    else
                    {
                        sbValues.Append("'{" + i + "}',");
                    }
                }

                i++;
            }

            sbValues.Replace(",", "", sbValues.Length - 2, 2);
            // The condition ends in " AND ", so the last five characters contain the final AND. It
            // is dropped, leaving a trailing space.
            sbCondition.Replace("AND ", "", sbCondition.Length - 5, 5);

            sbValues.Append(" WHERE ");
            sbValues.Append(sbCondition.ToString());
            return sbValues.ToString();
        }

        /// <summary>
        /// Only key columns get placeholders, yet i counts every column, so string.Format simply
        /// ignores the non-key values ScriptRow passes. With ID as the key at position 0, the
        /// result is DELETE FROM EMP WHERE ID = {0}.
        /// </summary>
        protected override string GetDeleteTemplate(DataCompareTable tb)
        {
            StringBuilder sbCondition = new StringBuilder();
            StringBuilder sbValues = new StringBuilder();

            sbValues.AppendFormat("DELETE FROM {0} WHERE ", tb.Name);

            int i = 0;
            foreach (DataCompareColumn col in tb.Columns)
            {
                if (col.IsPrimaryKeyColumn)
                {
                    sbCondition.Append(col.Name + " = ");
                    if (IsNumeric(col.DataType) || IsDatetime(col.DataType) || IsTimestamp(col.DataType) || IsBinary(col.DataType))
                    {
                        sbCondition.Append("{" + i + "} AND ");
                    }
                    else
                    {
                        sbCondition.Append("'{" + i + "}' AND ");
                    }
                }

                i++;
            }
            sbCondition.Replace("AND ", "", sbCondition.Length - 5, 5);
            sbValues.Append(sbCondition.ToString());
            return sbValues.ToString();
        }

        /// <summary>
        /// Returns empty text, as do the other constraint, trigger and begin-transaction hooks
        /// below, so ScriptData's matching events carry empty strings.
        /// </summary>
        protected override string EnableTableConstraints(List<DataCompareTable> tbs)
        {
            string strSQL = string.Empty;

            return strSQL;
        }

        protected override string DisableTableConstraints(List<DataCompareTable> tbs)
        {
            string strSQL = string.Empty;

            return strSQL;
        }

        protected override string EnableTableTriggers(List<DataCompareTable> tbs)
        {
            string strSQL = string.Empty;

            return strSQL;
        }

        protected override string DisableTableTriggers(List<DataCompareTable> tbs)
        {
            string strSQL = string.Empty;

            return strSQL;
        }

        protected override string BeginTransaction()
        {
            string strSQL = string.Empty;

            return strSQL;
        }

        /// <summary>
        /// Joins table names as quoted, comma-separated text: tables A and B give 'A','B'. Because
        /// the counter starts at 1, no comma follows the last name.
        /// </summary>
        private string GetSQLReadyTableList(List<DataCompareTable> tbs)
        {
            StringBuilder sbTables = new StringBuilder();
            int i = 1;

            foreach (DataCompareTable tb in tbs)
            {
                sbTables.Append("'");
                sbTables.Append(tb.Name);
                sbTables.Append("'");
                if (i < tbs.Count)
                    sbTables.Append(",");
                i++;
            }

            return sbTables.ToString();
        }

        /// <summary>
        /// Only the type name blob, in any letter case, counts as binary here.
        /// </summary>
        protected override bool IsBinary(string dataType)
        {
            bool blnResult = false;
            switch (dataType.ToLower())
            {
                case "blob":
                    blnResult = true;
                    break;
            }
            return blnResult;
        }

        /// <summary>
        /// Any type name containing timestamp matches, for example TIMESTAMP(6) WITH TIME ZONE.
        /// </summary>
        protected override bool IsTimestamp(string dataType)
        {
            bool blnResult = false;
            if (dataType.ToLower().Contains("timestamp"))
            {
                blnResult = true;
            }
            return blnResult;
        }
    }
}
