/*
 * Builds one Oracle SELECT per table, listing its columns and reading from schema.name, with the
 * table's condition added as a WHERE clause unless it is exactly an empty string. Each query is
 * wrapped in a DataCompareQuery and returned in input order.
 */
using System;
using System.Collections.Generic;
using Common;
using System.Data.OracleClient;

namespace ZenlaZa
{
    public class OracleQueryGenerator : ISQLQueryGenerator
    {
        #region [ Constructor ]

        /// <summary>
        /// Constructor
        /// </summary>
        public OracleQueryGenerator() { }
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
                    // Columns A and B on table S.T give "SELECT A, B FROM S.T".
                    qry = qry + " " + col.Name + ",";
                }
                // Removes only the trailing comma; a table with no columns yields "SELECT FROM
                // schema.name".
                qry = qry.TrimEnd(",".ToCharArray());
                qry = qry + " FROM " + t.Schema + "." + t.Name;
                if (t.Condition != string.Empty)
                {
                    qry = qry + " WHERE " + t.Condition;
                }

                // The schema is passed along with the name, unlike the MySQL generator.
                DataCompareQuery dc = new DataCompareQuery(t.Schema, t.Name, qry);
                queries.Add(dc);
            }

            return queries;
        }

        #endregion [ Public Methods ]
    }
}
