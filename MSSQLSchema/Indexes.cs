/*
 * Reads one row per index on user tables from SQL Server, with its type and its primary key and
 * unique constraint flags, for the MideNor.Indexes base, whose Fill keys the rows by schema, table
 * and index name. The query picks its branch at run time from the @@version text.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using MideNor;
using Common;

namespace MSSQLSchema
{
	/// <summary>
	/// One row per index with its clustered type and primary key and unique flags; both branches
	/// yield the same columns.
	/// </summary>
	public class Indexes : MideNor.Indexes
	{
		/// <summary>
		/// On newer servers INDEX_TYPE is type_desc and may hold values other than CLUSTERED and
		/// NONCLUSTERED. The 8.00 branch derives the flags by matching the index name to a
		/// constraint name, so an index PK_Orders that backs a primary key gets IS_PRIMARY_KEY 1,
		/// and an index with no matching constraint gets 0 for both flags.
		/// </summary>
		protected string _sql = @"if PATINDEX('%8.00%', @@version) = 0 
    SELECT S.[name] AS TABLE_SCHEMA, T.[name] AS TABLE_NAME, I.[name] AS INDEX_NAME, I.[type_desc] AS INDEX_TYPE, I.[is_primary_key] AS IS_PRIMARY_KEY, I.[is_unique_constraint] AS IS_UNIQUE_CONSTRAINT, 2 AS COMPARED
    FROM [sys].[tables] T INNER JOIN [sys].[schemas] S ON T.[schema_id] = S.[schema_id] AND  T.[type] = 'U' AND T.[is_ms_shipped] = 0
    INNER JOIN [sys].[indexes] I ON T.[object_id] = I.[object_id]
    WHERE I.[type] > 0
    ORDER BY [TABLE_SCHEMA], [TABLE_NAME],I.[INDEX_ID]
ELSE
 	SELECT t.TABLE_SCHEMA, t.TABLE_NAME, I.[name] AS INDEX_NAME, 
	    INDEX_TYPE = CASE INDEXPROPERTY(I.ID, I.NAME, 'IsClustered')
			    WHEN 1 THEN 'CLUSTERED'
			    ELSE 'NONCLUSTERED'
			    END,
    IS_PRIMARY_KEY = CASE
	    WHEN c.CONSTRAINT_TYPE = 'PRIMARY KEY' THEN 1
	    ELSE 0
	    END, 
    IS_UNIQUE_CONSTRAINT = CASE
	    WHEN c.CONSTRAINT_TYPE = 'UNIQUE' THEN 1
	    ELSE 0
	    END, 2 AS COMPARED 
    FROM sysindexes I inner join sysobjects o on I.Id = o.Id 
    INNER JOIN Information_schema.tables t on o.[name] = t.[TABLE_NAME] AND USER_NAME(o.[uid]) = t.[TABLE_SCHEMA]
    LEFT OUTER JOIN [INFORMATION_SCHEMA].TABLE_CONSTRAINTS c ON 
	    [t].[TABLE_SCHEMA] = [c].[TABLE_SCHEMA] AND [t].[TABLE_NAME] = [c].[TABLE_NAME] AND i.[name] = c.[CONSTRAINT_NAME]
    WHERE o.[type] = 'U' AND I.[Indid] BETWEEN 1 AND 254 AND (I.[status] & 64) = 0
    AND OBJECTPROPERTY(I.[ID], 'IsMsShipped') = 0
    ORDER BY [t].[TABLE_SCHEMA], [t].[TABLE_NAME], I.[Indid]";

		/// <summary>
		/// With this constructor DataSet must be assigned before Fill(), since the base leaves _ds
		/// null.
		/// </summary>
		public Indexes(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Indexes(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }
		
		protected override IDbDataAdapter GetDataAdapter()
		{
			return new SqlDataAdapter(this._sql, this._connectionInfo.connectionString);;
		}

		protected override void Execute(IDbDataAdapter da)
		{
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
