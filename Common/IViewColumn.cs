/*
 * Identifies the catalog, schema and table behind a view column.
 */
namespace Common
{
	public interface IViewColumn
	{
		string TableCatalog
		{
			get;
			set;
		}

		string TableSchema
		{
			get;
			set;
		}

		string TableName
		{
			get;
			set;
		}
	}
}
