/*
 * Builds one MySQL SELECT per table and wraps each with its table name in a DataCompareQuery, in
 * the same order as the input list. The text matches MySQLEngine.GenerateQuery: backtick-quoted
 * columns and table, no schema, and the table's condition appended when it is not empty.
 */
using System;
using System.Collections.Generic;
using Common;

namespace ZenlaZa
{
    public class MySQLQueryGenerator : ISQLQueryGenerator
    {
        #region [ Constructor ]

        /// <summary>
        /// Constructor
        /// </summary>
        public MySQLQueryGenerator() { }
        #endregion [ Constructor ]

        #region [ Public Methods ]

        public List<DataCompareQuery> GenerateQueries(List<DataCompareTable> listTables)
        {
            List<DataCompareQuery> queries = new List<DataCompareQuery>();
            foreach (var t in listTables)
            {
                string qry = "SELECT";
                foreach (var col in t.Columns)
                {
                    qry = qry + " `" + col.Name + "`,";
                }
                // TrimEnd removes only the final comma after the last column.
                qry = qry.TrimEnd(",".ToCharArray());
                qry = qry + " FROM `" + t.Name + "`";
                if (t.Condition != string.Empty)
                {
                    qry = qry + " WHERE " + t.Condition;
                }

                DataCompareQuery dc = new DataCompareQuery(t.Name, qry);
                queries.Add(dc);
            }

            return queries;
        }

        #endregion [ Public Methods ]
    }
}
