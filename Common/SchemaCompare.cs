/*
 * Holds object-kind selection flags and the search type and mode choices.
 */
using System;

namespace Common
{
	public struct ObjectSelector
	{
		/// <summary>
		/// As struct fields, every flag is false unless set.
		/// </summary>
		public Boolean Tables;
		public Boolean Routines;
		public Boolean Views;
		public Boolean Indexes;
		public Boolean Triggers;
	}



	public enum SearchType
	{
		Textual,
        Numeric
	}

	public enum SearchMode
	{
        Normal,
        RegularExpression
    }
}
