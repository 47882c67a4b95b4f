/*
 * Holds a query text together with the schema and table name it belongs to, as a plain data holder
 * whose three values can all be reset after construction.
 */
using System.Xml.Serialization;

namespace Common
{
    public class DataCompareQuery
    {
        private string _query;
        private string _tableName;
        private string _tableSchema;

        public string TableSchema
        {
            get { return _tableSchema; }
            set { _tableSchema = value; }
        }

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public string Query
        {
            get { return _query; }
            set { _query = value; }
        }

        public DataCompareQuery(string tableSchema, string tableName, string query)
        {
            _tableSchema=tableSchema;
            _tableName = tableName;
            _query = query;
        }

        /// <summary>
        /// Omits the schema, which is then stored as an empty string rather than null.
        /// </summary>
        public DataCompareQuery(string tableName, string query) : this(string.Empty,tableName,query)
        {
        }
    }
}
