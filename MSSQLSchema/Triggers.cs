/*
 * Loads each trigger's schema, table, name and source text from SQL Server into the DataSet:
 * GetDataAdapter pairs the query with the connection string, and Execute fills the table named by
 * _tableName.
 */
using System.Data;
using System.Data.SqlClient;

namespace MSSQLSchema
{
    public class Triggers : MideNor.Triggers
    {
	    protected string _sql = @"SELECT s.[name] AS SCHEMA_NAME, o.[name] AS TABLE_NAME,  t.name AS TRIGGER_NAME, null as description, m.[definition] as trigger_body, 2 as COMPARED  
FROM [sys].[triggers] t INNER JOIN sys.[sql_modules] m ON [t].[object_id] = [m].[object_id]
	LEFT OUTER JOIN [sys].[objects] o ON t.[parent_id] = o.[object_id]	
	LEFT OUTER JOIN sys.[schemas] s ON [o].[schema_id] = [s].[schema_id]
ORDER BY [SCHEMA_NAME], [TABLE_NAME], [TRIGGER_NAME]";
            public Triggers(Common.DBConnectionInfo connectionInfo)
		    : base(connectionInfo)
	    {

	    }
	    public Triggers(DataSet ds, Common.DBConnectionInfo connectionInfo)
		    : base(ds, connectionInfo)
	    {

	    }

	    protected override IDbDataAdapter GetDataAdapter()
	    {

            return new SqlDataAdapter(_sql, _connectionInfo.connectionString);
	    }

	    protected override void Execute( IDbDataAdapter da )
	    {
		    ((SqlDataAdapter)da).Fill(_ds, _tableName.ToString());
	    }
    }
}
