/*
 * GetDataAdapter builds an OracleDataAdapter over the argument query and the connection string.
 * Execute then fills the DataSet table named by _tableName with one row per kept argument.
 */
using System.Data;
using System.Data.OracleClient;
using MideNor;
using Common;

namespace OracleSchema
{
	/// <summary>
	/// Queries USER_ARGUMENTS, Oracle's catalog of the parameters of stand-alone procedures and
	/// functions, under the column names of INFORMATION_SCHEMA.PARAMETERS, and passes the result
	/// straight to Fill. The schema is 'USERS', as in Routines; position 0 is a function's result.
	/// </summary>
	public class Parameters : MideNor.Parameters
	{
		/// <summary>
		/// DATA_LEVEL 0 keeps only top-level arguments, dropping attributes nested inside a
		/// composite argument, and rows without a data type are excluded. IS_RESULT turns POSITION
		/// 0 into 'YES' and, for example, POSITION 1 into 'NO'. CHAR_LENGTH gives the length in
		/// characters and DATA_LENGTH the length in bytes, and no ORDER BY is given.
		/// </summary>
		protected string _sql = @"select 
									'USERS' AS SPECIFIC_SCHEMA,
									OBJECT_NAME AS SPECIFIC_NAME,
									POSITION AS ORDINAL_POSITION,
									IN_OUT AS PARAMETER_MODE,
									CASE POSITION WHEN 0 THEN 'YES' ELSE 'NO' END AS IS_RESULT,
									'NO' AS AS_LOCATOR,
									ARGUMENT_NAME AS PARAMETER_NAME,
									DATA_TYPE,
									CHAR_LENGTH AS CHARACTER_MAXIMUM_LENGTH,
									DATA_LENGTH AS CHARACTER_OCTET_LENGTH,
									NULL AS COLLATION_CATALOG,
									NULL AS COLLATION_SCHEMA,
									NULL AS COLLATION_NAME,
									NULL AS CHARACTER_SET_CATALOG,
									NULL AS CHARACTER_SET_SCHEMA,
									CHARACTER_SET_NAME,
									DATA_PRECISION AS NUMERIC_PRECISION,
									RADIX AS NUMERIC_PRECISION_RADIX,
									DATA_SCALE AS NUMERIC_SCALE,
									NULL AS DATETIME_PRECISION,
									NULL AS INTERVAL_TYPE,
									NULL AS INTERVAL_PRECISION,
									NULL AS USER_DEFINED_TYPE_CATALOG,
									TYPE_OWNER AS USER_DEFINED_TYPE_SCHEMA,
									TYPE_NAME AS USER_DEFINED_TYPE_NAME,
									NULL AS SCOPE_CATALOG,
									NULL AS SCOPE_SCHEMA,
									NULL AS SCOPE_NAME,
									2 as COMPARED
								from USER_ARGUMENTS
								where PACKAGE_NAME IS NULL AND DATA_LEVEL = 0 AND DATA_TYPE IS NOT NULL";

		public Parameters(DBConnectionInfo connectionInfo) : base(connectionInfo)
		{
		}

		public Parameters(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
		{

		}

        protected override IDbDataAdapter GetDataAdapter()
        {
            return new OracleDataAdapter(_sql, _connectionInfo.connectionString);
        }

        /// <summary>
        /// Passes _tableName as it is, where the other readers call ToString on it.
        /// </summary>
        protected override void Execute(IDbDataAdapter da)
        {
            ((OracleDataAdapter)da).Fill(_ds, _tableName);
        }
	}
}
