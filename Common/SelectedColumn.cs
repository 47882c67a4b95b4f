/*
 * Immutable record naming one column by schema, table and column name, plus a flag marking it as a
 * data comparison key. All values are fixed at construction and exposed through read-only
 * properties.
 */
namespace Common
{
    public class SelectedColumn
    {
        private readonly string _schemaName;
        private readonly string _tableName;
        private readonly string _columnName;
        private readonly bool _isDataComparisonKey;

        /// <summary>
        /// No argument is checked, so null names are stored as given.
        /// </summary>
        public SelectedColumn(string schemaName, string tableName, string columnName, bool isDataComparisonKey)
        {
            _schemaName = schemaName;
            _tableName = tableName;
            _columnName = columnName;
            _isDataComparisonKey = isDataComparisonKey;
        }

        public string SchemaName
        {
            get { return _schemaName; }
        }

        public string TableName
        {
            get { return _tableName; }
        }

        public string ColumnName
        {
            get { return _columnName; }
        }

        public bool IsDataComparisonKey
        {
            get { return _isDataComparisonKey; }
        }
    }
}
