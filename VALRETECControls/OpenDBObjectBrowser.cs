/*
 * Implements IBrowser by showing a dlgDBObjectSelection for the stored ObjectType and returning
 * the items checked there. ObjectType must be set before Value is read, and the Value setter keeps
 * nothing.
 */
using System.Collections;
using System.Windows.Forms;
using Common;

namespace VALRETECControls
{
	public class OpenDBObjectBrowser : IBrowser
	{
		#region Private declarations
		private DBObjectType _objectType;
		#endregion
		public OpenDBObjectBrowser()
		{
		}

		#region IBrowser Members

		public DBObjectType ObjectType
		{
			get{return this._objectType;}
			set{_objectType=value;}
		}

		public ArrayList Value
		{
			get
			{
				// Each read opens a new modal dialog, which is disposed when the block ends.
				// Cancel, or OK with nothing checked, yields null.
				using (dlgDBObjectSelection dlg = new dlgDBObjectSelection(_objectType))
				{
					if (dlg.ShowDialog()== DialogResult.OK)
						return dlg.SelectedObjects;
				}
				return null;
			}
			set
			{
			}
		}

		#endregion
	}
}
