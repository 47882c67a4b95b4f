/*
 * A read-only window for the wizard's synchronization script: the SQL setter hands the marked text
 * to SQLTextBox.FormattedText, which turns it into RTF.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LorbeNia.DBTyp.Forms
{
    /// <summary>
    /// Shows the synchronization script of the wizard.
    /// </summary>
    public class dlgWizViewScript : Form
    {
        private readonly SQLTextBox txtScript = new SQLTextBox();
        private readonly Button btnClose = new Button();

        public dlgWizViewScript()
        {
            this.Text = "Synchronization script";
            this.ClientSize = new Size(600, 400);
            this.StartPosition = FormStartPosition.CenterParent;
            btnClose.Text = "Close";
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Dock = DockStyle.Bottom;
            txtScript.Name = "txtScript";
            txtScript.ReadOnly = true;
            txtScript.Dock = DockStyle.Fill;
            // The Fill box is added before the bottom-docked button, so the button claims its
            // strip first and the script fills the rest.
            this.Controls.Add(txtScript);
            this.Controls.Add(btnClose);
            this.CancelButton = btnClose;
        }

        public string SQL
        {
            set { txtScript.FormattedText = value; }
        }
    }
}
