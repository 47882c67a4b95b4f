using System;
using System.Windows.Forms;
using Common;
using WeifenLuo.WinFormsUI.Docking;

namespace LorbeNia.DBTyp.Forms
{
    /// <summary>
    /// The main window: it hosts the document windows in a DockPanel and has the commands that
    /// open a new schema comparison (the wizard), the options, and Save, which it raises as its
    /// Save event for the active document. The document command Save shows while a document is
    /// open.
    /// </summary>
    public class VALRETECMainForm : Form
    {
        public delegate void SaveEventHandler(object sender, EventArgs e);
        public event SaveEventHandler Save;

        private readonly DockPanel dockPanel = new DockPanel();
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ToolStripButton btnNewSchemaComparison = new ToolStripButton("New schema comparison");
        private readonly ToolStripButton btnOptions = new ToolStripButton("Options");
        private readonly ToolStripButton btnSave = new ToolStripButton("Save");

        public VALRETECMainForm()
        {
            this.Text = "DBTYP.NET";
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.IsMdiContainer = true;
            dockPanel.Name = "dockPanel";
            dockPanel.Dock = DockStyle.Fill;
            dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            dockPanel.Theme = new DockTheme();
            // Docked documents are not top-level windows, so their activation is handed on to them
            // here, as the docking library does for its floating windows.
            dockPanel.ActiveDocumentChanged += delegate
            {
                if (dockPanel.ActiveDocument != null)
                    dockPanel.ActiveDocument.OnActivated(EventArgs.Empty);
            };
            toolStrip.Name = "toolStrip";
            btnNewSchemaComparison.Name = "btnNewSchemaComparison";
            btnOptions.Name = "btnOptions";
            btnSave.Name = "btnSave";
            toolStrip.Items.AddRange(new ToolStripItem[] { btnNewSchemaComparison, btnOptions, new ToolStripSeparator(), btnSave });
            btnNewSchemaComparison.Click += new EventHandler(btnNewSchemaComparison_Click);
            btnOptions.Click += delegate { using (dlgOptions dlg = new dlgOptions()) dlg.ShowDialog(this); };
            btnSave.Click += delegate { if (Save != null) Save(this, EventArgs.Empty); };
            this.Controls.Add(dockPanel);
            this.Controls.Add(toolStrip);
            HideExtendedToolbarButtons();
        }

        public int ActiveDocumentsCount
        {
            get { return dockPanel.DocumentsCount; }
        }

        /// <summary>
        /// A document of the given kind became active: its Save command shows.
        /// </summary>
        public void UpdateCommandState(FormState state, FormType type)
        {
            btnSave.Available = true;
        }

        public void HideExtendedToolbarButtons()
        {
            btnSave.Available = false;
        }

        /// <summary>
        /// Runs the schema wizard; a finished comparison opens as a schema comparison document.
        /// </summary>
        private void btnNewSchemaComparison_Click(object sender, EventArgs e)
        {
            using (dlgWiz wiz = new dlgWiz())
            {
                if (wiz.ShowDialog(this) == DialogResult.OK && wiz.db1 != null && wiz.db2 != null)
                {
                    DBSchemaCompare doc = new DBSchemaCompare();
                    doc.Text = "Schema comparison";
                    doc.Show(dockPanel, DockState.Document);
                    doc.LoadExternal(wiz.db1, wiz.db2);
                }
            }
        }

        /// <summary>
        /// The docking library's own plain parts (panes, splitters, indicators), set as the dock
        /// panel's theme.
        /// </summary>
        private class DockTheme : ThemeBase
        {
            public DockTheme()
            {
                DockPanelExtender plain = new DockPanel().Theme.Extender;
                Extender.AutoHideStripFactory = plain.AutoHideStripFactory;
                Extender.AutoHideWindowFactory = plain.AutoHideWindowFactory;
                Extender.WindowSplitterControlFactory = plain.WindowSplitterControlFactory;
                Extender.DockWindowFactory = plain.DockWindowFactory;
                Extender.DockPaneSplitterControlFactory = plain.DockPaneSplitterControlFactory;
                Extender.DockPaneCaptionFactory = plain.DockPaneCaptionFactory;
                Extender.DockPaneStripFactory = plain.DockPaneStripFactory;
                Extender.DockIndicatorFactory = plain.DockIndicatorFactory;
                Extender.DockOutlineFactory = plain.DockOutlineFactory;
                Extender.PaneIndicatorFactory = plain.PaneIndicatorFactory;
                Extender.PanelIndicatorFactory = plain.PanelIndicatorFactory;
            }
        }
    }
}
