/*
 * Immutable pair of schema and table name, set once in the constructor and exposed read-only;
 * nulls are stored unchecked.
 */
namespace Common
{
    public class SelectedTable
    {
        private readonly string _schemaName;
        private readonly string _tableName;

        public SelectedTable(string schemaName, string tableName)
        {
            _schemaName = schemaName;
            _tableName = tableName;
        }

        public string SchemaName
        {
            get { return _schemaName; }
        }

        public string TableName
        {
            get { return _tableName; }
        }
    }
}
