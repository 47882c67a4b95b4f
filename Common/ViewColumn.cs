/*
 * A named view column that also records the catalog, schema and name of a table.
 */
using System.Xml.Serialization;

namespace Common
{
    public class ViewColumn : SQLObject, IViewColumn
    {
        string _tableCatalog;
        string _tableSchema;
        string _tableName;

        /// <summary>
        /// The name goes to the SQLObject base; the three table fields stay null until set.
        /// </summary>
        public ViewColumn(string name) : base(name)
        {
        }

        public string TableCatalog
        {
            get { return _tableCatalog; }
            set { _tableCatalog = value; }
        }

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
        
    }
}
