using System;
using System.Xml.Serialization;

namespace Common.Collections
{
	/// <summary>
	/// A strongly-typed collection of Database Functions
	/// </summary>
	public class FunctionCollection : CollectionWithEvents
	{
		/// <summary>
		/// Add a new <see cref="Function">Database Function</see> to the FunctionCollection
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int Add(Function value) 
		{
            // Returns the index at which the function was added. Duplicates are not rejected here.
            return List.Add(value);
		}

		/// <summary>
		/// Remove a <see cref="Function">Database Function</see> from the FunctionCollection
		/// </summary>
		/// <param name="value"></param>
		public void Remove ( Function value )
		{
			// Removal and Contains go through the base list, so they match by that list's equality
			// rules.
			List.Remove ( value );
		}

		/// <summary>
		/// Insert a <see cref="Function">Database Function</see> into the FunctionCollection
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert ( int index, Function value )
		{
			List.Insert ( index, value );
		}

		/// <summary>
		/// Check if value exists
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool Contains ( Function value )
		{
			return (List.Contains(value));
		}

		/// <summary>
		/// Indexer
		/// </summary>
		/// <param name="index"></param>
		public Function this[int index]
		{
			// The "as" cast returns null for an entry that is not a Function instead of throwing,
			// and an out-of-range index still throws.
			get { return (List[index] as Function);}
		}
	}
}
