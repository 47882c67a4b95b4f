using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Common;


namespace DBTyp2.Controls
{
	/// <summary>
	/// A tree view that paints a horizontal blue-to-firebrick gradient behind its nodes and finds
	/// nodes, and the scripts or scriptable objects in their Tag, by path.
	/// </summary>
	public class DBTreeView : TreeView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public DBTreeView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// The gradient is drawn first so that the base paint draws on top of it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			DrawGradient(Color.Blue, Color.Firebrick, LinearGradientMode.Horizontal);
			base.OnPaint (pe);
		}

		protected void DrawGradient(Color color1, 
			Color color2,
			LinearGradientMode mode)
		{
			LinearGradientBrush Brush = new 
				LinearGradientBrush( new RectangleF(0, 0, Width, Height), 
				color1,
				color2, mode);

			// Drawing area is size of control 
			Graphics G = CreateGraphics();
			G.FillRectangle(Brush, new RectangleF(0, 0, Width, Height));
			G.Dispose();
		}
		/// <summary>
		/// Get TreeNode Object placed in passed path
		/// </summary>
		/// <param name="sNodePath">Full path to node in TreeView</param>
		public TreeNode GetNodeByPath(string sNodePath)
		{
			// Uses the tree's own separator, so the path must be written the way TreeNode.FullPath
			// writes it.
			return GetNodeByPath(sNodePath, this.PathSeparator);
		}

		/// <summary>
		/// Get TreeNode Object placed in passed path
		/// </summary>
		/// <param name="sNodePath">Full path to node in TreeView</param>
		/// <param name="sPathSeparator"> Path separator for node path</param>
		public TreeNode GetNodeByPath(string sNodePath, string  sPathSeparator)
		{
			// Split Node path
			string[] Nodes = sNodePath.Split(sPathSeparator.ToCharArray());
			// The whole path as FullPath writes it, with the tree's own separator.
			sNodePath = string.Join(this.PathSeparator, Nodes);
			
			// Get length of node paths
			int iLength = Nodes.Length;

			int iIndex = 0;
			string _sNodePath = null;

			TreeNode treeNode = null;
			TreeNodeCollection tnCollection = null;

			tnCollection = this.Nodes;

			while(iIndex < iLength)
			{
				if (iIndex > 0)
				{
					// The path is rebuilt with this.PathSeparator, not the passed one, so it can
					// be compared with FullPath. For example, "A|B" split on "|" in a tree using
					// "\" becomes "A\B".
					_sNodePath = _sNodePath + this.PathSeparator + Nodes[iIndex];
				}
				else
				{
					_sNodePath = Nodes[iIndex];
				}

				// Only the current level is searched, one path segment per pass. A missing parent
				// therefore ends the walk early.
				foreach(TreeNode tr in tnCollection)
				{
					if (tr.FullPath == _sNodePath)
					{
						treeNode = tr;
						break;
					}
				}

				// When nothing matched at this level, treeNode still holds the previous level's
				// node, so the FullPath check is what detects the miss.
				if (treeNode == null || treeNode.FullPath != _sNodePath)
				{
					return null;
				}

				if (treeNode.FullPath == sNodePath)
				{
					return treeNode;
				}

				iIndex++;
				tnCollection = treeNode.Nodes;
			}

			if (treeNode.FullPath == sNodePath)
			{
				return treeNode;
			}
			
			return null;
		}

		public ISQLScriptable GetSQLTagByPath(string sNodePath)
		{
			return GetSQLTagByPath(sNodePath, this.PathSeparator);
		}
		/// <summary>
		/// Searches only two levels: a root whose FullPath is the first segment, then its direct
		/// children against the first two segments. Further segments are ignored, and a path of
		/// one segment finds nothing. Returns the first
		/// such child whose Tag is ISQLScriptable, otherwise null.
		/// </summary>
		public ISQLScriptable GetSQLTagByPath(string sNodePath, string sPathSeparator)
		{
			string[] Nodes = sNodePath.Split(sPathSeparator.ToCharArray());
			int iIndex=0;
			string _sNodePath = Nodes[iIndex];
			
			foreach (TreeNode node in this.Nodes)
			{
				if (node.FullPath == _sNodePath && Nodes.Length > 1)
				{
					iIndex++;
					_sNodePath = _sNodePath + this.PathSeparator + Nodes[iIndex];
					foreach (TreeNode childNode in node.Nodes)
					{
						if (childNode.FullPath == _sNodePath)
						{
							ISQLScriptable sqlScriptable = childNode.Tag as ISQLScriptable;
							if (sqlScriptable != null)
							{
								return sqlScriptable;
							}
						}
					}
				}
			}
			return null;
		}

		public string GetSQLScriptByPath(string sNodePath)
		{
			return GetSQLScriptByPath(sNodePath, this.PathSeparator);
		}
		/// <summary>
		/// Same two-level search as GetSQLTagByPath. The first matching child ends the search even
		/// when its Tag is not a string, in which case the result is null.
		/// </summary>
		public string GetSQLScriptByPath(string sNodePath, string sPathSeparator)
		{
			string[] Nodes = sNodePath.Split(sPathSeparator.ToCharArray());
			int iIndex=0;
			string _sNodePath = Nodes[iIndex];
			
			foreach (TreeNode node in this.Nodes)
			{
				if (node.FullPath == _sNodePath && Nodes.Length > 1)
				{
					iIndex++;
					_sNodePath = _sNodePath + this.PathSeparator + Nodes[iIndex];
					foreach (TreeNode childNode in node.Nodes)
					{
						if (childNode.FullPath == _sNodePath)
						{
							return childNode.Tag as string;
						}
					}
				}
			}
			return null;
		}

	}
}
