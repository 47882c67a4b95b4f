/*
 * Fills _ds, under _tableName, with one row per routine parameter of the current database, in the
 * server's order, since there is no ORDER BY.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads the routine parameters in the SQL Server reader's column set; columns MySQL lacks come back NULL.
	/// </summary>
	public class Parameters : MideNor.Parameters
	{
		/// <summary>
		/// Nothing filters ORDINAL_POSITION, so a function's return value also comes back, as a row
		/// with position 0 and NULL PARAMETER_NAME and PARAMETER_MODE. IS_RESULT stays NULL even
		/// there, so position 0 is the only way to spot it. Routines leaves that row out of
		/// PARAM_LIST.
		/// </summary>
		protected new string _sql = @"SELECT SPECIFIC_SCHEMA,
	SPECIFIC_NAME,
	ORDINAL_POSITION,
	PARAMETER_MODE,
	NULL AS IS_RESULT,
	NULL AS AS_LOCATOR,
	PARAMETER_NAME,
	DATA_TYPE,
	CHARACTER_MAXIMUM_LENGTH,
	CHARACTER_OCTET_LENGTH,
	NULL AS COLLATION_CATALOG,
	NULL AS COLLATION_SCHEMA,
	COLLATION_NAME,
	NULL AS CHARACTER_SET_CATALOG,
	NULL AS CHARACTER_SET_SCHEMA,
	CHARACTER_SET_NAME,
	NUMERIC_PRECISION,
	NULL AS NUMERIC_PRECISION_RADIX,
	NUMERIC_SCALE,
	DATETIME_PRECISION,
	NULL AS INTERVAL_TYPE,
	NULL AS INTERVAL_PRECISION,
	NULL AS USER_DEFINED_TYPE_CATALOG,
	NULL AS USER_DEFINED_TYPE_SCHEMA,
	NULL AS USER_DEFINED_TYPE_NAME,
	NULL AS SCOPE_CATALOG,
	NULL AS SCOPE_SCHEMA,
	NULL AS SCOPE_NAME,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.PARAMETERS
WHERE SPECIFIC_SCHEMA = DATABASE()";

		public Parameters(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Parameters(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

		protected override IDbDataAdapter GetDataAdapter()
		{
			return new MySqlDataAdapter(_sql, _connectionInfo.connectionString);
		}

		protected override void Execute(IDbDataAdapter da)
		{
			((MySqlDataAdapter)da).Fill(_ds, _tableName.ToString());
		}
	}
}
