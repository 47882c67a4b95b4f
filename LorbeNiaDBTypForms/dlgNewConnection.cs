/*
 * Collects a connection in two modal steps: this form picks the server type, then
 * ShowConnectionPropertiesDialog builds a second form with four fields and turns them into a
 * connection string for that type. OK is checked in that form's FormClosing handler, which lets it
 * close only after a successful connection test; ConnectionInfo then exposes the result.
 */
using System.Drawing;
using System.Windows.Forms;
using Common;
using VALRETECFactory;

namespace LorbeNia.DBTyp.Forms
{
    /// <summary>
    /// Asks for a new connection in two steps: the server type, then its connection properties
    /// (server, database, user, password), from which ConnectionInfo is built.
    /// </summary>
    public class dlgNewConnection : Form
    {
        private readonly ComboBox cmbServerType = new ComboBox();
        /// <summary>
        /// Assigned in the OK handler before the connection test, so it holds the last values
        /// tried; null before any try.
        /// </summary>
        private DBConnectionInfo _connectionInfo;

        public dlgNewConnection()
        {
            this.Text = "New connection";
            this.ClientSize = new Size(300, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            Label label = new Label();
            label.Text = "Server type:";
            label.SetBounds(12, 15, 80, 20);
            cmbServerType.Name = "cmbServerType";
            cmbServerType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbServerType.Items.AddRange(new object[] { DBServerType.SQLServer, DBServerType.MySql, DBServerType.Oracle });
            // With the first entry selected and the drop-down list style, SelectedItem is not null
            // when ShowConnectionPropertiesDialog casts it.
            cmbServerType.SelectedIndex = 0;
            cmbServerType.SetBounds(100, 12, 188, 21);
            this.Controls.Add(label);
            this.Controls.Add(cmbServerType);
            AddButtons(this, 300, 55);
        }

        public DBConnectionInfo ConnectionInfo
        {
            get { return _connectionInfo; }
        }

        /// <summary>
        /// Asks for the connection properties of the chosen server type; on OK ConnectionInfo holds
        /// them as that server's connection string, once it connects.
        /// </summary>
        public DialogResult ShowConnectionPropertiesDialog()
        {
            DBServerType serverType = (DBServerType)cmbServerType.SelectedItem;
            using (Form dlg = new Form())
            {
                dlg.Name = "dlgConnectionProperties";
                dlg.Text = serverType + " connection properties";
                dlg.ClientSize = new Size(300, 170);
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.StartPosition = FormStartPosition.CenterParent;
                TextBox txtServer = AddField(dlg, "txtServer", "Server:", 0);
                TextBox txtDatabase = AddField(dlg, "txtDatabase", "Database:", 1);
                TextBox txtUser = AddField(dlg, "txtUser", "User:", 2);
                TextBox txtPassword = AddField(dlg, "txtPassword", "Password:", 3);
                txtPassword.UseSystemPasswordChar = true;
                AddButtons(dlg, 300, 135);
                // On OK the connection is tried; the driver's message is shown and the dialog stays
                // open for the user to correct it.
                dlg.FormClosing += delegate(object sender, FormClosingEventArgs e)
                {
                    // Cancel and the close box skip the test; only OK builds and checks a
                    // connection.
                    if (dlg.DialogResult != DialogResult.OK)
                        return;
                    string server = serverType == DBServerType.MySql ? "Server=" : "Data Source=";
                    string database = serverType == DBServerType.SQLServer ? "Initial Catalog=" : "Database=";
                    string cn = server + txtServer.Text + ";";
                    // Oracle gets no database part. For example, SQL Server with server S,
                    // database Shop, user u and password p gives Data Source=S;Initial
                    // Catalog=Shop;User ID=u;Password=p;, MySQL gives Server=S;Database=Shop;… and
                    // Oracle gives Data Source=S;User ID=u;Password=p;.
                    if (serverType != DBServerType.Oracle)
                        cn += database + txtDatabase.Text + ";";
                    cn += "User ID=" + txtUser.Text + ";Password=" + txtPassword.Text + ";";
                    _connectionInfo = new DBConnectionInfo(serverType, cn);
                    string error = SchemaFactory.CanConnect(_connectionInfo);
                    // Any non-empty result from CanConnect is taken as the failure text: it is
                    // shown and the close is cancelled, so the typed values stay for correction.
                    if (error != string.Empty)
                    {
                        MessageBox.Show(dlg, error, dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                };
                // The form is owned by this dialog's owner, and the using block disposes it
                // afterwards.
                return dlg.ShowDialog(this.Owner);
            }
        }

        /// <summary>
        /// Lays out one caption and text box per row, 28 pixels apart, with the label 3 pixels
        /// below its box; row 2 puts the box at 68 and the label at 71.
        /// </summary>
        private static TextBox AddField(Form form, string name, string caption, int row)
        {
            Label label = new Label();
            label.Text = caption;
            label.SetBounds(12, 15 + row * 28, 80, 20);
            TextBox text = new TextBox();
            text.Name = name;
            text.SetBounds(100, 12 + row * 28, 188, 20);
            form.Controls.Add(label);
            form.Controls.Add(text);
            return text;
        }

        /// <summary>
        /// Right-aligns OK and Cancel from the width: at 300, OK spans 132–207 and Cancel 213–288,
        /// leaving a 12-pixel right margin. Enter and Escape press them through AcceptButton and
        /// CancelButton.
        /// </summary>
        private static void AddButtons(Form form, int width, int top)
        {
            Button ok = new Button();
            ok.Name = "btnOK";
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(width - 168, top, 75, 23);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(width - 87, top, 75, 23);
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
        }
    }
}
