/*
 * Contract for a compared stored procedure with schema, parameters, definition text and parameter
 * list.
 */
using Common.Collections;

namespace Common
{
	public interface IStoredProcedure:IDbCompare
	{
		string Schema
		{
			get;
			set;
		}

		ParameterCollection Parameters
		{
			get;
			set;
		}

		string Definition
		{
			get;
			set;
		}

		string ParamList
		{
			get;
			set;
		}

		/// <summary>
		/// Get-only, so implementers build it rather than callers assigning it.
		/// </summary>
		string FullDefinition
		{
			get;
		}
	}
}
