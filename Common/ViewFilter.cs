/*
 * Holds four flags choosing which comparison result categories are shown: equal, different, added
 * and deleted.
 */
namespace Common
{
	public struct ViewFilter
	{
		/// <summary>
		/// The three-flag form always sets viewDeleted to false, as a struct constructor must
		/// assign every field.
		/// </summary>
		public ViewFilter(bool bViewEqual, bool bViewDiff, bool bViewAdded)
		{
			viewEqual = bViewEqual;
			viewDiff = bViewDiff;
			viewAdded = bViewAdded;
			viewDeleted = false;
		}
		public ViewFilter(bool bViewEqual, bool bViewDiff, bool bViewAdded, bool bViewDeleted)
		{
			viewEqual = bViewEqual;
			viewDiff = bViewDiff;
			viewAdded = bViewAdded;
			viewDeleted = bViewDeleted;
		}
		public bool viewEqual, viewDiff, viewAdded, viewDeleted;
	}

}
