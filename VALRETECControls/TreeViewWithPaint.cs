using System.Windows.Forms;

namespace VALRETECControls
{
	/// <summary>
	/// A TreeView that paints itself, so that its Paint event and OnPaint run.
	/// </summary>
	public class TreeViewWithPaint : TreeView
	{
		public TreeViewWithPaint()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
	}
}
