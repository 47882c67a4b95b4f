/*
 * Loads user-defined routines from INFORMATION_SCHEMA.ROUTINES, with return type, body kind and
 * definition text, into the table that the MideNor.Routines base keys by schema and name. The
 * query picks the sys catalog join or, on 8.00 servers, the sysobjects join from the @@version
 * text, and both branches return the same eleven columns.
 */
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using MideNor;
using Common;

namespace MSSQLSchema
{
    /// <summary>
    /// Loads user-defined routines and their definitions, leaving out objects shipped with the
    /// server.
    /// </summary>
    public class Routines : MideNor.Routines
    {
        /// <summary>
        /// PARAM_LIST is always null here; the column only keeps the row shape. On 8.00 servers
        /// only types P and FN join.
        /// </summary>
        protected string _sql = @"if PATINDEX('%8.00%', @@version) = 0
select 
	[ROUTINE_SCHEMA],
	[ROUTINE_NAME],
	[ROUTINE_TYPE],
	[DATA_TYPE],
	[CHARACTER_MAXIMUM_LENGTH],
	[NUMERIC_PRECISION],
	[NUMERIC_SCALE],
	[ROUTINE_BODY],
	null as PARAM_LIST,
	[ROUTINE_DEFINITION],
	2 as COMPARED
from INFORMATION_SCHEMA.[ROUTINES] r
INNER JOIN [sys].[schemas] s ON r.[ROUTINE_SCHEMA] = s.[name]
INNER JOIN [sys].[objects] o ON s.[schema_id] = o.[schema_id] AND r.[ROUTINE_NAME] = o.[name]
WHERE o.[is_ms_shipped] = 0
ELSE
select 
	R.ROUTINE_SCHEMA,
	R.ROUTINE_NAME,
	R.ROUTINE_TYPE,
	R.DATA_TYPE,
	R.CHARACTER_MAXIMUM_LENGTH,
	R.NUMERIC_PRECISION,
	R.NUMERIC_SCALE,
	R.ROUTINE_BODY,
	null as PARAM_LIST,
	R.ROUTINE_DEFINITION,
	2 as COMPARED
from INFORMATION_SCHEMA.ROUTINES r
INNER JOIN SYSOBJECTS O ON R.ROUTINE_NAME = O.[NAME] and USER_NAME(O.[UID]) = R.ROUTINE_SCHEMA and O.[TYPE] IN ('P', 'FN')
WHERE
CAST(CASE WHEN (OBJECTPROPERTY(O.ID, N'IsMSShipped')=1) THEN 1
        WHEN OBJECTPROPERTY(O.ID, N'IsSystemTable') = 1 THEN 1
        ELSE 0
     END AS bit) = 0";

        public Routines(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
        public Routines(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

        /// <summary>
        /// ROUTINE_DEFINITION in INFORMATION_SCHEMA.ROUTINES holds at most the first 4000
        /// characters of a definition, so longer routines carry only their start.
        /// </summary>
        protected override IDbDataAdapter GetDataAdapter()
		{
            return new SqlDataAdapter(this._sql, this._connectionInfo.connectionString);
		}

		/// <summary>
		/// Any fill error propagates to Fill, so no key is set on the result table.
		/// </summary>
		protected override void Execute(IDbDataAdapter da)
        {
            ((SqlDataAdapter) da).Fill(_ds, this._tableName.ToString());
        }
    }
}
