/*
 * Runs a seven-page wizard that takes two database connections, reads and compares their schemas
 * off the UI thread, and can then run the synchronization statements against one of them. Each
 * server button shows the connection dialogs and, when a connection string comes back, builds a
 * schema object into db1 or db2. The page-change handler drives the rest. Entering the comparing
 * page starts CompareDBSchema through a delegate BeginInvoke, and entering the syncing page starts
 * SyncDBSchema the same way. Progress and errors return to the controls through the form's
 * BeginInvoke. db1, db2, the sync pair and the direction counter are shared by the handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using MideNor;
using VALRETECControls;
using VALRETECFactory;
using BDockControl=WeifenLuo.WinFormsUI.Docking;
using Clearly;

namespace LorbeNia.DBTyp.Forms
{
	/// <summary>
	/// Wizard page order is Welcome, Connection, Object, Comparing, Sync, Syncing, Final; the
	/// AfterSwitchPages handler keys its behaviour to these pages.
	/// </summary>
	public class dlgWiz : System.Windows.Forms.Form
	{
		private Clearly.PListBox pListBox1;
		private System.Windows.Forms.Button btnServer1;
		private System.Windows.Forms.Button btnServer2;
		
		/// <summary>
		/// Replaced on every click of the matching server button, including a cancelled pick, which
		/// stores the placeholder from GetConnectionInfo; the sync page reads both for its labels.
		/// </summary>
		private Common.DBConnectionInfo _connectionInfoSrv1;
		private Common.DBConnectionInfo _connectionInfoSrv2;
		private System.Windows.Forms.Label lblSrv1;
		private System.Windows.Forms.Label lblSrv2;
		private System.Windows.Forms.CheckBox cbTables;
		private System.Windows.Forms.CheckBox cbIndexes;
		private System.Windows.Forms.CheckBox cbViews;
		private System.Windows.Forms.CheckBox cbStoredProcedures;
		private System.Windows.Forms.CheckBox cbFunctions;
		private System.Windows.Forms.RadioButton rbNoSyncronize;
		private System.Windows.Forms.RadioButton rbSyncronize;
		private System.Windows.Forms.Panel panelDirection;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblSourceSrv;
		private System.Windows.Forms.Label lblDestSrv;
		private System.Windows.Forms.PictureBox picSourceSrv;
		private System.Windows.Forms.PictureBox picDestSrv;
		private System.Windows.Forms.Button btnViewScript;
		private CristiPotlog.Controls.Wizard wizardSchemaSync;
		private CristiPotlog.Controls.WizardPage wpFinal;
		private CristiPotlog.Controls.WizardPage wpSyncing;
		private CristiPotlog.Controls.WizardPage wpSync;
		private CristiPotlog.Controls.WizardPage wpComparing;
		private CristiPotlog.Controls.WizardPage wpObject;
		private CristiPotlog.Controls.WizardPage wpConnection;
		private CristiPotlog.Controls.WizardPage wpWelcome;
		private System.Windows.Forms.ProgressBar progressComparing;
		private System.Windows.Forms.ProgressBar progressSync;

		/// <summary>
		/// Turns a connection info into a DatabaseSchema; it is called only from the server
		/// buttons.
		/// </summary>
		private SchemaFactory _factory = new SchemaFactory();
		/// <summary>
		/// Set to true once that server's pick returns a non-empty connection string and never set
		/// back to false here, so a later cancelled pick leaves the flag and the earlier schema in
		/// place.
		/// </summary>
		private bool bSrv1Cn;
		private bool bSrv2Cn;
		/// <summary>
		/// Public schema for the first connection, built on a successful pick; the compare, the
		/// sync and the script view all read it.
		/// </summary>
		public MideNor.DatabaseSchema db1;
		public MideNor.DatabaseSchema db2;
		/// <summary>
		/// Source and destination for synchronization; both stay null until the direction button is
		/// clicked or a sync or script view fills them from db1 and db2.
		/// </summary>
		private MideNor.DatabaseSchema _dbSyncFrom;
		private MideNor.DatabaseSchema _dbSyncTo;
		private System.Windows.Forms.Label lblComparing;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label lblDB1;
		private System.Windows.Forms.Label lblDB2;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label lblSrvType1;
		private System.Windows.Forms.Label lblSrvType2;
		private System.Windows.Forms.CheckBox cbConstraints;
		private System.Windows.Forms.Panel panelProgresDisk;
		private System.Windows.Forms.Label lblSourceDB;
		private System.Windows.Forms.Label lblDestDB;
		private System.Windows.Forms.Label lblSourceSrvType;
		private System.Windows.Forms.Label lblDestSrvType;
		/// <summary>
		/// Created here rather than in InitializeComponent; the constructor adds it to its panel
		/// and sizes it.
		/// </summary>
		ProgressDisk.ProgressDisk progressDisk = new ProgressDisk.ProgressDisk();
		ProgressDisk.ProgressDisk progressDiskSync = new ProgressDisk.ProgressDisk();
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.Button btnDirection;
		private System.Windows.Forms.Panel panelSyncProgresDisk;
		private System.Windows.Forms.Label lblSyncMessage;
		/// <summary>
		/// Parity selects the direction: an even count means db1 to db2, an odd count means db2 to
		/// db1.
		/// </summary>
		private int nDirectionClick;

		/// <summary>
		/// InitializeComponent must run first, because the panels that receive the progress disks
		/// are created there.
		/// </summary>
		public dlgWiz()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			db1 = null;
			db2 = null;

			this.panelProgresDisk.Controls.Add(progressDisk);
			this.panelSyncProgresDisk.Controls.Add(progressDiskSync);
			progressDisk.BlockSize = ProgressDisk.BlockSize.Large;
			// Both progress panels are 163 by 163, so each disk fills its panel.
			progressDisk.Size = this.panelProgresDisk.Size;
			progressDisk.Visible = true;
			
			progressDiskSync.BlockSize = ProgressDisk.BlockSize.Large;
			progressDiskSync.Size = this.panelProgresDisk.Size;
			progressDiskSync.Visible = true;
		}

		#region dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion 
		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(dlgWiz));
			this.wizardSchemaSync = new CristiPotlog.Controls.Wizard();
			this.wpFinal = new CristiPotlog.Controls.WizardPage();
			this.wpSyncing = new CristiPotlog.Controls.WizardPage();
			this.progressSync = new System.Windows.Forms.ProgressBar();
			this.wpSync = new CristiPotlog.Controls.WizardPage();
			this.btnViewScript = new System.Windows.Forms.Button();
			this.panelDirection = new System.Windows.Forms.Panel();
			this.btnDirection = new System.Windows.Forms.Button();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.lblDestSrvType = new System.Windows.Forms.Label();
			this.lblSourceSrvType = new System.Windows.Forms.Label();
			this.lblDestDB = new System.Windows.Forms.Label();
			this.lblSourceDB = new System.Windows.Forms.Label();
			this.picDestSrv = new System.Windows.Forms.PictureBox();
			this.picSourceSrv = new System.Windows.Forms.PictureBox();
			this.lblDestSrv = new System.Windows.Forms.Label();
			this.lblSourceSrv = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.rbSyncronize = new System.Windows.Forms.RadioButton();
			this.rbNoSyncronize = new System.Windows.Forms.RadioButton();
			this.wpComparing = new CristiPotlog.Controls.WizardPage();
			this.panelProgresDisk = new System.Windows.Forms.Panel();
			this.lblComparing = new System.Windows.Forms.Label();
			this.progressComparing = new System.Windows.Forms.ProgressBar();
			this.wpObject = new CristiPotlog.Controls.WizardPage();
			this.cbFunctions = new System.Windows.Forms.CheckBox();
			this.cbStoredProcedures = new System.Windows.Forms.CheckBox();
			this.cbViews = new System.Windows.Forms.CheckBox();
			this.cbIndexes = new System.Windows.Forms.CheckBox();
			this.cbConstraints = new System.Windows.Forms.CheckBox();
			this.cbTables = new System.Windows.Forms.CheckBox();
			this.pListBox1 = new Clearly.PListBox();
			this.wpConnection = new CristiPotlog.Controls.WizardPage();
			this.lblSrvType2 = new System.Windows.Forms.Label();
			this.lblSrvType1 = new System.Windows.Forms.Label();
			this.lblDB2 = new System.Windows.Forms.Label();
			this.lblDB1 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblSrv2 = new System.Windows.Forms.Label();
			this.lblSrv1 = new System.Windows.Forms.Label();
			this.btnServer2 = new System.Windows.Forms.Button();
			this.btnServer1 = new System.Windows.Forms.Button();
			this.wpWelcome = new CristiPotlog.Controls.WizardPage();
			this.panelSyncProgresDisk = new System.Windows.Forms.Panel();
			this.lblSyncMessage = new System.Windows.Forms.Label();
			this.wizardSchemaSync.SuspendLayout();
			this.wpSyncing.SuspendLayout();
			this.wpSync.SuspendLayout();
			this.panelDirection.SuspendLayout();
			this.wpComparing.SuspendLayout();
			this.wpObject.SuspendLayout();
			this.wpConnection.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizardSchemaSync
			// 
			this.wizardSchemaSync.Controls.Add(this.wpSyncing);
			this.wizardSchemaSync.Controls.Add(this.wpSync);
			this.wizardSchemaSync.Controls.Add(this.wpComparing);
			this.wizardSchemaSync.Controls.Add(this.wpObject);
			this.wizardSchemaSync.Controls.Add(this.wpConnection);
			this.wizardSchemaSync.Controls.Add(this.wpWelcome);
			this.wizardSchemaSync.Controls.Add(this.wpFinal);
			this.wizardSchemaSync.HeaderImage = ((System.Drawing.Image)(resources.GetObject("wizardSchemaSync.HeaderImage")));
			this.wizardSchemaSync.Location = new System.Drawing.Point(0, 0);
			this.wizardSchemaSync.Name = "wizardSchemaSync";
			this.wizardSchemaSync.Pages.AddRange(new CristiPotlog.Controls.WizardPage[] {
																							this.wpWelcome,
																							this.wpConnection,
																							this.wpObject,
																							this.wpComparing,
																							this.wpSync,
																							this.wpSyncing,
																							this.wpFinal});
			this.wizardSchemaSync.Size = new System.Drawing.Size(486, 329);
			this.wizardSchemaSync.TabIndex = 0;
			this.wizardSchemaSync.WelcomeImage = ((System.Drawing.Image)(resources.GetObject("wizardSchemaSync.WelcomeImage")));
			this.wizardSchemaSync.AfterSwitchPages += new CristiPotlog.Controls.Wizard.AfterSwitchPagesEventHandler(this.wizardSchemaSync_AfterSwitchPages);
			// 
			// wpFinal
			// 
			this.wpFinal.Description = "Synchronization is complete. Press OK to close the dialog. ";
			this.wpFinal.Location = new System.Drawing.Point(0, 0);
			this.wpFinal.Name = "wpFinal";
			this.wpFinal.Size = new System.Drawing.Size(486, 281);
			this.wpFinal.Style = CristiPotlog.Controls.WizardPageStyle.Finish;
			this.wpFinal.TabIndex = 15;
			// 
			// wpSyncing
			// 
			this.wpSyncing.Controls.Add(this.lblSyncMessage);
			this.wpSyncing.Controls.Add(this.panelSyncProgresDisk);
			this.wpSyncing.Controls.Add(this.progressSync);
			this.wpSyncing.Description = "Syncronization Running";
			this.wpSyncing.Location = new System.Drawing.Point(0, 0);
			this.wpSyncing.Name = "wpSyncing";
			this.wpSyncing.Size = new System.Drawing.Size(486, 281);
			this.wpSyncing.TabIndex = 17;
			// 
			// progressSync
			// 
			this.progressSync.Location = new System.Drawing.Point(26, 230);
			this.progressSync.Name = "progressSync";
			this.progressSync.Size = new System.Drawing.Size(21, 23);
			this.progressSync.TabIndex = 0;
			this.progressSync.Visible = false;
			// 
			// wpSync
			// 
			this.wpSync.Controls.Add(this.btnViewScript);
			this.wpSync.Controls.Add(this.panelDirection);
			this.wpSync.Controls.Add(this.rbSyncronize);
			this.wpSync.Controls.Add(this.rbNoSyncronize);
			this.wpSync.Description = "You can proceed with database synchronization. Choose a direction for syncronizat" +
				"ion.";
			this.wpSync.Location = new System.Drawing.Point(0, 0);
			this.wpSync.Name = "wpSync";
			this.wpSync.Size = new System.Drawing.Size(486, 281);
			this.wpSync.TabIndex = 16;
			this.wpSync.Title = "Synchronization";
			// 
			// btnViewScript
			// 
			this.btnViewScript.Location = new System.Drawing.Point(401, 250);
			this.btnViewScript.Name = "btnViewScript";
			this.btnViewScript.TabIndex = 3;
			this.btnViewScript.Text = "View Script";
			this.btnViewScript.Click += new System.EventHandler(this.btnViewScript_Click);
			// 
			// panelDirection
			// 
			this.panelDirection.Controls.Add(this.btnDirection);
			this.panelDirection.Controls.Add(this.lblDestSrvType);
			this.panelDirection.Controls.Add(this.lblSourceSrvType);
			this.panelDirection.Controls.Add(this.lblDestDB);
			this.panelDirection.Controls.Add(this.lblSourceDB);
			this.panelDirection.Controls.Add(this.picDestSrv);
			this.panelDirection.Controls.Add(this.picSourceSrv);
			this.panelDirection.Controls.Add(this.lblDestSrv);
			this.panelDirection.Controls.Add(this.lblSourceSrv);
			this.panelDirection.Controls.Add(this.label3);
			this.panelDirection.Location = new System.Drawing.Point(20, 95);
			this.panelDirection.Name = "panelDirection";
			this.panelDirection.Size = new System.Drawing.Size(453, 146);
			this.panelDirection.TabIndex = 2;
			// 
			// btnDirection
			// 
			this.btnDirection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDirection.ImageIndex = 0;
			this.btnDirection.ImageList = this.imageList2;
			this.btnDirection.Location = new System.Drawing.Point(194, 59);
			this.btnDirection.Name = "btnDirection";
			this.btnDirection.Size = new System.Drawing.Size(69, 27);
			this.btnDirection.TabIndex = 10;
			this.btnDirection.Click += new System.EventHandler(this.btnDirection_Click);
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(48, 18);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lblDestSrvType
			// 
			this.lblDestSrvType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDestSrvType.Location = new System.Drawing.Point(335, 67);
			this.lblDestSrvType.Name = "lblDestSrvType";
			this.lblDestSrvType.Size = new System.Drawing.Size(106, 23);
			this.lblDestSrvType.TabIndex = 9;
			// 
			// lblSourceSrvType
			// 
			this.lblSourceSrvType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSourceSrvType.Location = new System.Drawing.Point(16, 67);
			this.lblSourceSrvType.Name = "lblSourceSrvType";
			this.lblSourceSrvType.Size = new System.Drawing.Size(105, 23);
			this.lblSourceSrvType.TabIndex = 8;
			this.lblSourceSrvType.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblDestDB
			// 
			this.lblDestDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDestDB.Location = new System.Drawing.Point(281, 116);
			this.lblDestDB.Name = "lblDestDB";
			this.lblDestDB.Size = new System.Drawing.Size(161, 17);
			this.lblDestDB.TabIndex = 7;
			// 
			// lblSourceDB
			// 
			this.lblSourceDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSourceDB.Location = new System.Drawing.Point(12, 116);
			this.lblSourceDB.Name = "lblSourceDB";
			this.lblSourceDB.Size = new System.Drawing.Size(162, 17);
			this.lblSourceDB.TabIndex = 6;
			this.lblSourceDB.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// picDestSrv
			// 
			this.picDestSrv.Image = ((System.Drawing.Image)(resources.GetObject("picDestSrv.Image")));
			this.picDestSrv.Location = new System.Drawing.Point(273, 46);
			this.picDestSrv.Name = "picDestSrv";
			this.picDestSrv.Size = new System.Drawing.Size(50, 50);
			this.picDestSrv.TabIndex = 4;
			this.picDestSrv.TabStop = false;
			// 
			// picSourceSrv
			// 
			this.picSourceSrv.Image = ((System.Drawing.Image)(resources.GetObject("picSourceSrv.Image")));
			this.picSourceSrv.Location = new System.Drawing.Point(131, 46);
			this.picSourceSrv.Name = "picSourceSrv";
			this.picSourceSrv.Size = new System.Drawing.Size(50, 50);
			this.picSourceSrv.TabIndex = 3;
			this.picSourceSrv.TabStop = false;
			// 
			// lblDestSrv
			// 
			this.lblDestSrv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDestSrv.Location = new System.Drawing.Point(281, 97);
			this.lblDestSrv.Name = "lblDestSrv";
			this.lblDestSrv.Size = new System.Drawing.Size(161, 17);
			this.lblDestSrv.TabIndex = 2;
			// 
			// lblSourceSrv
			// 
			this.lblSourceSrv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSourceSrv.Location = new System.Drawing.Point(12, 97);
			this.lblSourceSrv.Name = "lblSourceSrv";
			this.lblSourceSrv.Size = new System.Drawing.Size(162, 17);
			this.lblSourceSrv.TabIndex = 1;
			this.lblSourceSrv.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(10, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(201, 15);
			this.label3.TabIndex = 0;
			this.label3.Text = "Choose direction for syncronization:";
			// 
			// rbSyncronize
			// 
			this.rbSyncronize.Checked = true;
			this.rbSyncronize.Location = new System.Drawing.Point(13, 70);
			this.rbSyncronize.Name = "rbSyncronize";
			this.rbSyncronize.Size = new System.Drawing.Size(104, 23);
			this.rbSyncronize.TabIndex = 1;
			this.rbSyncronize.TabStop = true;
			this.rbSyncronize.Text = "Synchronize";
			// 
			// rbNoSyncronize
			// 
			this.rbNoSyncronize.Location = new System.Drawing.Point(13, 252);
			this.rbNoSyncronize.Name = "rbNoSyncronize";
			this.rbNoSyncronize.Size = new System.Drawing.Size(150, 21);
			this.rbNoSyncronize.TabIndex = 0;
			this.rbNoSyncronize.Text = "Don\'t syncronize";
			// 
			// wpComparing
			// 
			this.wpComparing.Controls.Add(this.panelProgresDisk);
			this.wpComparing.Controls.Add(this.lblComparing);
			this.wpComparing.Controls.Add(this.progressComparing);
			this.wpComparing.Location = new System.Drawing.Point(0, 0);
			this.wpComparing.Name = "wpComparing";
			this.wpComparing.Size = new System.Drawing.Size(486, 281);
			this.wpComparing.TabIndex = 13;
			this.wpComparing.Title = "Comparing";
			// 
			// panelProgresDisk
			// 
			this.panelProgresDisk.Location = new System.Drawing.Point(156, 106);
			this.panelProgresDisk.Name = "panelProgresDisk";
			this.panelProgresDisk.Size = new System.Drawing.Size(163, 163);
			this.panelProgresDisk.TabIndex = 2;
			// 
			// lblComparing
			// 
			this.lblComparing.Location = new System.Drawing.Point(7, 71);
			this.lblComparing.Name = "lblComparing";
			this.lblComparing.Size = new System.Drawing.Size(415, 23);
			this.lblComparing.TabIndex = 1;
			// 
			// progressComparing
			// 
			this.progressComparing.Location = new System.Drawing.Point(22, 247);
			this.progressComparing.Name = "progressComparing";
			this.progressComparing.Size = new System.Drawing.Size(38, 23);
			this.progressComparing.TabIndex = 0;
			this.progressComparing.Visible = false;
			// 
			// wpObject
			// 
			this.wpObject.Controls.Add(this.cbFunctions);
			this.wpObject.Controls.Add(this.cbStoredProcedures);
			this.wpObject.Controls.Add(this.cbViews);
			this.wpObject.Controls.Add(this.cbIndexes);
			this.wpObject.Controls.Add(this.cbConstraints);
			this.wpObject.Controls.Add(this.cbTables);
			this.wpObject.Controls.Add(this.pListBox1);
			this.wpObject.Description = "Please select objects to be compared. ";
			this.wpObject.Location = new System.Drawing.Point(0, 0);
			this.wpObject.Name = "wpObject";
			this.wpObject.Size = new System.Drawing.Size(486, 281);
			this.wpObject.TabIndex = 12;
			this.wpObject.Title = "Objects";
			// 
			// cbFunctions
			// 
			this.cbFunctions.Checked = true;
			this.cbFunctions.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbFunctions.Location = new System.Drawing.Point(33, 183);
			this.cbFunctions.Name = "cbFunctions";
			this.cbFunctions.TabIndex = 7;
			this.cbFunctions.Text = "Functions";
			// 
			// cbStoredProcedures
			// 
			this.cbStoredProcedures.Checked = true;
			this.cbStoredProcedures.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbStoredProcedures.Location = new System.Drawing.Point(33, 159);
			this.cbStoredProcedures.Name = "cbStoredProcedures";
			this.cbStoredProcedures.Size = new System.Drawing.Size(161, 24);
			this.cbStoredProcedures.TabIndex = 6;
			this.cbStoredProcedures.Text = "Stored Procedures";
			// 
			// cbViews
			// 
			this.cbViews.Checked = true;
			this.cbViews.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbViews.Location = new System.Drawing.Point(33, 135);
			this.cbViews.Name = "cbViews";
			this.cbViews.TabIndex = 5;
			this.cbViews.Text = "Views";
			// 
			// cbIndexes
			// 
			this.cbIndexes.Checked = true;
			this.cbIndexes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbIndexes.Location = new System.Drawing.Point(33, 207);
			this.cbIndexes.Name = "cbIndexes";
			this.cbIndexes.TabIndex = 4;
			this.cbIndexes.Text = "Indexes";
			// 
			// cbConstraints
			// 
			this.cbConstraints.Checked = true;
			this.cbConstraints.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbConstraints.Location = new System.Drawing.Point(51, 111);
			this.cbConstraints.Name = "cbConstraints";
			this.cbConstraints.TabIndex = 2;
			this.cbConstraints.Text = "Constraints";
			// 
			// cbTables
			// 
			this.cbTables.Checked = true;
			this.cbTables.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbTables.Location = new System.Drawing.Point(33, 87);
			this.cbTables.Name = "cbTables";
			this.cbTables.TabIndex = 1;
			this.cbTables.Text = "Tables";
			// 
			// pListBox1
			// 
			this.pListBox1.CheckOnClick = true;
			this.pListBox1.Items.AddRange(new object[] {
														   DBObjectType.TABLES,
														   DBObjectType.VIEWS,
														   DBObjectType.PROCEDURES,
														   DBObjectType.FUNCTIONS});
			this.pListBox1.Location = new System.Drawing.Point(427, 74);
			this.pListBox1.Name = "pListBox1";
			this.pListBox1.Size = new System.Drawing.Size(53, 64);
			this.pListBox1.TabIndex = 0;
			this.pListBox1.Visible = false;
			// 
			// wpConnection
			// 
			this.wpConnection.Controls.Add(this.lblSrvType2);
			this.wpConnection.Controls.Add(this.lblSrvType1);
			this.wpConnection.Controls.Add(this.lblDB2);
			this.wpConnection.Controls.Add(this.lblDB1);
			this.wpConnection.Controls.Add(this.pictureBox2);
			this.wpConnection.Controls.Add(this.pictureBox1);
			this.wpConnection.Controls.Add(this.lblSrv2);
			this.wpConnection.Controls.Add(this.lblSrv1);
			this.wpConnection.Controls.Add(this.btnServer2);
			this.wpConnection.Controls.Add(this.btnServer1);
			this.wpConnection.Description = "Please specify databases to be compared";
			this.wpConnection.Location = new System.Drawing.Point(0, 0);
			this.wpConnection.Name = "wpConnection";
			this.wpConnection.Size = new System.Drawing.Size(486, 281);
			this.wpConnection.TabIndex = 11;
			this.wpConnection.Title = "Connection";
			// 
			// lblSrvType2
			// 
			this.lblSrvType2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSrvType2.Location = new System.Drawing.Point(329, 146);
			this.lblSrvType2.Name = "lblSrvType2";
			this.lblSrvType2.Size = new System.Drawing.Size(107, 18);
			this.lblSrvType2.TabIndex = 14;
			// 
			// lblSrvType1
			// 
			this.lblSrvType1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSrvType1.Location = new System.Drawing.Point(39, 146);
			this.lblSrvType1.Name = "lblSrvType1";
			this.lblSrvType1.Size = new System.Drawing.Size(107, 18);
			this.lblSrvType1.TabIndex = 13;
			this.lblSrvType1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblDB2
			// 
			this.lblDB2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDB2.Location = new System.Drawing.Point(274, 195);
			this.lblDB2.Name = "lblDB2";
			this.lblDB2.Size = new System.Drawing.Size(208, 18);
			this.lblDB2.TabIndex = 12;
			// 
			// lblDB1
			// 
			this.lblDB1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDB1.Location = new System.Drawing.Point(3, 195);
			this.lblDB1.Name = "lblDB1";
			this.lblDB1.Size = new System.Drawing.Size(208, 18);
			this.lblDB1.TabIndex = 11;
			this.lblDB1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(163, 117);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(48, 47);
			this.pictureBox2.TabIndex = 10;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(270, 118);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 47);
			this.pictureBox1.TabIndex = 9;
			this.pictureBox1.TabStop = false;
			// 
			// lblSrv2
			// 
			this.lblSrv2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSrv2.Location = new System.Drawing.Point(274, 173);
			this.lblSrv2.Name = "lblSrv2";
			this.lblSrv2.Size = new System.Drawing.Size(208, 18);
			this.lblSrv2.TabIndex = 5;
			// 
			// lblSrv1
			// 
			this.lblSrv1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSrv1.Location = new System.Drawing.Point(3, 173);
			this.lblSrv1.Name = "lblSrv1";
			this.lblSrv1.Size = new System.Drawing.Size(208, 18);
			this.lblSrv1.TabIndex = 4;
			this.lblSrv1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// btnServer2
			// 
			this.btnServer2.Image = ((System.Drawing.Image)(resources.GetObject("btnServer2.Image")));
			this.btnServer2.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.btnServer2.Location = new System.Drawing.Point(246, 142);
			this.btnServer2.Name = "btnServer2";
			this.btnServer2.Size = new System.Drawing.Size(21, 22);
			this.btnServer2.TabIndex = 3;
			this.btnServer2.Text = "...";
			this.btnServer2.Click += new System.EventHandler(this.btnServer2_Click);
			// 
			// btnServer1
			// 
			this.btnServer1.Image = ((System.Drawing.Image)(resources.GetObject("btnServer1.Image")));
			this.btnServer1.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.btnServer1.Location = new System.Drawing.Point(217, 142);
			this.btnServer1.Name = "btnServer1";
			this.btnServer1.Size = new System.Drawing.Size(21, 22);
			this.btnServer1.TabIndex = 2;
			this.btnServer1.Text = "...";
			this.btnServer1.Click += new System.EventHandler(this.btnServer1_Click);
			// 
			// wpWelcome
			// 
			this.wpWelcome.Description = "Welcome to the Database Schema Synchronization Wizard - step by step guide to com" +
				"pare and synchronize your MS SQLServer, mySQL and Oracle databases.";
			this.wpWelcome.Location = new System.Drawing.Point(0, 0);
			this.wpWelcome.Name = "wpWelcome";
			this.wpWelcome.Size = new System.Drawing.Size(486, 281);
			this.wpWelcome.Style = CristiPotlog.Controls.WizardPageStyle.Welcome;
			this.wpWelcome.TabIndex = 10;
			this.wpWelcome.Title = "Database Schema Synchronization Wizard";
			// 
			// panelSyncProgresDisk
			// 
			this.panelSyncProgresDisk.Location = new System.Drawing.Point(169, 99);
			this.panelSyncProgresDisk.Name = "panelSyncProgresDisk";
			this.panelSyncProgresDisk.Size = new System.Drawing.Size(163, 163);
			this.panelSyncProgresDisk.TabIndex = 3;
			// 
			// lblSyncMessage
			// 
			this.lblSyncMessage.Location = new System.Drawing.Point(13, 72);
			this.lblSyncMessage.Name = "lblSyncMessage";
			this.lblSyncMessage.Size = new System.Drawing.Size(391, 16);
			this.lblSyncMessage.TabIndex = 4;
			// 
			// dlgWiz
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(486, 329);
			this.Controls.Add(this.wizardSchemaSync);
			this.Name = "dlgWiz";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Schema Wizard";
			this.wizardSchemaSync.ResumeLayout(false);
			this.wpSyncing.ResumeLayout(false);
			this.wpSync.ResumeLayout(false);
			this.panelDirection.ResumeLayout(false);
			this.wpComparing.ResumeLayout(false);
			this.wpObject.ResumeLayout(false);
			this.wpConnection.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Properties
		/// <summary>
		/// Null until the first server button has been used.
		/// </summary>
		public Common.DBConnectionInfo ConnectionInfo1
		{
			get{return _connectionInfoSrv1;}
		}
		/// <summary>
		/// Null until the second server button has been used; after that it holds the last pick, or
		/// the placeholder if that pick was cancelled.
		/// </summary>
		public Common.DBConnectionInfo ConnectionInfo2
		{
			get{return _connectionInfoSrv2;}
		}
		#endregion
		#region Functions/Methods

		private bool TestConnection(Common.DBConnectionInfo cnInfo)
		{
			// Only checks that a connection string was produced; no connection is opened. A
			// cancelled pick returns an empty string and so counts as not connected.
			if (cnInfo.connectionString != string.Empty)
				return true;
			else 
				return false;
		}


		#endregion Functions/Methods
		#region Event Handlers - Wizard Connection Page

		/// <summary>
		/// Updates the labels from whatever GetConnectionInfo returned, so a cancelled pick shows
		/// the placeholder's values. db1 is built only when TestConnection passes.
		/// </summary>
		private void btnServer1_Click(object sender, System.EventArgs e)
		{
			_connectionInfoSrv1 = GetConnectionInfo();
			lblSrv1.Text = _connectionInfoSrv1.Server;
			lblDB1.Text = _connectionInfoSrv1.Database;
			lblSrvType1.Text = _connectionInfoSrv1.serverType.ToString();

			if (TestConnection(_connectionInfoSrv1))
			{
				bSrv1Cn = true;
				// Only the schema object is built here; its Initialize runs later, in
				// CompareDBSchema, on a pool thread.
				db1 = _factory.GetDatabaseSchema(_connectionInfoSrv1);
			}
			// Next is enabled only once both servers have yielded a non-empty connection string.
			if (bSrv1Cn && bSrv2Cn)
				wizardSchemaSync.NextEnabled = true;
		}

		/// <summary>
		/// Mirrors btnServer1_Click for the second connection and fills db2.
		/// </summary>
		private void btnServer2_Click(object sender, System.EventArgs e)
		{
			_connectionInfoSrv2 = GetConnectionInfo();
			lblSrv2.Text = _connectionInfoSrv2.Server;
			lblDB2.Text = _connectionInfoSrv2.Database;
			lblSrvType2.Text = _connectionInfoSrv2.serverType.ToString();

			if (TestConnection(_connectionInfoSrv2))
			{
				bSrv2Cn = true;
				db2 = _factory.GetDatabaseSchema(_connectionInfoSrv2);
			}
			// Either button may be the second one used, so each checks both flags.
			if (bSrv1Cn && bSrv2Cn)
				wizardSchemaSync.NextEnabled = true;
		}

		/// <summary>
		/// Shows two dialogs in turn: dlgNewConnection first, then its connection-properties
		/// dialog, which opens only if the first returned OK.
		/// </summary>
		private Common.DBConnectionInfo GetConnectionInfo()
		{
			// Returned unchanged when either dialog is cancelled: an SQL Server placeholder with
			// an empty connection string.
			Common.DBConnectionInfo cnInfo = new DBConnectionInfo(DBServerType.SQLServer,string.Empty);

			dlgNewConnection dlg = new dlgNewConnection();
			if (dlg != null)
			{
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					if (dlg.ShowConnectionPropertiesDialog() == System.Windows.Forms.DialogResult.OK)
					{
						// This is the only path on which the real connection info replaces the
						// placeholder.
						cnInfo = dlg.ConnectionInfo;
					}
				}
			}
			return cnInfo;
		}
		#endregion
		#region Event Handlers - Wizard
		private void wizardSchemaSync_Click(object sender, System.EventArgs e)
		{	
			
		}

		#region Asynchronously Compare
		/// <summary>
		/// Matches CompareDBSchema, so BeginInvoke on an instance runs that method on a thread-pool
		/// thread.
		/// </summary>
		private delegate void CompareDBSchemaDelegate(DatabaseSchema db1, DatabaseSchema db2);

			
		/// <summary>
		/// Callback run on the pool thread when CompareDBSchema ends, which is why the error
		/// display goes through the form's BeginInvoke.
		/// </summary>
		private void EndCompareDBSchema(System.IAsyncResult result)
		{
			// The delegate itself was passed as the state object to BeginInvoke. EndInvoke must be
			// called once per BeginInvoke and rethrows any exception thrown by the call; that
			// failure is shown on the comparing page, and Next stays disabled.
			CompareDBSchemaDelegate del = (CompareDBSchemaDelegate)result.AsyncState;		
		
			try
			{
				del.EndInvoke(result);
			}
			catch (System.Exception ex)
			{
				this.BeginInvoke((MethodInvoker)delegate { lblComparing.Text = ex.Message; this.progressDisk.Visible = false; });
			}
		}
		#endregion


		/// <summary>
		/// Each branch matches the page just shown. The welcome, object and final pages need no
		/// action here.
		/// </summary>
		private void wizardSchemaSync_AfterSwitchPages(object sender, CristiPotlog.Controls.Wizard.AfterSwitchPagesEventArgs e)
		{
			// disable the NEXT button if is the connect to server page
			if (wizardSchemaSync.Pages[e.NewIndex] == wpConnection)
				wizardSchemaSync.NextEnabled = false;
			// when we go on the comparing page, start comparing the schemas
			else if (wizardSchemaSync.Pages[e.NewIndex] == wpComparing)
			{
				// Stays disabled until db1_Compared reports that CompareTo has finished.
				wizardSchemaSync.NextEnabled = false;
				WizardCompareSchemas();
			}
			else if (wizardSchemaSync.Pages[e.NewIndex] == wpSync)
			{
				// Both connection infos are set here because Next on the connection page stays
				// disabled until both picks succeed. These labels always put server 1 on the
				// source side; the chosen direction is shown only by the image on btnDirection.
				lblSourceSrvType.Text = _connectionInfoSrv1.serverType.ToString();
				lblSourceSrv.Text = _connectionInfoSrv1.Server;
				lblSourceDB.Text = _connectionInfoSrv1.Database;
				lblDestSrvType.Text = _connectionInfoSrv2.serverType.ToString();
				lblDestSrv.Text = _connectionInfoSrv2.Server;
				lblDestDB.Text = _connectionInfoSrv2.Database;
			}
			else if (wizardSchemaSync.Pages[e.NewIndex] == wpSyncing)
			{
				if (rbNoSyncronize.Checked == true)
				{
					// "Don't synchronize" skips the syncing page and goes straight on to the final
					// page.
					wizardSchemaSync.Next();
					return;
				}
				// Disabled so the user cannot move on while the statements run; either
				// SyncDBSchema or EndSyncDBSchema enables it again.
				wizardSchemaSync.NextEnabled = false;
				lblSyncMessage.Text = "Synchronizing...";
				// Next is enabled again once the synchronization has ended.
				WizardSynchronizeSchemas();
			}
		}

		#region Asinhronously SchemaSync

		/// <summary>
		/// Matches SyncDBSchema, so the sync can be started with BeginInvoke the same way as the
		/// compare.
		/// </summary>
		private delegate void SyncDBSchemaDelegate(DatabaseSchema dbSource, DatabaseSchema dbDestination);

		/// <summary>
		/// Picks the source and destination, then starts SyncDBSchema on a pool thread with
		/// EndSyncDBSchema as the callback.
		/// </summary>
		protected void WizardSynchronizeSchemas()
		{
			// Default direction is db1 to db2 when the direction button was never clicked.
			if (this._dbSyncFrom == null || this._dbSyncTo == null)
			{
				this._dbSyncFrom = this.db1;
				this._dbSyncTo = this.db2;
			}
			SyncDBSchemaDelegate del = new SyncDBSchemaDelegate(SyncDBSchema);
		
			// The delegate is passed as the state object so that EndSyncDBSchema can call
			// EndInvoke on it.
			del.BeginInvoke(_dbSyncFrom, _dbSyncTo, new System.AsyncCallback(EndSyncDBSchema), del);		
		}
		
		/// <summary>
		/// Runs on a pool thread. If Execute throws, the success update below is skipped, and
		/// EndSyncDBSchema shows the exception text instead.
		/// </summary>
		protected void SyncDBSchema(DatabaseSchema dbSource, DatabaseSchema dbDestination )
		{
			// The synchronizing schema's statements go whole, as DBTYPCmd sends them, so a routine
			// body keeps its semicolons. They are run against the destination schema's own
			// connection.
			string[] scriptCommandStatements = dbSource.SyncCmd.ToArray();
			ZenlaZa.SQLExecuteFactory.GetSQLExecuteEngine(dbDestination.ConnectionInfo,scriptCommandStatements).Execute();
			// The success path sets the message and re-enables Next here; the failure path in
			// EndSyncDBSchema does the same with the error text.
			this.BeginInvoke((MethodInvoker)delegate { lblSyncMessage.Text = "Synchronization finished"; wizardSchemaSync.NextEnabled = true; });
		}

		private void EndSyncDBSchema(System.IAsyncResult result)
		{
			// The state object is the delegate that WizardSynchronizeSchemas passed to
			// BeginInvoke.
			SyncDBSchemaDelegate del = (SyncDBSchemaDelegate)result.AsyncState;		
		
			// A failed synchronization is shown on the syncing page, and Next leads on.
			try
			{
				del.EndInvoke(result);
			}
			catch (System.Exception ex)
			{
				this.BeginInvoke((MethodInvoker)delegate { lblSyncMessage.Text = ex.Message; wizardSchemaSync.NextEnabled = true; });
			}
		}
		#endregion Assinhronously SchemaSync
		#region Asynchronously Compare Schemas

		/// <summary>
		/// Shows the progress disk and starts CompareDBSchema on a pool thread; it returns straight
		/// away, and the result arrives through the db1 events.
		/// </summary>
		protected void WizardCompareSchemas()
		{
			// Nothing is started when either schema is missing, so Next stays disabled on this
			// page.
			if (db1 == null || db2 == null)
				return;
			// The disk stays visible until db1_Compared or the failure path in EndCompareDBSchema
			// hides it.
			this.progressDisk.Visible = true;
			this.progressComparing.Visible = false;

			CompareDBSchemaDelegate del = new CompareDBSchemaDelegate(CompareDBSchema);
		
			// Runs CompareDBSchema on a thread-pool thread so the dialog keeps responding while
			// both schemas are read.
			del.BeginInvoke(db1, db2, new System.AsyncCallback(EndCompareDBSchema), del);
		}

		/// <summary>
		/// Runs on a pool thread. The order is compare flags, then both Initialize calls, then
		/// CompareTo, because the flags are read by the reading step and CompareTo needs both
		/// schemas already read.
		/// </summary>
		protected void CompareDBSchema(DatabaseSchema db1, DatabaseSchema db2)
		{
			// Both schemas get the same flags from the object page, before Initialize reads them.
			db1.CompareFunctions = db2.CompareFunctions = this.cbFunctions.Checked;
			db1.CompareProcedures = db2.CompareProcedures = this.cbStoredProcedures.Checked;
			db1.CompareTables = db2.CompareTables = this.cbTables.Checked;
			db1.CompareViews = db2.CompareViews = this.cbViews.Checked;
			db1.CompareIndexes = db2.CompareIndexes = this.cbIndexes.Checked;

			// Handlers are attached before Initialize so that its reading messages reach the
			// label.
			db1.Reading +=new DatabaseSchema.ReadingDelegate(db1_Reading);
			// db1 is read completely before db2 starts, so the label shows db1's messages first
			// and then db2's.
			db1.Initialize();
			db2.Reading +=new DatabaseSchema.ReadingDelegate(db2_Reading);
			db2.Initialize();
			
			// Only db1 gets Comparing and Compared handlers, because the comparison is driven by
			// db1.CompareTo.
			db1.Comparing +=new DatabaseSchema.ComparingDelegate(db1_Comparing);
			db1.Compared +=new DatabaseSchema.ComparedDelegate(db1_Compared);

			// When this raises Compared, db1_Compared enables Next and hides the disk.
			db1.CompareTo(db2);
		}

		// The compare runs on a pool thread; its messages reach the controls on the dialog's own
		// thread.
		private void db1_Reading(object sender, VALRETECMessageEventArgs e)
		{
			this.BeginInvoke((MethodInvoker)delegate { lblComparing.Text = e.Message ; });
		}

		private void db2_Reading(object sender, VALRETECMessageEventArgs e)
		{
			this.BeginInvoke((MethodInvoker)delegate { lblComparing.Text = e.Message ; });
		}

		private void db1_Comparing(object sender, VALRETECMessageEventArgs e)
		{
			this.BeginInvoke((MethodInvoker)delegate { lblComparing.Text = e.Message ; });
		}

		/// <summary>
		/// Runs its updates on the UI thread, so the final message, the Next button and the disk
		/// change together.
		/// </summary>
		private void db1_Compared(object sender, VALRETECMessageEventArgs e)
		{
			this.BeginInvoke((MethodInvoker)delegate
			{
				lblComparing.Text = e.Message ;
				wizardSchemaSync.NextEnabled = true;
				this.progressDisk.Visible = false;
			});
		}

	
		#endregion Asynchronously Compare Schemas

		#endregion Event Handlers - Wizard

		#region ButtonClick
		/// <summary>
		/// If the direction button was never clicked, this sets only the source to db1 and leaves
		/// the destination null. WizardSynchronizeSchemas then sees the null destination and sets
		/// both fields to db1 and db2.
		/// </summary>
		private void btnViewScript_Click(object sender, System.EventArgs e)
		{
			dlgWizViewScript dlg = new dlgWizViewScript();	
			if (dlg != null)
			{
				if (this._dbSyncFrom == null)
				{
					this._dbSyncFrom = db1;
				}
				// The script shown is always the SQLDiff of the current source schema, so
				// reversing the direction changes which diff is displayed.
				dlg.SQL = _dbSyncFrom.SQLDiff;
				dlg.ShowDialog();
				// Disposed here, because a form shown with ShowDialog is hidden rather than
				// disposed when it closes.
				dlg.Dispose();
			}
		}

		/// <summary>
		/// Sets both sync fields on every click, so after any click WizardSynchronizeSchemas keeps
		/// the chosen pair instead of falling back to db1 to db2.
		/// </summary>
		private void btnDirection_Click(object sender, System.EventArgs e)
		{
			nDirectionClick++;
			// Example: the first click gives 1, which reverses the direction, and the second click
			// gives 2, which restores db1 to db2.
			if (nDirectionClick % 2 == 0)
			{
				// Image 0 goes with db1 to db2, the same image the designer sets at start, and
				// image 1 goes with the reversed direction.
				btnDirection.ImageIndex = 0;
				this._dbSyncFrom = this.db1;
				this._dbSyncTo = this.db2;
			}
			else
			{
				btnDirection.ImageIndex = 1;
				this._dbSyncFrom = this.db2;
				this._dbSyncTo = this.db1;
			}
		}
		#endregion
	

	}
}
