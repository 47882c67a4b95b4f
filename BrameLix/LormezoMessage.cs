using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BrameLix
{
    /// <summary>
    /// Shows a licence message, given as HTML, as its text. With shutdown set it says that the
    /// program closes.
    /// </summary>
    public class LormezoMessage : Form
    {
        private readonly TextBox txtMessage = new TextBox();
        private readonly Button btnOK = new Button();

        public LormezoMessage(bool shutdown)
        {
            this.Text = shutdown ? "DBTYP.NET - the application will close" : "DBTYP.NET";
            this.ClientSize = new Size(460, 260);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.BackColor = Color.FromArgb(0x01, 0x44, 0x71);
            txtMessage.Multiline = true;
            txtMessage.ReadOnly = true;
            txtMessage.TabStop = false;
            txtMessage.BorderStyle = BorderStyle.None;
            txtMessage.BackColor = this.BackColor;
            txtMessage.ForeColor = Color.White;
            txtMessage.SetBounds(12, 12, 436, 200);
            btnOK.Text = shutdown ? "Close" : "OK";
            btnOK.BackColor = SystemColors.Control;
            btnOK.SetBounds(373, 224, 75, 24);
            btnOK.DialogResult = DialogResult.OK;
            this.AcceptButton = btnOK;
            this.Controls.Add(txtMessage);
            this.Controls.Add(btnOK);
        }

        /// <summary>
        /// The HTML message; its style block and tags are left out of what is shown.
        /// </summary>
        public string Message
        {
            set
            {
                string text = Regex.Replace(value ?? string.Empty, "<style.*?</style>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<(h1|p|br)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<[^>]+>", "");
                txtMessage.Text = Regex.Replace(text, @"[ \t]*\r?\n\s*", "\r\n").Trim();
            }
        }
    }
}
