using System.Collections;
using Common;

namespace VALRETECControls
{
	/// <summary>
	/// What a list's browse button opens: it is told the object type and gives the chosen values.
	/// </summary>
	public interface IBrowser
	{
		ArrayList Value { get; set; }
		DBObjectType ObjectType { get; set; }
	}
}
