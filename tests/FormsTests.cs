/*
 * Drives the application's Windows Forms dialogs from test code against a live MariaDB. Ui finds
 * controls by name anywhere in a control tree, clicks buttons and pumps the message loop. Its
 * Answering method lets a UI-thread timer fill in and close modal dialogs while the calling code
 * is blocked inside them. Each FormsTests test builds its databases through MariaDb, walks a form
 * (the sync wizard, the connection and options dialogs, the tree builders, the main window), then
 * checks control state or the resulting database. On each tick the responders are tried in order,
 * so a responder must return false for any form it does not handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Clearly;
using Common;
using CristiPotlog.Controls;
using DBTyp2.Controls;
using LorbeNia.DBTyp.Forms;
using MideNor;
using VALRETECControls;
using VALRETECFactory;
using Xunit;
using WeifenLuo.WinFormsUI.Docking;
using Timer = System.Windows.Forms.Timer;

namespace Tests
{
    /// <summary>
    /// Drives forms from code under Xvfb: modal dialogs are answered by responders as they open.
    /// </summary>
    internal static class Ui
    {
        internal static T Find<T>(Control root, string name) where T : Control
        {
            // Searches every nested control. Indexing throws if no control has the name, and the
            // cast throws if the first match is not a T.
            return (T)root.Controls.Find(name, true)[0];
        }

        internal static void Click(Control root, string name)
        {
            Find<Button>(root, name).PerformClick();
            // Processes the messages the click queued, so the form's handlers have run and its
            // controls are updated before the caller asserts.
            Application.DoEvents();
        }

        internal static void WaitFor(Func<bool> condition)
        {
            // Polls for up to 60 seconds, pumping queued UI messages every 20 ms. The final
            // assertion evaluates the condition once more, so a timeout fails the test instead of
            // hanging it.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// Runs act while a timer offers every newly opened form to the responders; the first that
        /// returns true has answered it.
        /// </summary>
        internal static void Answering(Action act, params Func<Form, bool>[] responders)
        {
            // Answered forms are skipped on later ticks. A responder that returns false leaves its
            // form to be offered again, which the connection test uses to fill the same dialog
            // twice.
            HashSet<Form> answered = new HashSet<Form>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                // A Windows Forms timer ticks on the UI thread, also inside a modal dialog's own
                // message loop. That is how a dialog opened by act is reached while act is still
                // blocked in it.
                timer.Tick += delegate
                {
                    // ToArray takes a snapshot because a responder may close a form and so change
                    // Application.OpenForms during the loop. Hidden forms are skipped.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        if (form.Visible && !answered.Contains(form) && responders.Any(r => r(form)))
                            answered.Add(form);
                };
                timer.Start();
                // Disposing the timer once act returns stops the ticks, so no responder runs after
                // Answering ends.
                act();
            }
        }
    }

    public class FormsTests
    {
        [Fact]
        public void WizardComparesAndSynchronizesTwoMySqlDatabases()
        {
            MariaDb.Create("dbtyp_wiz_src", SchemaCompareTests.Source);
            DBConnectionInfo dst = MariaDb.Create("dbtyp_wiz_dst", "CREATE TABLE customer (id INT NOT NULL PRIMARY KEY, name VARCHAR(10) NOT NULL);");
            // The properties responder takes one name per dialog, so the first connection set gets
            // the source and the second gets the target. btnServer1 must therefore be clicked
            // before btnServer2.
            Queue<string> databases = new Queue<string>(new[] { "dbtyp_wiz_src", "dbtyp_wiz_dst" });
            string script = null;
            // Picks MySql as the server type. The properties dialog that follows is handled by the
            // next responder.
            Func<Form, bool> serverType = f =>
            {
                if (!(f is dlgNewConnection)) return false;
                Ui.Find<ComboBox>(f, "cmbServerType").SelectedItem = DBServerType.MySql;
                Ui.Click(f, "btnOK");
                return true;
            };
            Func<Form, bool> properties = f =>
            {
                if (f.Name != "dlgConnectionProperties") return false;
                Ui.Find<TextBox>(f, "txtServer").Text = "127.0.0.1";
                Ui.Find<TextBox>(f, "txtDatabase").Text = databases.Dequeue();
                // User and password are both dbtyp, matching MariaDb.Server.
                Ui.Find<TextBox>(f, "txtUser").Text = Ui.Find<TextBox>(f, "txtPassword").Text = "dbtyp";
                Ui.Click(f, "btnOK");
                return true;
            };
            Func<Form, bool> viewScript = f =>
            {
                if (!(f is dlgWizViewScript)) return false;
                script = Ui.Find<SQLTextBox>(f, "txtScript").Text;
                f.Close();
                return true;
            };

            using (dlgWiz wiz = new dlgWiz())
            {
                wiz.Show();
                Application.DoEvents();
                Wizard wizard = Ui.Find<Wizard>(wiz, "wizardSchemaSync");
                Ui.Click(wizard, "btnNext");
                // Next stays disabled on the server page until both connections are set.
                Assert.False(wizard.NextEnabled);
                Ui.Answering(() => { Ui.Click(wiz, "btnServer1"); Ui.Click(wiz, "btnServer2"); }, serverType, properties);
                Assert.Equal("dbtyp_wiz_dst", Ui.Find<Label>(wiz, "lblDB2").Text);
                Assert.True(wizard.NextEnabled);
                // A target that can no longer be read is reported on the comparing page.
                MariaDb.Run(MariaDb.Server, "DROP DATABASE dbtyp_wiz_dst");
                // Clearing the pools makes the next comparison open a new connection, so it runs
                // into the dropped database.
                MySql.Data.MySqlClient.MySqlConnection.ClearAllPools();
                Ui.Click(wizard, "btnNext");
                Ui.Click(wizard, "btnNext");
                // The failure is awaited by polling the comparing label until it names the missing
                // database.
                Ui.WaitFor(() => Ui.Find<Label>(wiz, "lblComparing").Text.Contains("dbtyp_wiz_dst"));
                Assert.False(wizard.NextEnabled);
                MariaDb.Create("dbtyp_wiz_dst", "CREATE TABLE customer (id INT NOT NULL PRIMARY KEY, name VARCHAR(10) NOT NULL);");
                // With the target recreated, going back and forward again reruns the comparison,
                // which this time ends with Next enabled.
                Ui.Click(wizard, "btnBack");
                Ui.Click(wizard, "btnNext");
                Ui.WaitFor(() => wizard.NextEnabled);
                Assert.Equal("Comparing finished", Ui.Find<Label>(wiz, "lblComparing").Text);
                Ui.Click(wizard, "btnNext");
                Assert.Equal("dbtyp_wiz_src", Ui.Find<Label>(wiz, "lblSourceDB").Text);
                Ui.Answering(() => Ui.Click(wiz, "btnViewScript"), viewScript);
                Assert.Contains("CREATE TABLE `orders` (", script);
                // The script shown in the view dialog must hold no RTF \par marker.
                Assert.DoesNotContain(@"\par", script);
                Ui.Click(wizard, "btnNext");
                // Read right after Next: Next counts as enabled only if synchronization has
                // already finished, so it stays disabled while synchronization runs.
                Assert.Equal(Ui.Find<Label>(wiz, "lblSyncMessage").Text == "Synchronization finished", wizard.NextEnabled);
                Ui.WaitFor(() => Ui.Find<Label>(wiz, "lblSyncMessage").Text == "Synchronization finished");
                Assert.True(wizard.NextEnabled);
                Ui.Click(wizard, "btnNext");
                Ui.Click(wizard, "btnCancel");
                // The wizard is expected to report OK after the final page, even though it is left
                // through btnCancel.
                Assert.Equal(DialogResult.OK, wiz.DialogResult);
            }
            // The target is checked for the source schema's tables, the name column widened from
            // the original varchar(10), the ix_orders_total index, both routines and the foreign
            // key.
            Assert.Equal("big_orders,customer,orders", MariaDb.Scalar(dst, "SELECT GROUP_CONCAT(TABLE_NAME ORDER BY TABLE_NAME) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()"));
            Assert.Equal("varchar(40)", MariaDb.Scalar(dst, "SELECT COLUMN_TYPE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'customer' AND COLUMN_NAME = 'name'"));
            Assert.Equal("ix_orders_total", MariaDb.Scalar(dst, "SELECT GROUP_CONCAT(DISTINCT INDEX_NAME) FROM information_schema.STATISTICS WHERE TABLE_SCHEMA = DATABASE() AND INDEX_NAME = 'ix_orders_total'"));
            Assert.Equal("order_count,touch_customer", MariaDb.Scalar(dst, "SELECT GROUP_CONCAT(ROUTINE_NAME ORDER BY ROUTINE_NAME) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE()"));
            Assert.Equal("fk_orders_customer", MariaDb.Scalar(dst, "SELECT CONSTRAINT_NAME FROM information_schema.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_SCHEMA = DATABASE()"));
        }

        [Fact]
        public void ConnectionDialogShowsTheDriversRefusalAndStaysOpen()
        {
            MariaDb.Create("dbtyp_conn", null);
            List<string> boxes = new List<string>();
            // The first password is refused and the second accepted. tries counts how often the
            // properties dialog has been filled and indexes this array.
            string[] passwords = { "wrong", "dbtyp" };
            int tries = 0;
            using (dlgNewConnection dlg = new dlgNewConnection())
            {
                Ui.Find<ComboBox>(dlg, "cmbServerType").SelectedItem = DBServerType.MySql;
                DialogResult result = DialogResult.None;
                // The properties dialog is answered again once the refusal's message box is closed.
                Ui.Answering(() => result = dlg.ShowConnectionPropertiesDialog(), f =>
                {
                    // Fills the dialog only once every earlier try has produced a message box, so
                    // the second fill waits until the refusal has been answered. On the first tick
                    // tries is 0 and boxes is empty.
                    if (f.Name != "dlgConnectionProperties" || boxes.Count < tries) return false;
                    Ui.Find<TextBox>(f, "txtServer").Text = "127.0.0.1";
                    Ui.Find<TextBox>(f, "txtDatabase").Text = "dbtyp_conn";
                    Ui.Find<TextBox>(f, "txtUser").Text = "dbtyp";
                    Ui.Find<TextBox>(f, "txtPassword").Text = passwords[tries++];
                    // The OK click is posted instead of made here, so the tick handler returns
                    // before the refusal's message box starts its own modal loop.
                    f.BeginInvoke((Action)delegate { Ui.Click(f, "btnOK"); });
                    // After the wrong password this returns false, which keeps the dialog
                    // unanswered and offered again. With the second password tries reaches 2 and
                    // the dialog counts as answered.
                    return tries == passwords.Length;
                }, f =>
                {
                    // Any other form with an OK button, such as the refusal's message box, has its
                    // caption recorded and is closed.
                    Button ok = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                    if (f.Name == "dlgConnectionProperties" || ok == null) return false;
                    boxes.Add(f.Text);
                    ok.PerformClick();
                    return true;
                });
                // A single message box, titled after the properties dialog, shows that only the
                // wrong password was refused.
                Assert.Equal(new[] { "MySql connection properties" }, boxes);
                Assert.Equal(DialogResult.OK, result);
                Assert.Contains("Password=dbtyp;", dlg.ConnectionInfo.connectionString);
            }
            Assert.Contains("Access denied", SchemaFactory.CanConnect(new DBConnectionInfo(DBServerType.MySql, MariaDb.Server.Replace("Password=dbtyp", "Password=wrong"))));
        }

        static bool Checked(string name)
        {
            // A freshly created options dialog is used, so the check box shows the stored setting
            // rather than the state of the dialog that changed it. It is shown and pumped before
            // reading and disposed afterwards.
            using (dlgOptions options = new dlgOptions())
            {
                options.Show();
                Application.DoEvents();
                return Ui.Find<CheckBox>(options, name).Checked;
            }
        }

        [Fact]
        public void OptionsDialogSavesAndRestoresTheDefaults()
        {
            // The expected defaults are parsed from the settings properties' declared default
            // strings, so the test does not depend on what an earlier run saved.
            bool triggers = bool.Parse((string)CommonSettings.Default.Properties["SchemaEmptybodyTriggers"].DefaultValue);
            bool views = bool.Parse((string)CommonSettings.Default.Properties["SchemaEmptyBodyViews"].DefaultValue);
            using (dlgOptions options = new dlgOptions())
            {
                options.Show();
                Application.DoEvents();
                // Triggers is changed and committed with Apply, and views with Ok, so both save
                // paths are checked.
                Ui.Find<CheckBox>(options, "cbEmptyBodyTriggers").Checked = !triggers;
                Ui.Click(options, "btnApply");
                Ui.Find<CheckBox>(options, "cbEmptyBodyViews").Checked = !views;
                Ui.Click(options, "btnOk");
            }
            Assert.Equal(!triggers, Checked("cbEmptyBodyTriggers"));
            Assert.Equal(!views, Checked("cbEmptyBodyViews"));

            using (dlgOptions options = new dlgOptions())
            {
                options.Show();
                Application.DoEvents();
                // Restore asks for confirmation in a second form. The responder clicks that form's
                // OK button and leaves the options dialog itself alone.
                Ui.Answering(() => Ui.Click(options, "btnRestore"), f =>
                {
                    Button ok = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                    if (f is dlgOptions || ok == null) return false;
                    ok.PerformClick();
                    return true;
                });
                Ui.Click(options, "btnOk");
            }
            // A new settings instance reads the stored values, showing that Restore followed by Ok
            // saved the defaults instead of only resetting the controls.
            CommonSettings fresh = new CommonSettings();
            Assert.Equal(triggers, fresh.SchemaEmptybodyTriggers);
            Assert.Equal(views, fresh.SchemaEmptyBodyViews);
        }

        /// <summary>
        /// The source and target schemas of the schema comparison tests, read and compared.
        /// </summary>
        static DatabaseSchema Compared(string name, out DatabaseSchema dst)
        {
            SchemaFactory factory = new SchemaFactory();
            DatabaseSchema src = factory.GetDatabaseSchema(MariaDb.Create(name + "_src", SchemaCompareTests.Source));
            dst = factory.GetDatabaseSchema(MariaDb.Create(name + "_dst", SchemaCompareTests.Target));
            foreach (DatabaseSchema db in new[] { src, dst })
            {
                // All three compare flags are set on both schemas before Initialize. CompareTo
                // then runs from the source against the target, and callers read the result from
                // src.
                db.CompareTables = db.CompareViews = db.CompareIndexes = true;
                db.Initialize();
            }
            src.CompareTo(dst);
            return src;
        }

        [Fact]
        public void FillTreeShowsComparedSchemasByStateAndDependencies()
        {
            DatabaseSchema dst;
            DatabaseSchema src = Compared("dbtyp_tree", out dst);
            TreeView tree = new TreeView();
            // Tree node colors reflect each table's compare state. orders and customer are
            // expected to be in different states and therefore get different colors.
            GUIHelper.FillTree(tree, src, true, new ViewFilter(true, true, true), true, ScriptMode.MYSQL2MYSQL);
            Assert.Equal(new[] { "Tables", "Views", "Stored Procedures", "Functions", "Triggers" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            TreeNode orders = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "orders");
            TreeNode customer = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "customer");
            Assert.Equal(Color.Red, orders.ForeColor);
            Assert.Equal(Color.Blue, customer.ForeColor);
            // Each node's Tag is the schema object itself, the same instance as in src.
            Assert.Same(src.Tables.Single(t => t.Name == "orders"), orders.Tag);
            // Constraints sit two levels below the table node, under a grouping node.
            Assert.Contains(orders.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()), n => n.Text == "fk_orders_customer");
            Assert.Equal("big_orders", tree.Nodes[1].Nodes[0].Text);

            DependencyLookup dep = new DependencyLookup();
            dep.Tables.Add(new Table("orders"));
            dep.Function.Add(new Function("order_count"));
            // The dependency overload replaces the earlier nodes instead of adding to them, so the
            // count is 6 and not 11. It turns check boxes off and puts functions in the fourth
            // category with the function icon.
            GUIHelper.FillTree(tree, dep);
            Assert.False(tree.CheckBoxes);
            Assert.Equal(6, tree.Nodes.Count);
            Assert.Equal("orders", tree.Nodes[0].Nodes[0].Text);
            Assert.Equal("order_count", tree.Nodes[3].Nodes[0].Text);
            Assert.Equal((int)Images.FunctionIcon, tree.Nodes[3].Nodes[0].ImageIndex);
        }

        [Fact]
        public void ControlsFindByPathAndBrowseForObjects()
        {
            DBTreeView tree = new DBTreeView();
            TreeNode tables = tree.Nodes.Add("Tables");
            Table orders = new Table("orders");
            tables.Nodes.Add("orders").Tag = orders;
            tables.Nodes.Add("script").Tag = "SELECT 1";
            // A path joins node texts with the tree's PathSeparator unless a separator is passed
            // explicitly.
            Assert.Same(tables.Nodes[0], tree.GetNodeByPath("Tables" + tree.PathSeparator + "orders"));
            Assert.Same(tables.Nodes[0], tree.GetNodeByPath("Tables|orders", "|"));
            Assert.Null(tree.GetNodeByPath("Tables|missing", "|"));
            // GetSQLTagByPath returns the node's Tag object and GetSQLScriptByPath returns a
            // string Tag. A node with no Tag, like the category node, gives null for both.
            Assert.Same(orders, tree.GetSQLTagByPath("Tables|orders", "|"));
            Assert.Equal("SELECT 1", tree.GetSQLScriptByPath("Tables|script", "|"));
            Assert.Null(tree.GetSQLTagByPath("Tables", "|"));
            Assert.Null(tree.GetSQLScriptByPath("Tables", "|"));

            using (Form host = new Form())
            {
                ListBoxEx list = new ListBoxEx();
                host.Controls.Add(list);
                host.Show();
                // ListBoxEx is expected to host exactly one PListBox among its child controls.
                PListBox box = list.Controls.OfType<PListBox>().Single();
                // Row 2 is expected to browse for stored procedures.
                box.SelectedIndex = 2;
                DBObjectType? asked = null;
                Ui.Answering(() => box.btnBrowse.PerformClick(), f =>
                {
                    dlgDBObjectSelection dlg = f as dlgDBObjectSelection;
                    if (dlg == null) return false;
                    asked = dlg.ObjectType;
                    dlg.Close();
                    return true;
                });
                Assert.Equal(DBObjectType.PROCEDURES, asked);

                // A checked row keeps its check when moved; a blank row has nothing to browse.
                box.SetItemChecked(2, true);
                box.MoveSelectedUp();
                // Moving the checked row 2 up leaves the check on index 1.
                Assert.Equal(new[] { 1 }, box.CheckedIndices.Cast<int>().ToArray());
                box.NewItem();
                // This click is made outside Answering, so a modal dialog opened here would block
                // the test.
                box.btnBrowse.PerformClick();
            }
        }
        [Fact]
        public void MainWindowShowsTheSchemaComparisonSavesItsScriptAndOpensTheWizardAndOptions()
        {
            DatabaseSchema dst;
            DatabaseSchema src = Compared("dbtyp_doc", out dst);
            string file = Path.Combine(Path.GetTempPath(), "dbtyp_doc_script.sql");
            // The file is deleted first so that a script left by an earlier run cannot satisfy the
            // check.
            File.Delete(file);
            using (VALRETECMainForm main = new VALRETECMainForm())
            {
                main.Show();
                Application.DoEvents();
                ToolStrip toolStrip = Ui.Find<ToolStrip>(main, "toolStrip");
                // Save is hidden while no document is open.
                Assert.False(toolStrip.Items["btnSave"].Available);

                DBSchemaCompare doc = new DBSchemaCompare();
                doc.Show(Ui.Find<DockPanel>(main, "dockPanel"), DockState.Document);
                // The compared schemas are loaded directly rather than through the wizard.
                doc.LoadExternal(src, dst);
                doc.Activate();
                Application.DoEvents();
                Assert.Equal(1, main.ActiveDocumentsCount);
                TreeNode tables = Ui.Find<TreeView>(doc, "tree").Nodes[0];
                Assert.Contains(tables.Nodes.Cast<TreeNode>(), n => n.Text == "orders" && n.ForeColor == Color.Red);
                Assert.True(toolStrip.Items["btnSave"].Available);
                Ui.Answering(() => toolStrip.Items["btnSave"].PerformClick(), f =>
                {
                    Button save = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save");
                    if (save == null) return false;
                    // The file name box is the plain ComboBox, not a derived type, with an
                    // editable drop-down. This tells it apart from the save dialog's other combo
                    // boxes.
                    f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    save.PerformClick();
                    return true;
                });
                // The saved text goes through CoreTests.Plain before matching. The expected text
                // has two spaces after CREATE TABLE.
                Assert.Contains("CREATE TABLE  `orders`", CoreTests.Plain(File.ReadAllText(file)));

                doc.Close();
                Application.DoEvents();
                // Closing the only document hides Save again.
                Assert.False(toolStrip.Items["btnSave"].Available);
                List<Type> opened = new List<Type>();
                // One responder serves both buttons and records, in order, which dialog each click
                // opened.
                Func<Form, bool> close = f =>
                {
                    if (!(f is dlgWiz || f is dlgOptions)) return false;
                    opened.Add(f.GetType());
                    f.Close();
                    return true;
                };
                Ui.Answering(() => toolStrip.Items["btnNewSchemaComparison"].PerformClick(), close);
                Ui.Answering(() => toolStrip.Items["btnOptions"].PerformClick(), close);
                Assert.Equal(new[] { typeof(dlgWiz), typeof(dlgOptions) }, opened);
            }
        }
    }
}
