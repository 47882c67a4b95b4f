/*
 * Reads the key columns of indexes on user tables from SQL Server, one row per index and column,
 * for the MideNor.IndexColumns base, whose Fill keys the rows by schema, table, index and column
 * name. The query chooses the sys catalog views or the older system tables at run time from the
 * @@version text, and both branches return the same column names. GetDataAdapter pairs the query
 * with the connection string, and Execute loads the result into the DataSet under the name that
 * the base's _tableName gives.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using MideNor;
using Common;

namespace MSSQLSchema
{
	/// <summary>
	/// One row per index key column, ordered so that columns of an index appear in key order.
	/// </summary>
	public class IndexColumns : MideNor.IndexColumns
	{
		/// <summary>
		/// On 8.00 servers, indid 1 to 254 skips heaps (0) and text/image entries (255), and status
		/// bit 64 drops statistics entries. The newer branch gets the same effect with type &gt; 0.
		/// </summary>
		protected string _sql = @"if PATINDEX('%8.00%', @@version) = 0 
     SELECT s.[name] AS TABLE_SCHEMA, t.[name] AS TABLE_NAME, i.[name] AS INDEX_NAME, i.[type_desc] AS INDEX_TYPE,
     c.[name] AS COLUMN_NAME, 2 as COMPARED
    FROM sys.[tables] t INNER JOIN sys.[schemas] s ON t.[schema_id] = s.[schema_id] and  t.[type] = 'U' AND t.[is_ms_shipped] = 0
    INNER JOIN sys.[indexes] i ON t.[object_id] = i.[object_id]
    INNER JOIN sys.[index_columns] ic ON t.[object_id] = ic.[object_id] AND i.[index_id] = ic.[index_id]
    INNER JOIN sys.[columns] c ON t.[object_id] = c.[object_id] AND ic.[column_id] = c.[column_id]
    where i.[type] > 0 AND ic.[is_included_column] = 0
    ORDER BY [TABLE_SCHEMA], [TABLE_NAME], [INDEX_NAME], ic.[index_column_id]
ELSE
	SELECT t.TABLE_SCHEMA, t.TABLE_NAME, I.[name] AS INDEX_NAME, 
	    INDEX_TYPE = CASE INDEXPROPERTY(I.ID, I.NAME, 'IsClustered')
			    WHEN 1 THEN 'CLUSTERED'
			    ELSE 'NONCLUSTERED'
			    END,
			    m.[COLUMN_NAME], 2 AS COMPARED
    FROM  sysindexes i INNER JOIN sysobjects o on i.id = o.id 
    INNER JOIN information_schema.tables t on o.[name] = t.[TABLE_NAME]
    INNER JOIN sysindexkeys k ON i.[indid] = k.[indid] AND o.[id] = k.[id]
    INNER JOIN [INFORMATION_SCHEMA].COLUMNS m ON t.[TABLE_SCHEMA] = m.[TABLE_SCHEMA] AND t.[TABLE_NAME] = m.[TABLE_NAME] 
	    AND k.[colid] = m.[ORDINAL_POSITION]
    LEFT OUTER JOIN [INFORMATION_SCHEMA].TABLE_CONSTRAINTS c ON 
	    [t].[TABLE_SCHEMA] = [c].[TABLE_SCHEMA] AND [t].[TABLE_NAME] = [c].[TABLE_NAME] AND i.[name] = c.[CONSTRAINT_NAME]
    WHERE o.[type] = 'U' AND i.[indid] BETWEEN 1 AND 254 AND (i.[status] & 64) = 0
    AND OBJECTPROPERTY(i.[id], 'IsMsShipped') = 0
    ORDER BY [T].[TABLE_SCHEMA], [T].[TABLE_NAME], [i].[indid], k.[keyno]";

		/// <summary>
		/// The base leaves _ds null with this constructor, so DataSet must be assigned before Fill.
		/// </summary>
		public IndexColumns(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public IndexColumns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

         /// <summary>
         /// Newer servers sort a table's indexes by name and 8.00 servers sort them by indid; in
         /// both branches the columns of one index follow key order.
         /// </summary>
         protected override IDbDataAdapter GetDataAdapter()
        {
			return new SqlDataAdapter(this._sql, this._connectionInfo.connectionString);
        }

        protected override void Execute(IDbDataAdapter da)
        {
			// throw; rethrows the original exception with its stack trace, so a failed fill
			// reaches Fill before any key is set.
			try
			{
				((SqlDataAdapter)da).Fill(_ds, this._tableName.ToString());
			}
			catch(Exception ex)
			{
				throw;
			}
        }
    }
}
