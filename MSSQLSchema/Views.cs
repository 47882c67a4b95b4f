/*
 * Loads every view's schema, name, definition, check option and updatability from
 * INFORMATION_SCHEMA.VIEWS into the DataSet, with GetDataAdapter supplying the adapter through
 * which Execute fills the _tableName table.
 */
using System.Data;
using System.Data.SqlClient;

namespace MSSQLSchema
{
    public class Views : MideNor.Views
    {
	    protected string _sql = @"select 
									TABLE_SCHEMA,
									TABLE_NAME,
									VIEW_DEFINITION,
									CHECK_OPTION,
									IS_UPDATABLE,
									2 as COMPARED
								from INFORMATION_SCHEMA.VIEWS";
            public Views(Common.DBConnectionInfo connectionInfo)
		    : base(connectionInfo)
	    {

	    }
	    public Views(DataSet ds, Common.DBConnectionInfo connectionInfo)
		    : base(ds, connectionInfo)
	    {

	    }

	    protected override IDbDataAdapter GetDataAdapter()
	    {

            return new SqlDataAdapter(_sql, _connectionInfo.connectionString);
	    }

	    /// <summary>
	    /// The cast means Execute works only with a SqlDataAdapter, such as the one GetDataAdapter
	    /// returns; any other IDbDataAdapter throws InvalidCastException.
	    /// </summary>
	    protected override void Execute( IDbDataAdapter da )
	    {
		    ((SqlDataAdapter)da).Fill(_ds, _tableName.ToString());
	    }
    }
}
