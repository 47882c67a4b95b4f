/*
 * Compares mapped pairs of source and target DataTables row by row on their primary keys and
 * collects the differences into one result DataSet. CompareResults walks each mapping and makes
 * sure both tables have a key. CompareTables then copies the tables and tags every row Equal,
 * Modified or Deleted in a LORMEZO_COMPARED column. When the keys line up, it passes the copies to
 * MergeModified. MergeModified appends a clone of the target table to the shared result set, fills
 * it with the differing rows and stamps LORMEZO_COMP_RES, LORMEZO_SORT_RES and LORMEZO_CHECKED on
 * them, so later steps can filter by kind. Counts and key problems come back on each table's
 * ComparedResult.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;

namespace ZenlaZa
{
    public class SQLCompareEngine
    {
        /// <summary>
        /// Decides whether two values, given as text, are equal. It is obtained once per engine and
        /// used for every cell.
        /// </summary>
        protected Comparator _comparator;
        /// <summary>
        /// Keys are target tables; each value is the source table that target is compared against.
        /// </summary>
        private Dictionary<DataCompareTable, DataCompareTable> _dictMappings;

        public SQLCompareEngine(Dictionary<DataCompareTable, DataCompareTable> dictMappings)
        {
            _dictMappings = dictMappings;
            _comparator = Comparator.GetDataComparator();
        }

        #region Shared Methods

        /// <summary>
        /// Tables are found in each DataSet under "[schema].[name]". Both tables of a pair receive
        /// the same result object. A pair that fails the key checks adds nothing to the returned
        /// DataSet, while each pair that passes adds one table.
        /// </summary>
        public DataSet CompareResults(DataSet dsSource, DataSet dsTarget)
        {
            DataSet dsRes = new DataSet();

            foreach (DataCompareTable dctTarget in _dictMappings.Keys)
            {
                DataCompareTable dctSource = _dictMappings[dctTarget];

                DataTable dtSource = dsSource.Tables["[" + dctSource.Schema + "].[" + dctSource.Name + "]"];
                DataTable dtTarget = dsTarget.Tables["[" + dctTarget.Schema + "].[" + dctTarget.Name + "]"];

                SetPrimaryKey(dtSource, dctSource);
                SetPrimaryKey(dtTarget, dctTarget);

                DataCompareStatisticResult dtsr = CompareTables(dtSource, dtTarget, ref dsRes);
                dctSource.ComparedResult = dctTarget.ComparedResult = dtsr;
            }

            return dsRes;
        }

        /// <summary>
        /// Leaves an existing key alone. Otherwise it builds a key from the columns flagged
        /// IsPrimaryKeyColumn, matched by exact name and taken in the DataTable's column order. A
        /// table with no flagged column stays without a key, which CompareTables reports as
        /// PK_Missing.
        /// </summary>
        protected void SetPrimaryKey(DataTable dtTable, DataCompareTable dct)
        {
            if (dtTable.PrimaryKey != null && dtTable.PrimaryKey.Length > 0)
                return;
            List<DataColumn> dcl = new List<DataColumn>();
            foreach (DataColumn dc in dtTable.Columns)
            {
                foreach (DataCompareColumn dcc in dct.Columns)
                {
                    if (dcc.IsPrimaryKeyColumn && dc.ColumnName == dcc.Name)
                    {
                        dcl.Add(dc);
                    }
                }
            }

            if (dcl.Count > 0)
                dtTable.Constraints.Add("PK_" + dtTable.TableName, dcl.ToArray(), true);
        }

        protected DataCompareStatisticResult CompareTables(DataTable dt1, DataTable dt2, ref DataSet dsRes)
        {

            // Working on copies keeps the callers' tables free of the tag column, and the copies
            // carry the keys set earlier. A DataSet cannot hold two tables with the same name, so
            // the source copy is renamed when the names match.
            DataTable dtSource = dt1.Copy();
            DataTable dtTarget = dt2.Copy();
            if (dtSource.TableName == dtTarget.TableName)
                dtSource.TableName = dtSource.TableName + "_TMP";

            DataSet ds = new DataSet();
            DataCompareStatistic dcs;
            DataCompareStatisticResult dcsr;

            dcs = new DataCompareStatistic();
            dcsr = new DataCompareStatisticResult();

            DataColumn dc1 = new DataColumn("LORMEZO_COMPARED", typeof(int));
            // Rows already in a table take this default when the column is added, so every row
            // starts as Deleted until a match changes it.
            dc1.DefaultValue = ComparedEnum.Deleted;

            DataColumn dc2 = new DataColumn("LORMEZO_COMPARED", typeof(int));
            dc2.DefaultValue = ComparedEnum.Deleted;

            // Add ComparisonResult column to both tables
            dtSource.Columns.Add(dc1);
            dtTarget.Columns.Add(dc2);

            DataColumn[] col1 = dtSource.PrimaryKey;
            DataColumn[] col2 = dtTarget.PrimaryKey;

            // The key checks run in order: a side with no key gives PK_Missing; different key
            // lengths, or a source key column with no target column of the same name (ignoring
            // case) and type, give PK_Different. Each ends the comparison early with no
            // statistics.
            if (col1.Length == 0 || col2.Length == 0)
            {
                dcsr.DataCompareResult = DataCompareResult.PK_Missing;
                return dcsr;
            }

            if (col1.Length != col2.Length)
            {
                dcsr.DataCompareResult = DataCompareResult.PK_Different;
                return dcsr;
            }

            // For example, source keys (ID int, Code string) and target keys (code string, id int)
            // pass.
            bool isPKSame = true;
            for (int k = 0; k < col1.Length; k++)
            {
                bool isThisPKFldExist = false;
                for (int m = 0; m < col2.Length; m++)
                {
                    if (col2[m].ColumnName.ToLower() == col1[k].ColumnName.ToLower() && col2[m].DataType == col1[k].DataType)
                    {
                        isThisPKFldExist = true;
                    }
                }

                if (!isThisPKFldExist)
                {
                    isPKSame = false;
                }
            }

            if (!isPKSame)
            {
                dcsr.DataCompareResult = DataCompareResult.PK_Different;
                return dcsr;
            }

            // The relation pairs key columns by position, so the target's are put in the source's
            // order.
            col2 = Array.ConvertAll(col1, c => Array.Find(col2, t => t.ColumnName.ToLower() == c.ColumnName.ToLower()));

            ds.Tables.Add(dtSource);
            ds.Tables.Add(dtTarget);

            // With createConstraints false, no unique or foreign-key constraints are added, so
            // target rows without a source row are allowed.
            DataRelation dr = new DataRelation("FK1", col1, col2, false);
            ds.Relations.Add(dr);

            foreach (DataRow dr1 in dtSource.Rows)
            {
                // Child rows are the target rows that share this source row's key values.
                DataRow[] drChildRows = dr1.GetChildRows(dr);
                if (drChildRows != null)
                {
                    if (drChildRows.Length > 1)
                    {
                        // More than one target row for a key stops the whole table with
                        // PK_NotUnique, and the tags set so far are discarded along with the
                        // copies.
                        dcsr.DataCompareResult = DataCompareResult.PK_NotUnique;
                        return dcsr;
                    }
                    else if (drChildRows.Length > 0)
                    {
                        DataRow dr2 = drChildRows[0];
                        bool blnIdentical = true;
                        foreach (DataColumn dcl in dtSource.Columns)
                        {
                            // A null on one side only marks the row as modified; values are
                            // compared when both sides hold one.
                            if ((dr1[dcl.ColumnName] == DBNull.Value) != (dr2[dcl.ColumnName] == DBNull.Value))
                            {
                                blnIdentical = false;
                                break;
                            }
                            if (dr1[dcl.ColumnName] != DBNull.Value && dr2[dcl.ColumnName] != DBNull.Value)
                            {
                                string strDataType = dcl.DataType.ToString().ToLower();

                                if (CommonSettings.Default.DataIgnoreBinary && (dcl.DataType == typeof(byte[]) || strDataType == "binary" || strDataType == "varbinary" || strDataType == "image" || strDataType == "blob"
                                                    || strDataType == "tinyblob" || strDataType == "mediumblob" || strDataType == "longblob"))
                                {
                                }
                                else if (CommonSettings.Default.DataIgnoreGUID && (strDataType == "uniqueidentifier" || strDataType == "guid" || dcl.DataType == typeof(Guid)))
                                {
                                }
                                else
                                {
                                    // Values are compared as strings by the configured comparator;
                                    // byte arrays by their hex text.
                                    object v1 = dr1[dcl.ColumnName], v2 = dr2[dcl.ColumnName];
                                    if (!_comparator.Compare(v1 is byte[] ? BitConverter.ToString((byte[])v1) : v1.ToString(),
                                                             v2 is byte[] ? BitConverter.ToString((byte[])v2) : v2.ToString()))
                                    {
                                        blnIdentical = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (blnIdentical)
                        {
                            // Both sides get the same tag, so a matched target row no longer
                            // counts as Deleted.
                            dr1["LORMEZO_COMPARED"] = dr2["LORMEZO_COMPARED"] = ComparedEnum.Equal;
                        }
                        else
                        {
                            dr1["LORMEZO_COMPARED"] = dr2["LORMEZO_COMPARED"] = ComparedEnum.Modified;
                        }
                    }
                    else
                    {
                        // With no target row, the source row keeps Deleted, meaning it exists only
                        // in the source.
                        dr1["LORMEZO_COMPARED"] = ComparedEnum.Deleted;
                    }
                }
                else
                {
                    dr1["LORMEZO_COMPARED"] = ComparedEnum.Deleted;
                }
            }

            // The relation must go before the tables, because a table still in a relation cannot
            // be removed from its DataSet.
            ds.Relations.Remove(dr);

            ds.Tables.Remove(dtSource);
            ds.Tables.Remove(dtTarget);

            ds.Dispose();
            // Merge source and destination tables and get changes both(Added, Removed, modified tables))
            dcs = MergeModified(dtSource, dtTarget, dsRes);
            dcsr.DataCompareResult = DataCompareResult.OK;
            dcsr.DataCompareStatistic = dcs;
            return dcsr;
        }

        /// <summary>
        /// Rows are added through their ItemArray, which holds the target's columns plus
        /// LORMEZO_COMPARED; the three new columns take their current DefaultValue. Changing the
        /// defaults between batches stamps each batch: target-only rows get comp 1, sort 1; target
        /// copies of modified rows comp 1, sort 2; source copies comp 2, sort 2; source-only rows
        /// comp 2, sort 3. Every added row starts checked, and identical rows are only counted.
        /// </summary>
        protected DataCompareStatistic MergeModified(DataTable dtSource, DataTable dtDest, DataSet ds)
        {
            DataCompareStatistic dcs;

            dcs = new DataCompareStatistic();

            ds.Tables.Add(dtDest.Clone());

            DataColumn dcNew = new DataColumn("LORMEZO_COMP_RES", typeof(uint));
            DataColumn dcSort = new DataColumn("LORMEZO_SORT_RES", typeof(uint));
            DataColumn dcChecked = new DataColumn("LORMEZO_CHECKED", typeof(bool));
            dcNew.DefaultValue = 1;
            dcSort.DefaultValue = 1;
            dcChecked.DefaultValue = true;

            ds.Tables[dtDest.TableName].Columns.Add(dcNew);
            ds.Tables[dtDest.TableName].Columns.Add(dcSort);
            ds.Tables[dtDest.TableName].Columns.Add(dcChecked);

            // Load mode suspends constraint checks on the result table. This lets the target and
            // source copies of a modified row, which share a key, both be added despite the
            // primary key copied by Clone.
            ds.Tables[dtDest.TableName].BeginLoadData();

            // Newly added rows
            DataView dvNewAdded = new DataView(dtDest, "LORMEZO_COMPARED = " + ((uint)ComparedEnum.Deleted).ToString("D"), "", DataViewRowState.CurrentRows);
            if (dvNewAdded != null)
                dcs.CountAdded = dvNewAdded.Count;
            for (int i = 0; i < dvNewAdded.Count; i++)
            {
                ds.Tables[dtDest.TableName].Rows.Add(dvNewAdded[i].Row.ItemArray);
            }

            // Modified rows
            dvNewAdded = new DataView(dtDest, "LORMEZO_COMPARED = " + ((uint)ComparedEnum.Modified).ToString("D"), "", DataViewRowState.CurrentRows);
            DataView dvAdded = new DataView(dtSource, "LORMEZO_COMPARED = " + ((uint)ComparedEnum.Modified).ToString("D"), "", DataViewRowState.CurrentRows);
            dcSort.DefaultValue = 2;
            if (dvNewAdded != null)
                dcs.CountModified = dvNewAdded.Count;
            for (int i = 0; i < dvNewAdded.Count; i++)
            {
                ds.Tables[dtDest.TableName].Rows.Add(dvNewAdded[i].Row.ItemArray);
            }

            // Source rows are placed by column position into the target layout, so both tables
            // need their columns in the same order.
            dcNew.DefaultValue = 2;
            for (int i = 0; i < dvAdded.Count; i++)
            {
                ds.Tables[dtDest.TableName].Rows.Add(dvAdded[i].Row.ItemArray);
            }

            // Removed rows
            dcSort.DefaultValue = 3;
            dvAdded = new DataView(dtSource, "LORMEZO_COMPARED = " + ((uint)ComparedEnum.Deleted).ToString("D"), "", DataViewRowState.CurrentRows);
            if (dvAdded != null)
                dcs.CountDeleted = dvAdded.Count;
            for (int i = 0; i < dvAdded.Count; i++)
            {
                ds.Tables[dtDest.TableName].Rows.Add(dvAdded[i].Row.ItemArray);
            }

            // Identical rows are counted but never added to the result table.
            dvAdded = new DataView(dtSource, "LORMEZO_COMPARED = " + ((uint)ComparedEnum.Equal).ToString("D"), "", DataViewRowState.CurrentRows);
            if (dvAdded != null)
                dcs.CountIdentical = dvAdded.Count;

            return dcs;
        }

        #endregion
    }
}
