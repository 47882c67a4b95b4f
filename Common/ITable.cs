/*
 * Contract for a compared table that exposes settable column, constraint and index lists.
 */
using System;
using System.Collections.Generic;

namespace Common
{
	public interface ITable:IDbCompare
	{
		string Schema
		{
			get;
			set;
		}

		List<Column> Columns
		{
			get;
			set;
		}

		List<Constraint> Constraints
		{
			get;
			set;
		}

		List<Index> Indexes
		{
			get;
			set;
		}
	}
}
