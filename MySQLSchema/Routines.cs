/*
 * Fills _ds, under _tableName, with one row per stored procedure and function of the current
 * database; DATA_TYPE holds a function's full return type.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads the procedures and functions with their body and their parameter list, written as a CREATE header takes it.
	/// </summary>
	public class Routines : MideNor.Routines
	{
		/// <summary>
		/// PARAM_LIST joins the parameters in position order and skips position 0, a function's
		/// return. A procedure gives IN `id` int, OUT `n` varchar(10); a function gives `id` int.
		/// With no parameters it is NULL, and it is cut off at the server's group_concat_max_len.
		/// </summary>
		protected new string _sql = @"SELECT R.ROUTINE_SCHEMA,
	R.ROUTINE_NAME,
	R.ROUTINE_TYPE,
	R.DTD_IDENTIFIER AS DATA_TYPE,
	R.CHARACTER_MAXIMUM_LENGTH,
	R.NUMERIC_PRECISION,
	R.NUMERIC_SCALE,
	R.ROUTINE_BODY,
	(SELECT GROUP_CONCAT(CONCAT(CASE WHEN R.ROUTINE_TYPE = 'PROCEDURE' THEN CONCAT(P.PARAMETER_MODE, ' ') ELSE '' END,
			'`', P.PARAMETER_NAME, '` ', P.DTD_IDENTIFIER) ORDER BY P.ORDINAL_POSITION SEPARATOR ', ')
		FROM INFORMATION_SCHEMA.PARAMETERS P
		WHERE P.SPECIFIC_SCHEMA = R.ROUTINE_SCHEMA AND P.SPECIFIC_NAME = R.ROUTINE_NAME AND P.ROUTINE_TYPE = R.ROUTINE_TYPE AND P.ORDINAL_POSITION > 0) AS PARAM_LIST,
	R.ROUTINE_DEFINITION,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.ROUTINES R
WHERE R.ROUTINE_SCHEMA = DATABASE()";

		public Routines(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Routines(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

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
