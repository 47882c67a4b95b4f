/*
 * Serves as a base for document windows docked in the main window, with empty virtual hooks that
 * subclasses override for the commands they support. When a document is activated or its FormState
 * changes, it looks up the main form, attaches its OnSave to the main form's Save event and asks
 * the main form to update the commands for its concrete document kind. When the dock panel reports
 * another active document, DocumentDeactivated fires and OnSave is detached, so Save reaches the
 * active document. Closing with at most one document counted hides the extended toolbar buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using MideNor;
using Common;

namespace LorbeNia.DBTyp.Forms
{
    /// <summary>
    /// Summary description for VALRETECFormBase.
    /// </summary>
    public class VALRETECFormBase : DockContent
    {
        /// <summary>
        /// Signature of DocumentDeactivated, which DockManager_ActiveDocumentChanged raises when
        /// this window stops being the active document.
        /// </summary>
        public delegate void DocumentDeactivatedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// The base versions of these hooks do nothing, so a document kind that does not override
        /// one simply ignores that command.
        /// </summary>
        public virtual void OnNew(object sender, EventArgs e)
        {
        }
        public virtual void OnSave(object sender, EventArgs e)
        {
        }
        public virtual void SaveProject(string path)
        {
        }
        public virtual void AddToProject(string path)
        {
        }
        public virtual void Save()
        {
        }
        public virtual void RefreshDefinition()
        {
        }
        public virtual void Compare(object sender, EventArgs e)
        {
        }

        public virtual void RefreshAllViews(bool bViewAdded, bool bViewDiff,
            bool bViewEqual, bool bViewDeleted)
        {
        }
        public virtual void Sync()
        {
        }

        public virtual void Print(int startChar, System.Drawing.Printing.PrintPageEventArgs e)
        {
        }
        public virtual void Connect()
        {
        }
        public virtual void LoadExternal(DatabaseSchema dbSource,
            DatabaseSchema dbTarget)
        {
        }
        public virtual void LoadExternal(DataSchema dbSource,
            DataSchema dbTarget)
        {
        }
        public event DocumentDeactivatedEventHandler DocumentDeactivated;

        /// <summary>
        /// Main form, found through the top-level control and refreshed on each activation, state
        /// change and close; it is null when the top-level control is not a VALRETECMainForm.
        /// </summary>
        VALRETECMainForm _frmMain;
        public ViewFilter viewFilter;
        /// <summary>
        /// Creates a new instance of the VALRETECFormBase class.
        /// </summary>
        public VALRETECFormBase() : base()
        {
            // The filter starts with all three of its flags set to true.
            this.viewFilter = new ViewFilter(true, true, true);
            // The document listens to its own deactivation so that it can release the main form's
            // Save.
            this.DocumentDeactivated += new DocumentDeactivatedEventHandler(Content_DocumentDeactivated);
        }

        protected override void OnActivated(EventArgs e)
        {
            // Runs before the base call, so the Save hook and the command state are in place when
            // Activated handlers run.
            UpdateMainFormCommandState();
            base.OnActivated(e);
        }

        private void DockManager_ActiveDocumentChanged(object sender, System.EventArgs e)
        {
            // Another document became active: this one is deactivated.
            if (DockPanel.ActiveDocument != this && DocumentDeactivated != null)
                DocumentDeactivated(this, e);
        }

        private void Content_DocumentDeactivated(object sender, System.EventArgs e)
        {
            // Null if no update has located a main form yet, in which case there is nothing to
            // detach.
            if (_frmMain != null)
                _frmMain.Save -= new VALRETECMainForm.SaveEventHandler(OnSave);
        }

        private void InitializeComponent()
        {
            // 
            // VALRETECFormBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "VALRETECFormBase";

        }
        private FormState _formState;
        /// <summary>
        /// Assigning a state re-syncs the main form's commands at once.
        /// </summary>
        protected FormState FormState
        {
            get
            {
                return _formState;
            }
            set
            {
                _formState = value;
                UpdateMainFormCommandState();
            }
        }
        protected void UpdateMainFormCommandState()
        {
            _frmMain = this.Parent.TopLevelControl as VALRETECMainForm;
            DBDataCompare dbDataCompare = this as DBDataCompare;
            DBSchemaCompare dbSchemaCompare = this as DBSchemaCompare;
            DBDependency dbDependency = this as DBDependency;
            DBFullTextSearch dbFullTextSearch= this as DBFullTextSearch;

            if (_frmMain != null)
            {
                // The active document takes the main window's Save until it is deactivated.
                _frmMain.Save -= new VALRETECMainForm.SaveEventHandler(OnSave);
                _frmMain.Save += new VALRETECMainForm.SaveEventHandler(OnSave);
                // Removing before adding, as with Save, keeps a single handler across repeated
                // activations instead of adding one more call each time.
                DockPanel.ActiveDocumentChanged -= new EventHandler(DockManager_ActiveDocumentChanged);
                DockPanel.ActiveDocumentChanged += new EventHandler(DockManager_ActiveDocumentChanged);
                // The first matching type wins; a subclass that is none of these four still gets
                // the Save hook but no command update.
                if(dbDataCompare != null)
                {
                    _frmMain.UpdateCommandState(_formState, FormType.DataCompare);
                }
                else if (dbSchemaCompare != null)
                {
                    _frmMain.UpdateCommandState(_formState, FormType.SchemaCompare);
                }
                else if (dbDependency != null)
                {
                    _frmMain.UpdateCommandState(_formState, FormType.DependencyLookup);
                }
                else if (dbFullTextSearch != null)
                {
                    _frmMain.UpdateCommandState(_formState, FormType.FullTextSearch);
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            _frmMain = this.Parent.TopLevelControl as VALRETECMainForm;
            // While this document is still closing, a count of one or less hides the extended
            // toolbar buttons.
            if(_frmMain != null && _frmMain.ActiveDocumentsCount <= 1)
            {
                _frmMain.HideExtendedToolbarButtons();
            }
            base.OnClosing(e);
        }
    }
}
