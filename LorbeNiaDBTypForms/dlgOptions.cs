/*
 * Shows the program's comparison and script-generation settings as checkboxes and four colour
 * swatches, and writes them back to CommonSettings. When the form's Load event fires, every
 * control is filled from a fresh CommonSettings instance. Apply and OK both run SaveSettings,
 * which builds another instance from the controls, saves it and then reloads
 * CommonSettings.Default. The four colour buttons share SetColor, which stores the picked colour
 * in a label's BackColor until the next save. Restore Defaults resets Default and reruns the Load
 * handler to refresh the controls.
 */
namespace LorbeNia.DBTyp.Forms
{
    using Common;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using LorbeNia;

    /// <summary>
    /// Options dialog that copies every comparison and scripting setting between its controls and
    /// CommonSettings. Each setting read in dlgOptions_Load needs a matching write in SaveSettings,
    /// or that choice is lost on the next save.
    /// </summary>
    public class dlgOptions : Form
    {
        private Button btnApply;
        private Button btnCancel;
        private Button btnColorSourceModified;
        private Button btnColorTargetAdded;
        private Button btnColorTargetModified;
        /// <summary>
        /// AcceptButton maps Enter to this button, so pressing Enter saves and closes. CancelButton
        /// maps Esc to btnCancel, which closes without saving. ControlBox is false, so there is no
        /// title-bar close button; these two are the only ways out.
        /// </summary>
        private Button btnOk;
        private Button btnRestore;
        private Button buttonColorSourceAdded;
        private BindingSource bindingSourceMSSQL2Oracle;
        private BindingSource bindingSourceMSSQL2MySQL;
        private BindingSource bindingSourceOracle2MySQL;
        /// <summary>
        /// This checkbox and cbDisableForeignKeys are saved as separate flags. Nothing in this form
        /// stops both from being checked at once.
        /// </summary>
        private CheckBox cbCheckForeignKeys;
        private CheckBox cbDataColorfulKeywords;
        private CheckBox cbDataCompareHashCode;
        private CheckBox cbDataIncludeHeader;
        private CheckBox cbDataTransaction;
        private CheckBox cbDataTrimWhitespace;
        private CheckBox cbDisableForeignKeys;
        private CheckBox cbEmptyBodyFunctions;
        private CheckBox cbEmptyBodySproc;
        private CheckBox cbEmptyBodyTriggers;
        private CheckBox cbEmptyBodyViews;
        private CheckBox cbIgnoreBinary;
        private CheckBox cbIgnoreCaseSensitiveDataComparison;
        private CheckBox cbIgnoreCaseSensitiveSchemaComparison;
        private CheckBox cbIgnoreColumnOrder;
        private CheckBox cbIgnoreGuid;
        private CheckBox cbIgnoreIdentity;
        private CheckBox cbSchemaCompareHashCode;
        private CheckBox cbSchemaIgnoreCollation;
        private CheckBox cbSchemaIncludeHeader;
        private CheckBox cbSchemaTransactions;
        private CheckBox cbSchemaTrimWhitespace;
        private IContainer components;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private Label label1;
        private Label label3;
        private Label label4;
        private Label label5;
        /// <summary>
        /// The designer gives these labels fixed starting colours. The Load handler overwrites
        /// them, so changing a default colour in InitializeComponent has no visible effect.
        /// </summary>
        private Label lblColorSourceAdded;
        private Label lblColorSourceModified;
        private Label lblColorTargetAdded;
        private Label lblColorTargetModified;
        private Panel panelOptionsBottom;
        /// <summary>
        /// Holds only the General page. Both the schema and data groups sit on it.
        /// </summary>
        private TabControl tabMainOptions;
        private TabPage tabPageGeneral;

        /// <summary>
        /// The controls hold designer values until the Load event fires. Code that reads them
        /// before the form is shown gets those values, not the stored settings.
        /// </summary>
        public dlgOptions()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Same save as OK, but the dialog stays open.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Apply does not set DialogResult, so the dialog stays open. A later Cancel does not
            // undo anything saved here, because Cancel has no handler that restores the earlier
            // values.
            this.SaveSettings();
        }

        /// <summary>
        /// btnOk has DialogResult.OK, so the form closes after this handler returns. Saving must
        /// happen here, before the close.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // If Apply was pressed first, this saves the same values a second time, which is
            // harmless.
            this.SaveSettings();
        }

        /// <summary>
        /// Writes through a new CommonSettings instance rather than through CommonSettings.Default.
        /// That is why the reload at the end is needed.
        /// </summary>
        private void SaveSettings()
        {
            // The object initializer sets every property before Save runs, so one Save call
            // persists all the values together. Adding a setting means adding a line both here and
            // in dlgOptions_Load.
            new CommonSettings
            {
                // The highlight colours have no other store in this form. The label BackColor set
                // by SetColor is the value saved here.
                DataColorSourceAdded = this.lblColorSourceAdded.BackColor,
                DataColorSourceModified = this.lblColorSourceModified.BackColor,
                DataColorTargetAdded = this.lblColorTargetAdded.BackColor,
                DataColorTargetModified = this.lblColorTargetModified.BackColor,
                DataDisableForeignKeys = this.cbDisableForeignKeys.Checked,
                DataForceForeignKeysCHECK = this.cbCheckForeignKeys.Checked,
                DataIgnoreCaseSensitivity = this.cbIgnoreCaseSensitiveDataComparison.Checked,
                DataIncludeHeader = this.cbDataIncludeHeader.Checked,
                DataTransaction = this.cbDataTransaction.Checked,
                DataTrimWhitespace = this.cbDataTrimWhitespace.Checked,
                DataCompareHashCode = this.cbDataCompareHashCode.Checked,
                DataIgnoreBinary = this.cbIgnoreBinary.Checked,
                DataIgnoreGUID = this.cbIgnoreGuid.Checked,
                DataColorfullKeywords = this.cbDataColorfulKeywords.Checked,
                SchemaEmptyBodyFunctions = this.cbEmptyBodyFunctions.Checked,
                SchemaEmptyBodyStoredProcedures = 
                this.cbEmptyBodySproc.Checked,
                SchemaEmptybodyTriggers = this.cbEmptyBodyTriggers.Checked,
                SchemaEmptyBodyViews = this.cbEmptyBodyViews.Checked,
                SchemaIgnoreCaseSensitivity = 
                this.cbIgnoreCaseSensitiveSchemaComparison.Checked,
                SchemaIgnoreColumnOrder = this.cbIgnoreColumnOrder.Checked,
                SchemaIncludeHeader = this.cbSchemaIncludeHeader.Checked,
                SchemaTransaction = this.cbSchemaTransactions.Checked,
                SchemaTrimWhitespace = this.cbSchemaTrimWhitespace.Checked,
                SchemaCompareHashCode = this.cbSchemaCompareHashCode.Checked,
                SchemaIgnoreCollation = this.cbSchemaIgnoreCollation.Checked,
                SchemaIgnoreIdentity = this.cbIgnoreIdentity.Checked
            }.Save();
            // The values were saved through a separate instance, so Default is reloaded to let
            // code reading CommonSettings.Default see them.
            CommonSettings.Default.Reload();
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            // Only OK resets. Cancel or closing the message box leaves the settings untouched.
            if (MessageBox.Show("Restore default and loose all of your changes?", "Restore defaults", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Acts on the shared Default instance, not on the values currently shown in the
                // controls. Under Mono, Reset restores only the values the instance has loaded, so
                // reading one setting loads them all first. The controls then show the defaults,
                // so OK or Apply keeps them.
                object loaded = CommonSettings.Default.SchemaIncludeHeader;
                // The pre-read above must stay ahead of this call, or the Mono case it handles
                // loses its effect.
                CommonSettings.Default.Reset();
                // The Load handler ignores its sender and event arguments, so calling it directly
                // behaves the same as the Load event. It also rereads the colours, so colour picks
                // that were not yet saved are discarded.
                dlgOptions_Load(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Each colour button passes its own label to SetColor. Wiring a button to the wrong label
        /// would edit and save the wrong highlight colour with no error.
        /// </summary>
        private void buttonColorSourceAdded_Click(object sender, EventArgs e)
        {
            this.SetColor(this.lblColorSourceAdded);
        }

        private void btnColorSourceModified_Click(object sender, EventArgs e)
        {
            this.SetColor(this.lblColorSourceModified);
        }

        private void btnColorTargetModified_Click(object sender, EventArgs e)
        {
            this.SetColor(this.lblColorTargetModified);
        }

        private void btnColorTargetAdded_Click(object sender, EventArgs e)
        {
            this.SetColor(this.lblColorTargetAdded);
        }

        /// <summary>
        /// Shared by the four colour buttons. The label passed in both previews the colour and
        /// holds it until saving.
        /// </summary>
        private void SetColor(Label lbl)
        {
            // The using block disposes the colour dialog whether or not a colour was picked.
            using (ColorDialog colorDialog = new ColorDialog
            {
                AllowFullOpen = true,
                AnyColor = true
            })
            {
                // On Cancel the label keeps its previous colour, so the saved value is unchanged.
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only this line changes a swatch. Nothing is written to CommonSettings until
                    // Apply or OK runs SaveSettings.
                    lbl.BackColor = colorDialog.Color;
                }
            }
        }

        /// <summary>
        /// Runs after InitializeComponent, so the colours and check states set there are always
        /// replaced by the values read here.
        /// </summary>
        private void dlgOptions_Load(object sender, EventArgs e)
        {
            // A fresh instance is used so values come from CommonSettings rather than from the
            // designer defaults.
            CommonSettings defaultSetting = new CommonSettings();
            // No CheckedChanged or BackColorChanged handlers are wired in InitializeComponent, so
            // the order of these assignments has no side effects.
            this.lblColorSourceAdded.BackColor = defaultSetting.DataColorSourceAdded;
            this.lblColorSourceModified.BackColor = defaultSetting.DataColorSourceModified;
            this.lblColorTargetAdded.BackColor = defaultSetting.DataColorTargetAdded;
            this.lblColorTargetModified.BackColor = defaultSetting.DataColorTargetModified;
            this.cbDisableForeignKeys.Checked = defaultSetting.DataDisableForeignKeys;
            this.cbCheckForeignKeys.Checked = defaultSetting.DataForceForeignKeysCHECK;
            this.cbIgnoreCaseSensitiveDataComparison.Checked = defaultSetting.DataIgnoreCaseSensitivity;
            this.cbDataIncludeHeader.Checked = defaultSetting.DataIncludeHeader;
            this.cbDataTransaction.Checked = defaultSetting.DataTransaction;
            this.cbDataTrimWhitespace.Checked = defaultSetting.DataTrimWhitespace;
            this.cbDataCompareHashCode.Checked = defaultSetting.DataCompareHashCode;
            this.cbIgnoreBinary.Checked = defaultSetting.DataIgnoreBinary;
            this.cbIgnoreGuid.Checked = defaultSetting.DataIgnoreGUID;
            this.cbEmptyBodyFunctions.Checked = defaultSetting.SchemaEmptyBodyFunctions;
            this.cbEmptyBodySproc.Checked = defaultSetting.SchemaEmptyBodyStoredProcedures;
            this.cbEmptyBodyTriggers.Checked = defaultSetting.SchemaEmptybodyTriggers;
            this.cbEmptyBodyViews.Checked = defaultSetting.SchemaEmptyBodyViews;
            this.cbIgnoreCaseSensitiveSchemaComparison.Checked = defaultSetting.SchemaIgnoreCaseSensitivity;
            this.cbIgnoreColumnOrder.Checked = defaultSetting.SchemaIgnoreColumnOrder;
            this.cbSchemaIncludeHeader.Checked = defaultSetting.SchemaIncludeHeader;
            this.cbSchemaTransactions.Checked = defaultSetting.SchemaTransaction;
            this.cbSchemaTrimWhitespace.Checked = defaultSetting.SchemaTrimWhitespace;
            this.cbSchemaCompareHashCode.Checked = defaultSetting.SchemaCompareHashCode;
            this.cbSchemaIgnoreCollation.Checked = defaultSetting.SchemaIgnoreCollation;
            this.cbIgnoreIdentity.Checked = defaultSetting.SchemaIgnoreIdentity;
            // This flag is read last here but written among the data settings in SaveSettings. The
            // two methods pair values by property name, not by position, so reordering either list
            // is safe as long as each property still appears in both.
            this.cbDataColorfulKeywords.Checked = defaultSetting.DataColorfullKeywords;
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the BindingSources created in InitializeComponent. It is disposed
            // only on an explicit Dispose, not from the finalizer.
            if (disposing && (this.components != null))
            {
                // Disposing components also disposes the three BindingSource objects that were
                // registered with it in InitializeComponent.
                this.components.Dispose();
            }
            // Form's own Dispose releases the child controls and the form's window handle. It has
            // to run even when components is null.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout only, apart from the event hooks. Load, the four colour buttons, Restore, Apply
        /// and OK are wired here. Cancel closes only through its DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tabMainOptions = new TabControl();
            this.tabPageGeneral = new TabPage();
            this.groupBox3 = new GroupBox();
            this.cbDataColorfulKeywords = new CheckBox();
            this.cbIgnoreGuid = new CheckBox();
            this.cbIgnoreBinary = new CheckBox();
            this.cbDataCompareHashCode = new CheckBox();
            this.groupBox4 = new GroupBox();
            this.btnColorTargetAdded = new Button();
            this.btnColorTargetModified = new Button();
            this.btnColorSourceModified = new Button();
            this.buttonColorSourceAdded = new Button();
            this.lblColorTargetAdded = new Label();
            this.lblColorTargetModified = new Label();
            this.lblColorSourceModified = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.lblColorSourceAdded = new Label();
            this.label1 = new Label();
            this.cbDataTransaction = new CheckBox();
            this.cbDataIncludeHeader = new CheckBox();
            this.cbDisableForeignKeys = new CheckBox();
            this.cbCheckForeignKeys = new CheckBox();
            this.cbDataTrimWhitespace = new CheckBox();
            this.cbIgnoreCaseSensitiveDataComparison = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.cbIgnoreIdentity = new CheckBox();
            this.cbSchemaIgnoreCollation = new CheckBox();
            this.cbSchemaCompareHashCode = new CheckBox();
            this.groupBox2 = new GroupBox();
            this.cbEmptyBodyFunctions = new CheckBox();
            this.cbEmptyBodySproc = new CheckBox();
            this.cbEmptyBodyViews = new CheckBox();
            this.cbEmptyBodyTriggers = new CheckBox();
            this.cbIgnoreColumnOrder = new CheckBox();
            this.cbSchemaTransactions = new CheckBox();
            this.cbIgnoreCaseSensitiveSchemaComparison = new CheckBox();
            this.cbSchemaIncludeHeader = new CheckBox();
            this.cbSchemaTrimWhitespace = new CheckBox();
            this.bindingSourceMSSQL2Oracle = new BindingSource(this.components);
            this.bindingSourceMSSQL2MySQL = new BindingSource(this.components);
            this.bindingSourceOracle2MySQL = new BindingSource(this.components);
            this.panelOptionsBottom = new Panel();
            this.btnRestore = new Button();
            this.btnApply = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.tabMainOptions.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)this.bindingSourceMSSQL2Oracle).BeginInit();
            ((ISupportInitialize)this.bindingSourceMSSQL2MySQL).BeginInit();
            ((ISupportInitialize)this.bindingSourceOracle2MySQL).BeginInit();
            this.panelOptionsBottom.SuspendLayout();
            base.SuspendLayout();
            this.tabMainOptions.Controls.Add(this.tabPageGeneral);
            this.tabMainOptions.Location = new System.Drawing.Point(0, 0);
            this.tabMainOptions.Name = "tabMainOptions";
            this.tabMainOptions.SelectedIndex = 0;
            this.tabMainOptions.Size = new System.Drawing.Size(728, 491);
            this.tabMainOptions.TabIndex = 0;
            this.tabPageGeneral.Controls.Add(this.groupBox3);
            this.tabPageGeneral.Controls.Add(this.groupBox1);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(720, 465);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            this.groupBox3.Controls.Add(this.cbDataColorfulKeywords);
            this.groupBox3.Controls.Add(this.cbIgnoreGuid);
            this.groupBox3.Controls.Add(this.cbIgnoreBinary);
            this.groupBox3.Controls.Add(this.cbDataCompareHashCode);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Controls.Add(this.cbDataTransaction);
            this.groupBox3.Controls.Add(this.cbDataIncludeHeader);
            this.groupBox3.Controls.Add(this.cbDisableForeignKeys);
            this.groupBox3.Controls.Add(this.cbCheckForeignKeys);
            this.groupBox3.Controls.Add(this.cbDataTrimWhitespace);
            this.groupBox3.Controls.Add(this.cbIgnoreCaseSensitiveDataComparison);
            this.groupBox3.Location = new System.Drawing.Point(380, 22);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(332, 437);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Data comparison";
            this.cbDataColorfulKeywords.AutoSize = true;
            this.cbDataColorfulKeywords.Location = new System.Drawing.Point(7, 418);
            this.cbDataColorfulKeywords.Name = "cbDataColorfulKeywords";
            this.cbDataColorfulKeywords.Size = new System.Drawing.Size(132, 17);
            this.cbDataColorfulKeywords.TabIndex = 20;
            this.cbDataColorfulKeywords.Text = "Print keywords in color";
            this.cbDataColorfulKeywords.UseVisualStyleBackColor = true;
            this.cbIgnoreGuid.AutoSize = true;
            this.cbIgnoreGuid.Location = new System.Drawing.Point(7, 152);
            this.cbIgnoreGuid.Name = "cbIgnoreGuid";
            this.cbIgnoreGuid.Size = new System.Drawing.Size(86, 17);
            this.cbIgnoreGuid.TabIndex = 19;
            this.cbIgnoreGuid.Text = "Ignore GUID";
            this.cbIgnoreGuid.UseVisualStyleBackColor = true;
            this.cbIgnoreBinary.AutoSize = true;
            this.cbIgnoreBinary.Location = new System.Drawing.Point(7, 396);
            this.cbIgnoreBinary.Name = "cbIgnoreBinary";
            this.cbIgnoreBinary.Size = new System.Drawing.Size(195, 17);
            this.cbIgnoreBinary.TabIndex = 18;
            this.cbIgnoreBinary.Text = "Ignore large objects and binary data";
            this.cbIgnoreBinary.UseVisualStyleBackColor = true;
            this.cbDataCompareHashCode.AutoSize = true;
            this.cbDataCompareHashCode.Location = new System.Drawing.Point(6, 98);
            this.cbDataCompareHashCode.Name = "cbDataCompareHashCode";
            this.cbDataCompareHashCode.Size = new System.Drawing.Size(135, 17);
            this.cbDataCompareHashCode.TabIndex = 17;
            this.cbDataCompareHashCode.Text = "Hash code comparison";
            this.cbDataCompareHashCode.UseVisualStyleBackColor = true;
            this.groupBox4.Controls.Add(this.btnColorTargetAdded);
            this.groupBox4.Controls.Add(this.btnColorTargetModified);
            this.groupBox4.Controls.Add(this.btnColorSourceModified);
            this.groupBox4.Controls.Add(this.buttonColorSourceAdded);
            this.groupBox4.Controls.Add(this.lblColorTargetAdded);
            this.groupBox4.Controls.Add(this.lblColorTargetModified);
            this.groupBox4.Controls.Add(this.lblColorSourceModified);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.lblColorSourceAdded);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Location = new System.Drawing.Point(7, 176);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(314, 165);
            this.groupBox4.TabIndex = 16;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Highlight cells";
            this.btnColorTargetAdded.Location = new System.Drawing.Point(273, 121);
            this.btnColorTargetAdded.Name = "btnColorTargetAdded";
            this.btnColorTargetAdded.Size = new System.Drawing.Size(34, 21);
            this.btnColorTargetAdded.TabIndex = 11;
            this.btnColorTargetAdded.Text = "...";
            this.btnColorTargetAdded.UseVisualStyleBackColor = true;
            this.btnColorTargetAdded.Click += new System.EventHandler(this.btnColorTargetAdded_Click);
            this.btnColorTargetModified.Location = new System.Drawing.Point(273, 86);
            this.btnColorTargetModified.Name = "btnColorTargetModified";
            this.btnColorTargetModified.Size = new System.Drawing.Size(34, 21);
            this.btnColorTargetModified.TabIndex = 10;
            this.btnColorTargetModified.Text = "...";
            this.btnColorTargetModified.UseVisualStyleBackColor = true;
            this.btnColorTargetModified.Click += new System.EventHandler(this.btnColorTargetModified_Click);
            this.btnColorSourceModified.Location = new System.Drawing.Point(273, 57);
            this.btnColorSourceModified.Name = "btnColorSourceModified";
            this.btnColorSourceModified.Size = new System.Drawing.Size(34, 21);
            this.btnColorSourceModified.TabIndex = 9;
            this.btnColorSourceModified.Text = "...";
            this.btnColorSourceModified.UseVisualStyleBackColor = true;
            this.btnColorSourceModified.Click += new System.EventHandler(this.btnColorSourceModified_Click);
            this.buttonColorSourceAdded.Location = new System.Drawing.Point(273, 24);
            this.buttonColorSourceAdded.Name = "buttonColorSourceAdded";
            this.buttonColorSourceAdded.Size = new System.Drawing.Size(34, 21);
            this.buttonColorSourceAdded.TabIndex = 8;
            this.buttonColorSourceAdded.Text = "...";
            this.buttonColorSourceAdded.UseVisualStyleBackColor = true;
            this.buttonColorSourceAdded.Click += new System.EventHandler(this.buttonColorSourceAdded_Click);
            this.lblColorTargetAdded.BackColor = System.Drawing.Color.Green;
            this.lblColorTargetAdded.Location = new System.Drawing.Point(113, 121);
            this.lblColorTargetAdded.Name = "lblColorTargetAdded";
            this.lblColorTargetAdded.Size = new System.Drawing.Size(154, 21);
            this.lblColorTargetAdded.TabIndex = 7;
            this.lblColorTargetModified.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
            this.lblColorTargetModified.Location = new System.Drawing.Point(113, 86);
            this.lblColorTargetModified.Name = "lblColorTargetModified";
            this.lblColorTargetModified.Size = new System.Drawing.Size(154, 21);
            this.lblColorTargetModified.TabIndex = 6;
            this.lblColorSourceModified.BackColor = System.Drawing.Color.FromArgb(255, 128, 255);
            this.lblColorSourceModified.Location = new System.Drawing.Point(113, 57);
            this.lblColorSourceModified.Name = "lblColorSourceModified";
            this.lblColorSourceModified.Size = new System.Drawing.Size(154, 21);
            this.lblColorSourceModified.TabIndex = 5;
            this.label5.Location = new System.Drawing.Point(7, 121);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 23);
            this.label5.TabIndex = 4;
            this.label5.Text = "Added on target";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.Location = new System.Drawing.Point(7, 86);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 23);
            this.label4.TabIndex = 3;
            this.label4.Text = "Modified on target";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label3.Location = new System.Drawing.Point(7, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 23);
            this.label3.TabIndex = 2;
            this.label3.Text = "Modified on source";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblColorSourceAdded.BackColor = System.Drawing.Color.Purple;
            this.lblColorSourceAdded.Location = new System.Drawing.Point(113, 24);
            this.lblColorSourceAdded.Name = "lblColorSourceAdded";
            this.lblColorSourceAdded.Size = new System.Drawing.Size(154, 21);
            this.lblColorSourceAdded.TabIndex = 1;
            this.label1.Location = new System.Drawing.Point(7, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Added on source";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbDataTransaction.AutoSize = true;
            this.cbDataTransaction.Location = new System.Drawing.Point(6, 44);
            this.cbDataTransaction.Name = "cbDataTransaction";
            this.cbDataTransaction.Size = new System.Drawing.Size(173, 17);
            this.cbDataTransaction.TabIndex = 11;
            this.cbDataTransaction.Text = "Use transactions in SQL scripts";
            this.cbDataTransaction.UseVisualStyleBackColor = true;
            this.cbDataIncludeHeader.AutoSize = true;
            this.cbDataIncludeHeader.Location = new System.Drawing.Point(6, 19);
            this.cbDataIncludeHeader.Name = "cbDataIncludeHeader";
            this.cbDataIncludeHeader.Size = new System.Drawing.Size(268, 17);
            this.cbDataIncludeHeader.TabIndex = 10;
            this.cbDataIncludeHeader.Text = "Show comment header in SQL sychronization script";
            this.cbDataIncludeHeader.UseVisualStyleBackColor = true;
            this.cbDisableForeignKeys.AutoSize = true;
            this.cbDisableForeignKeys.Location = new System.Drawing.Point(7, 350);
            this.cbDisableForeignKeys.Name = "cbDisableForeignKeys";
            this.cbDisableForeignKeys.Size = new System.Drawing.Size(121, 17);
            this.cbDisableForeignKeys.TabIndex = 12;
            this.cbDisableForeignKeys.Text = "Disable foreign keys";
            this.cbDisableForeignKeys.UseVisualStyleBackColor = true;
            this.cbCheckForeignKeys.AutoSize = true;
            this.cbCheckForeignKeys.Location = new System.Drawing.Point(7, 373);
            this.cbCheckForeignKeys.Name = "cbCheckForeignKeys";
            this.cbCheckForeignKeys.Size = new System.Drawing.Size(315, 17);
            this.cbCheckForeignKeys.TabIndex = 13;
            this.cbCheckForeignKeys.Text = "Force foreign keys to be enabled with CHECK on SQL Server";
            this.cbCheckForeignKeys.UseVisualStyleBackColor = true;
            this.cbDataTrimWhitespace.AutoSize = true;
            this.cbDataTrimWhitespace.Location = new System.Drawing.Point(6, 126);
            this.cbDataTrimWhitespace.Name = "cbDataTrimWhitespace";
            this.cbDataTrimWhitespace.Size = new System.Drawing.Size(108, 17);
            this.cbDataTrimWhitespace.TabIndex = 15;
            this.cbDataTrimWhitespace.Text = "Trim whitespaces";
            this.cbDataTrimWhitespace.UseVisualStyleBackColor = true;
            this.cbIgnoreCaseSensitiveDataComparison.AutoSize = true;
            this.cbIgnoreCaseSensitiveDataComparison.Location = new System.Drawing.Point(6, 71);
            this.cbIgnoreCaseSensitiveDataComparison.Name = "cbIgnoreCaseSensitiveDataComparison";
            this.cbIgnoreCaseSensitiveDataComparison.Size = new System.Drawing.Size(130, 17);
            this.cbIgnoreCaseSensitiveDataComparison.TabIndex = 14;
            this.cbIgnoreCaseSensitiveDataComparison.Text = "Ignore case sensitivity";
            this.cbIgnoreCaseSensitiveDataComparison.UseVisualStyleBackColor = true;
            this.groupBox1.Controls.Add(this.cbIgnoreIdentity);
            this.groupBox1.Controls.Add(this.cbSchemaIgnoreCollation);
            this.groupBox1.Controls.Add(this.cbSchemaCompareHashCode);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.cbIgnoreColumnOrder);
            this.groupBox1.Controls.Add(this.cbSchemaTransactions);
            this.groupBox1.Controls.Add(this.cbIgnoreCaseSensitiveSchemaComparison);
            this.groupBox1.Controls.Add(this.cbSchemaIncludeHeader);
            this.groupBox1.Controls.Add(this.cbSchemaTrimWhitespace);
            this.groupBox1.Location = new System.Drawing.Point(8, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(366, 439);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Schema comparison";
            this.cbIgnoreIdentity.AutoSize = true;
            this.cbIgnoreIdentity.Location = new System.Drawing.Point(6, 373);
            this.cbIgnoreIdentity.Name = "cbIgnoreIdentity";
            this.cbIgnoreIdentity.Size = new System.Drawing.Size(188, 17);
            this.cbIgnoreIdentity.TabIndex = 17;
            this.cbIgnoreIdentity.Text = "Ignore auto increment (IDENTITY)";
            this.cbIgnoreIdentity.UseVisualStyleBackColor = true;
            this.cbSchemaIgnoreCollation.AutoSize = true;
            this.cbSchemaIgnoreCollation.Location = new System.Drawing.Point(6, 350);
            this.cbSchemaIgnoreCollation.Name = "cbSchemaIgnoreCollation";
            this.cbSchemaIgnoreCollation.Size = new System.Drawing.Size(98, 17);
            this.cbSchemaIgnoreCollation.TabIndex = 16;
            this.cbSchemaIgnoreCollation.Text = "Ignore collation";
            this.cbSchemaIgnoreCollation.UseVisualStyleBackColor = true;
            this.cbSchemaCompareHashCode.AutoSize = true;
            this.cbSchemaCompareHashCode.Location = new System.Drawing.Point(6, 98);
            this.cbSchemaCompareHashCode.Name = "cbSchemaCompareHashCode";
            this.cbSchemaCompareHashCode.Size = new System.Drawing.Size(135, 17);
            this.cbSchemaCompareHashCode.TabIndex = 15;
            this.cbSchemaCompareHashCode.Text = "Hash code comparison";
            this.cbSchemaCompareHashCode.UseVisualStyleBackColor = true;
            this.groupBox2.Controls.Add(this.cbEmptyBodyFunctions);
            this.groupBox2.Controls.Add(this.cbEmptyBodySproc);
            this.groupBox2.Controls.Add(this.cbEmptyBodyViews);
            this.groupBox2.Controls.Add(this.cbEmptyBodyTriggers);
            this.groupBox2.Location = new System.Drawing.Point(7, 176);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(353, 165);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Do not generate script for CROSS DBMS comparisons for:";
            this.cbEmptyBodyFunctions.AutoSize = true;
            this.cbEmptyBodyFunctions.Location = new System.Drawing.Point(6, 50);
            this.cbEmptyBodyFunctions.Name = "cbEmptyBodyFunctions";
            this.cbEmptyBodyFunctions.Size = new System.Drawing.Size(72, 17);
            this.cbEmptyBodyFunctions.TabIndex = 7;
            this.cbEmptyBodyFunctions.Text = "Functions";
            this.cbEmptyBodyFunctions.UseVisualStyleBackColor = true;
            this.cbEmptyBodySproc.AutoSize = true;
            this.cbEmptyBodySproc.Location = new System.Drawing.Point(6, 23);
            this.cbEmptyBodySproc.Name = "cbEmptyBodySproc";
            this.cbEmptyBodySproc.Size = new System.Drawing.Size(114, 17);
            this.cbEmptyBodySproc.TabIndex = 6;
            this.cbEmptyBodySproc.Text = "Stored Procedures";
            this.cbEmptyBodySproc.UseVisualStyleBackColor = true;
            this.cbEmptyBodyViews.AutoSize = true;
            this.cbEmptyBodyViews.Location = new System.Drawing.Point(6, 79);
            this.cbEmptyBodyViews.Name = "cbEmptyBodyViews";
            this.cbEmptyBodyViews.Size = new System.Drawing.Size(54, 17);
            this.cbEmptyBodyViews.TabIndex = 8;
            this.cbEmptyBodyViews.Text = "Views";
            this.cbEmptyBodyViews.UseVisualStyleBackColor = true;
            this.cbEmptyBodyTriggers.AutoSize = true;
            this.cbEmptyBodyTriggers.Location = new System.Drawing.Point(6, 107);
            this.cbEmptyBodyTriggers.Name = "cbEmptyBodyTriggers";
            this.cbEmptyBodyTriggers.Size = new System.Drawing.Size(64, 17);
            this.cbEmptyBodyTriggers.TabIndex = 9;
            this.cbEmptyBodyTriggers.Text = "Triggers";
            this.cbEmptyBodyTriggers.UseVisualStyleBackColor = true;
            this.cbIgnoreColumnOrder.AutoSize = true;
            this.cbIgnoreColumnOrder.Location = new System.Drawing.Point(6, 152);
            this.cbIgnoreColumnOrder.Name = "cbIgnoreColumnOrder";
            this.cbIgnoreColumnOrder.Size = new System.Drawing.Size(120, 17);
            this.cbIgnoreColumnOrder.TabIndex = 5;
            this.cbIgnoreColumnOrder.Text = "Ignore column order";
            this.cbIgnoreColumnOrder.UseVisualStyleBackColor = true;
            this.cbSchemaTransactions.AutoSize = true;
            this.cbSchemaTransactions.Location = new System.Drawing.Point(6, 44);
            this.cbSchemaTransactions.Name = "cbSchemaTransactions";
            this.cbSchemaTransactions.Size = new System.Drawing.Size(173, 17);
            this.cbSchemaTransactions.TabIndex = 2;
            this.cbSchemaTransactions.Text = "Use transactions in SQL scripts";
            this.cbSchemaTransactions.UseVisualStyleBackColor = true;
            this.cbIgnoreCaseSensitiveSchemaComparison.AutoSize = true;
            this.cbIgnoreCaseSensitiveSchemaComparison.Location = new System.Drawing.Point(6, 71);
            this.cbIgnoreCaseSensitiveSchemaComparison.Name = "cbIgnoreCaseSensitiveSchemaComparison";
            this.cbIgnoreCaseSensitiveSchemaComparison.Size = new System.Drawing.Size(130, 17);
            this.cbIgnoreCaseSensitiveSchemaComparison.TabIndex = 3;
            this.cbIgnoreCaseSensitiveSchemaComparison.Text = "Ignore case sensitivity";
            this.cbIgnoreCaseSensitiveSchemaComparison.UseVisualStyleBackColor = true;
            this.cbSchemaIncludeHeader.AutoSize = true;
            this.cbSchemaIncludeHeader.Location = new System.Drawing.Point(6, 19);
            this.cbSchemaIncludeHeader.Name = "cbSchemaIncludeHeader";
            this.cbSchemaIncludeHeader.Size = new System.Drawing.Size(268, 17);
            this.cbSchemaIncludeHeader.TabIndex = 1;
            this.cbSchemaIncludeHeader.Text = "Show comment header in SQL sychronization script";
            this.cbSchemaIncludeHeader.UseVisualStyleBackColor = true;
            this.cbSchemaTrimWhitespace.AutoSize = true;
            this.cbSchemaTrimWhitespace.Location = new System.Drawing.Point(6, 126);
            this.cbSchemaTrimWhitespace.Name = "cbSchemaTrimWhitespace";
            this.cbSchemaTrimWhitespace.Size = new System.Drawing.Size(108, 17);
            this.cbSchemaTrimWhitespace.TabIndex = 4;
            this.cbSchemaTrimWhitespace.Text = "Trim whitespaces";
            this.cbSchemaTrimWhitespace.UseVisualStyleBackColor = true;
            this.panelOptionsBottom.Controls.Add(this.btnRestore);
            this.panelOptionsBottom.Controls.Add(this.btnApply);
            this.panelOptionsBottom.Controls.Add(this.btnOk);
            this.panelOptionsBottom.Controls.Add(this.btnCancel);
            this.panelOptionsBottom.Dock = DockStyle.Bottom;
            this.panelOptionsBottom.Location = new System.Drawing.Point(0, 493);
            this.panelOptionsBottom.Name = "panelOptionsBottom";
            this.panelOptionsBottom.Size = new System.Drawing.Size(728, 56);
            this.panelOptionsBottom.TabIndex = 1;
            this.btnRestore.Location = new System.Drawing.Point(12, 21);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(100, 23);
            this.btnRestore.TabIndex = 16;
            this.btnRestore.Text = "Restore Defaults";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            this.btnApply.Location = new System.Drawing.Point(475, 21);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 17;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(560, 21);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 18;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(641, 21);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.btnOk;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new System.Drawing.Size(728, 549);
            base.ControlBox = false;
            base.Controls.Add(this.panelOptionsBottom);
            base.Controls.Add(this.tabMainOptions);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "dlgOptions";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
            base.Load += new System.EventHandler(this.dlgOptions_Load);
            this.tabMainOptions.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)this.bindingSourceMSSQL2Oracle).EndInit();
            ((ISupportInitialize)this.bindingSourceMSSQL2MySQL).EndInit();
            ((ISupportInitialize)this.bindingSourceOracle2MySQL).EndInit();
            this.panelOptionsBottom.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
