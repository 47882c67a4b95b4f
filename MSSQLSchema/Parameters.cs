/*
 * Reads stored-routine parameters from INFORMATION_SCHEMA.PARAMETERS into the DataSet table named
 * by _tableName. GetDataAdapter builds a SqlDataAdapter from the query and the connection string,
 * and Execute fills the DataSet through it.
 */
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using MideNor;
using Common;

namespace MSSQLSchema
{
	public class Parameters : MideNor.Parameters
	{
		/// <summary>
		/// SPECIFIC_SCHEMA, SPECIFIC_NAME and ORDINAL_POSITION identify a parameter. A row with
		/// ordinal 0 and IS_RESULT set describes a function's return value. The query has no ORDER
		/// BY, so row order is whatever the server returns, and COMPARED is a constant 2.
		/// </summary>
		protected string _sql = @"select 
									SPECIFIC_SCHEMA,
									SPECIFIC_NAME,
									ORDINAL_POSITION,
									PARAMETER_MODE,
									IS_RESULT,
									AS_LOCATOR,
									PARAMETER_NAME,
									DATA_TYPE,
									CHARACTER_MAXIMUM_LENGTH,
									CHARACTER_OCTET_LENGTH,
									COLLATION_CATALOG,
									COLLATION_SCHEMA,
									COLLATION_NAME,
									CHARACTER_SET_CATALOG,
									CHARACTER_SET_SCHEMA,
									CHARACTER_SET_NAME,
									NUMERIC_PRECISION,
									NUMERIC_PRECISION_RADIX,
									NUMERIC_SCALE,
									DATETIME_PRECISION,
									INTERVAL_TYPE,
									INTERVAL_PRECISION,
									USER_DEFINED_TYPE_CATALOG,
									USER_DEFINED_TYPE_SCHEMA,
									USER_DEFINED_TYPE_NAME,
									SCOPE_CATALOG,
									SCOPE_SCHEMA,
									SCOPE_NAME,
									2 as COMPARED
								from INFORMATION_SCHEMA.PARAMETERS";
		
		public Parameters(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Parameters(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

		protected override IDbDataAdapter GetDataAdapter()
		{
            return new SqlDataAdapter(this._sql, this._connectionInfo.connectionString);
		}

		/// <summary>
		/// Casts to SqlDataAdapter to call Fill with a table name; an adapter of any other type
		/// throws InvalidCastException here.
		/// </summary>
		protected override void Execute(IDbDataAdapter da)
        {
            ((SqlDataAdapter) da).Fill(_ds, this._tableName.ToString());
        }
	}
}
