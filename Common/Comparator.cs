/*
 * Chooses and applies a string equality rule for comparing schema or data values. Each static
 * factory reads its own flags from CommonSettings.Default: a hash flag and an ignore-case flag
 * pick one of four subclasses, and a trim flag goes to the constructor and is kept in _trim.
 * Callers then call Compare on the returned instance for each pair of values.
 */
using System;

namespace Common
{
	public abstract class Comparator
	{
		/// <summary>
		/// Set once in the constructor; when true, each subclass trims leading and trailing
		/// whitespace from both values before comparing.
		/// </summary>
		protected bool _trim;
		
		public abstract bool Compare(String value1, String value2);

		public Comparator(bool trimWhitespaces)
		{
			this._trim = trimWhitespaces;
		}
        public bool CompareColumns()
        {
            return false;
        }
		/// <summary>
		/// Maps the schema flags to a subclass: hash plus ignore-case gives
		/// CaseNonSensitiveHashComparator, hash alone CaseSensitiveHashComparator, ignore-case
		/// alone CaseNonSensitiveComparator, neither CaseSensitiveComparator.
		/// </summary>
		public static Comparator GetSchemaComparator()
		{
			if(CommonSettings.Default.SchemaCompareHashCode && CommonSettings.Default.SchemaIgnoreCaseSensitivity)
			{
				return new CaseNonSensitiveHashComparator(CommonSettings.Default.SchemaTrimWhitespace);
			}
			else if(CommonSettings.Default.SchemaCompareHashCode && !CommonSettings.Default.SchemaIgnoreCaseSensitivity)
			{
				return new CaseSensitiveHashComparator(CommonSettings.Default.SchemaTrimWhitespace);
			}
			else if(!CommonSettings.Default.SchemaCompareHashCode && CommonSettings.Default.SchemaIgnoreCaseSensitivity)
			{
				return new CaseNonSensitiveComparator(CommonSettings.Default.SchemaTrimWhitespace);
			}
			else if(!CommonSettings.Default.SchemaCompareHashCode && !CommonSettings.Default.SchemaIgnoreCaseSensitivity)
			{
				return new CaseSensitiveComparator(CommonSettings.Default.SchemaTrimWhitespace);
			}
            return new CaseSensitiveComparator(CommonSettings.Default.SchemaTrimWhitespace);
		}
		
		/// <summary>
		/// Same mapping as GetSchemaComparator but driven by the Data flags, so schema and data
		/// comparisons are configured independently.
		/// </summary>
		public static Comparator GetDataComparator()
		{
			if(CommonSettings.Default.DataCompareHashCode && CommonSettings.Default.DataIgnoreCaseSensitivity)
			{
				return new CaseNonSensitiveHashComparator(CommonSettings.Default.DataTrimWhitespace);
			}
			else if(CommonSettings.Default.DataCompareHashCode && !CommonSettings.Default.DataIgnoreCaseSensitivity)
			{
				return new CaseSensitiveHashComparator(CommonSettings.Default.DataTrimWhitespace);
			}
			else if(!CommonSettings.Default.DataCompareHashCode && CommonSettings.Default.DataIgnoreCaseSensitivity)
			{
				return new CaseNonSensitiveComparator(CommonSettings.Default.DataTrimWhitespace);
			}
			else if(!CommonSettings.Default.DataCompareHashCode && !CommonSettings.Default.DataIgnoreCaseSensitivity)
			{
				return new CaseSensitiveComparator(CommonSettings.Default.DataTrimWhitespace);
			}
            return new CaseSensitiveComparator(CommonSettings.Default.DataTrimWhitespace);
		}
	}

	public class CaseSensitiveComparator : Comparator
	{
		public CaseSensitiveComparator(bool trimWhitespaces) : base(trimWhitespaces) {}

		/// <summary>
		/// Ordinal equality via ==, so "Abc" and "abc" differ; with trimming, " abc " and "abc"
		/// match. A null argument throws only when _trim is set, because Trim is called on it.
		/// </summary>
		public override bool Compare(String value1, String value2)
		{
			if(this._trim)
			{
				return value1.Trim() == value2.Trim();
			}
			return value1 == value2;
		}
	}

	public class CaseNonSensitiveComparator: Comparator
	{
		public CaseNonSensitiveComparator(bool trimWhitespaces) : base(trimWhitespaces) {}

		/// <summary>
		/// Passing true to String.Compare ignores case under the current culture; with trimming, "
		/// Abc " and "abc" become "Abc" and "abc", Compare returns 0, and the result is true.
		/// </summary>
		public override bool Compare(String value1, String value2)
		{
			if(this._trim)
			{
				return String.Compare(value1.Trim(), value2.Trim(), true)==0;
			}
			return String.Compare(value1, value2, true)==0;
		}
	}

	public class CaseSensitiveHashComparator: Comparator
	{
		public CaseSensitiveHashComparator(bool trimWhitespaces) : base(trimWhitespaces) {}

		/// <summary>
		/// Compares the GetHashCode values rather than the strings; equal strings always yield
		/// equal hash codes.
		/// </summary>
		public override bool Compare(String value1, String value2)
		{
			if(this._trim)
			{
				return value1.Trim().GetHashCode() == value2.Trim().GetHashCode();
			}
			return value1.GetHashCode() == value2.GetHashCode();
		}
	}

	public class CaseNonSensitiveHashComparator: Comparator
	{
		public CaseNonSensitiveHashComparator(bool trimWhitespaces) : base(trimWhitespaces) {}

		/// <summary>
		/// Lowers both values with ToLower (current culture) before trimming and hashing, so "ABC "
		/// and "abc" match when _trim is set.
		/// </summary>
		public override bool Compare(String value1, String value2)
		{
			if(this._trim)
			{
				return value1.ToLower().Trim().GetHashCode() == value2.ToLower().Trim().GetHashCode();
			}
			return value1.ToLower().GetHashCode() == value2.ToLower().GetHashCode();
		}
	}
}
