/*
 * Typed wrapper over the CollectionWithEvents list that takes and returns Parameter values; the
 * indexer is read-only and casts with "as", so an entry of another type reads back as null.
 */
using System;
using System.Data.SqlClient;

namespace Common.Collections
{
	public class ParameterCollection : CollectionWithEvents
	{
		public ParameterCollection()
		{
		}

		public int Add(Parameter value)
		{
			return List.Add(value);
		}

		public void Remove(Parameter value)
		{
			List.Remove(value);
		}

		public void Insert(int index, Parameter value)
		{
			List.Insert(index, value);
		}

		public bool Contains(Parameter value)
		{
			return List.Contains(value);
		}

		public Parameter this[int index]
		{
			get
			{
				return List[index] as Parameter;
			}
		}
	}
}
