/*
 * A fixed modal dialog that lists items in a checked list. OK closes it with DialogResult.OK, and
 * Cancel closes it through Close. SelectedObjects gives the text of each checked item, or null
 * when none is checked. The object type passed to the constructor is stored and later read by the
 * Load handler.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Common;

namespace VALRETECControls
{
	public class dlgDBObjectSelection : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckedListBox objList;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
		private DBObjectType _objectType;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public dlgDBObjectSelection(DBObjectType objectType)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Stored after InitializeComponent, and the Load handler reads it only once the form
			// is shown.
			_objectType = objectType;
		}

		public DBObjectType ObjectType
		{
			get{return _objectType;}
			set{_objectType=value;}
		}
		public ArrayList SelectedObjects
		{
			get
			{
				// Returns null rather than an empty list when nothing is checked, so callers must
				// test for null.
				if (this.objList.CheckedItems.Count > 0)
				{
					ArrayList a = new ArrayList();
					foreach (object o in this.objList.CheckedItems)
					{
						// Each item is converted with ToString, so the list holds strings, not the
						// item objects.
						a.Add(o.ToString());
					}
					return a;					
				}
				return null;
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.objList = new System.Windows.Forms.CheckedListBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// objList
			// 
			this.objList.Items.AddRange(new object[] {
														 "a",
														 "b",
														 "c",
														 "d",
														 "e",
														 "f",
														 "g"});
			this.objList.Location = new System.Drawing.Point(15, 41);
			this.objList.Name = "objList";
			this.objList.Size = new System.Drawing.Size(261, 199);
			this.objList.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(56, 266);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(166, 266);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(17, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(247, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Specify objects to be compared";
			// 
			// dlgDBObjectSelection
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 316);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.objList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "dlgDBObjectSelection";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select object";
			this.Load += new System.EventHandler(this.dlgDBObjectSelection_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// A modal form closed without a DialogResult set returns Cancel from ShowDialog, not
			// OK.
			this.Close();			
		}

		private void dlgDBObjectSelection_Load(object sender, System.EventArgs e)
		{
			switch (_objectType)
			{
				case DBObjectType.TABLES:
					break;
				case DBObjectType.VIEWS:
					break;
				case DBObjectType.PROCEDURES:
					break;
				case DBObjectType.FUNCTIONS:
					break;
				default:
					break;
			}
		}
	}
}
