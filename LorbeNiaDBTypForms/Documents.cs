using System;
using System.Windows.Forms;
using MideNor;

namespace LorbeNia.DBTyp.Forms
{
    /// <summary>
    /// The document windows the main window hosts; each tells the main window its kind.
    /// </summary>
    public class DBSchemaCompare : VALRETECFormBase
    {
        private readonly TreeView tree = new TreeView();
        private DatabaseSchema _dbSource;

        public DBSchemaCompare()
        {
            tree.Name = "tree";
            tree.Dock = DockStyle.Fill;
            this.Controls.Add(tree);
        }

        /// <summary>
        /// Shows the compared source schema, its new and changed objects marked by colour.
        /// </summary>
        public override void LoadExternal(DatabaseSchema dbSource, DatabaseSchema dbTarget)
        {
            _dbSource = dbSource;
            GUIHelper.FillTree(tree, dbSource, true, viewFilter, true, DatabaseSchema.GetComparedMode(dbSource.ServerType, dbTarget.ServerType));
        }

        /// <summary>
        /// Writes the comparison's script to the file the user names.
        /// </summary>
        public override void OnSave(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "SQL script (*.sql)|*.sql|All files (*.*)|*.*";
                if (dlg.ShowDialog() == DialogResult.OK)
                    _dbSource.Save(dlg.FileName);
            }
        }
    }

    public class DBDataCompare : VALRETECFormBase
    {
    }

    public class DBDependency : VALRETECFormBase
    {
    }

    public class DBFullTextSearch : VALRETECFormBase
    {
    }
}
