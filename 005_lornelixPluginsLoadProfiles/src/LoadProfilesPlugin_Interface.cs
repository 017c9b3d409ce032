/*
 * Provides a Windows Forms screen for creating, editing and deleting load profiles. On
 * construction it reads load details and user-defined loads from the database into a
 * dsLoadProfiles dataset. It then fills the load chooser from LoadProfileManager and subscribes to
 * LoadProfileManager.Changed, so the chooser is rebuilt whenever the load list changes; Dispose
 * removes that subscription. The first tab builds a new LoadProfileInput, either as a simple
 * base/peak trace saved through LoadProfileManager.saveLoadProfile or as a CSV import handed to
 * WizardChooser. The second tab shows a selected load, saves edited base and peak values through
 * pelriTroDataAccess, deletes loads, appends CSV data or opens a viewer. Region combo boxes
 * translate between display names and database region codes, and each region change reloads the
 * matching substation list from the Connection_Point_Info query.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;

using LorneLix.Data.DatabaseAccess;

namespace lornelix.Plugins.LoadProfiles
{
    /// <summary>
    /// User control hosting both tabs. It keeps the load objects themselves as combo box items, so
    /// most handlers cast cmbLoadSelect.SelectedItem back to LoadProfileInput and read or change
    /// that same object.
    /// </summary>
    public class LoadProfilesPlugin_Interface : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Group of three method radio buttons; the designer places it at (640, 800), beyond the
        /// control's 952 by 483 size, and sets it invisible.
        /// </summary>
        private System.Windows.Forms.GroupBox grpBoxSelectMethod;
        private System.Windows.Forms.RadioButton rdoUserDefine;
        private System.Windows.Forms.RadioButton rdoUserImport;
        private System.Windows.Forms.RadioButton rdoUserDatabase;
        /// <summary>
        /// Shared by cmbRegion_SelectedIndexChanged and cmbEditRegion_SelectedIndexChanged. Each
        /// region change replaces it with a new table filled by the Connection_Point_Info query,
        /// and only column 0 of each row is read, so it holds whichever tab's list was loaded last.
        /// </summary>
        private DataTable Substations;

        /// <summary>
        /// Filled with the LoadDetails and UserDefinedLoads tables in the constructor; the combo
        /// boxes on this screen are filled from LoadProfileManager, not from this dataset.
        /// </summary>
        private readonly dsLoadProfiles profiles;//dataset used to hold all load data

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Tab 1 creates a load trace from the Describe the Load fields; tab 2 edits or deletes one
        /// picked in cmbLoadSelect.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox grpDeleteLoads;
        private System.Windows.Forms.Label lblLoadNMI;
        private System.Windows.Forms.Label lblLoadSubstationHeader;
        private System.Windows.Forms.Label lblLoadRegionHeader;
        private System.Windows.Forms.Label lblLoadNameHeader;
        private System.Windows.Forms.GroupBox grpSimpleLoad;
        private System.Windows.Forms.GroupBox grpCommonDetails;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox txtPeakUsage;
        private System.Windows.Forms.TextBox txtBaseUsage;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox grpLoadDescription;
        private System.Windows.Forms.TextBox txtLoadNMI;
        private System.Windows.Forms.Label lblLoadNMIInput;
        private System.Windows.Forms.TextBox txtLoadName;
        private System.Windows.Forms.Label lblLoadName;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox grpCSVLoad;
        private System.Windows.Forms.Button btnImportCSV;
        private System.Windows.Forms.TextBox txtImportFilePath;
        private System.Windows.Forms.Button btnImportBrowse;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Items are LoadProfileInput objects, not strings, so the displayed text comes from their
        /// ToString. The selection, delete, save, append and view handlers all cast SelectedItem
        /// back to LoadProfileInput.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbLoadSelect;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnDeleteLoad;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label13;
        /// <summary>
        /// Filled with column 0 of each Substations row. The selected item's ToString becomes the
        /// connection point ID, and an empty selection makes the save and import handlers pick a
        /// default code from the region.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbAvailableSubstations;
        /// <summary>
        /// Holds the six display names that getRegion turns into region codes; changing its
        /// selection reloads cmbAvailableSubstations.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbRegion;
        private System.Windows.Forms.Label lblConnectionPoint;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// The edit name, NMI, region and substation controls are disabled by the designer, so on
        /// the edit tab only the base and peak usage boxes take input.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbEditTransmission;
        private System.Windows.Forms.TextBox txtEditNMI;
        private System.Windows.Forms.TextBox txtEditName;
        private System.Windows.Forms.ComboBox cmbEditRegion;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        /// <summary>
        /// grpEditSimpleLoad and grpEditCSVLoad share the same position (19, 203) and size, and
        /// cmbLoadSelect_SelectedIndexChanged makes at most one of them visible according to the
        /// load type.
        /// </summary>
        private System.Windows.Forms.GroupBox grpEditSimpleLoad;
        private System.Windows.Forms.TextBox txtEditPeakUsage;
        private System.Windows.Forms.TextBox txtEditBaseUsage;
        private System.Windows.Forms.TextBox txtAddCSVBrowse;
        private System.Windows.Forms.Button btnAddCSVBrowse;
        private System.Windows.Forms.GroupBox grpEditCSVLoad;
        private System.Windows.Forms.Button btnAddCSV;
        private System.Windows.Forms.Label lblAddCSV;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnSaveChanges;
        /// <summary>
        /// Hidden by the designer; cmbLoadSelect_SelectedIndexChanged shows it only while a
        /// CSVImport load is selected, and clicking it opens CSVFormViewer for that load.
        /// </summary>
        private System.Windows.Forms.Button btnCSVView;



        public LoadProfilesPlugin_Interface()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Created after InitializeComponent so the combo boxes touched below already exist;
            // the dataset object is built even when the reads that follow fail.
            profiles = new dsLoadProfiles();
            // Any exception from the two reads, the list fill or the subscription lands in the
            // catch, which only shows a message. If it happens before the subscription line, no
            // Changed handler is attached and the chooser is not rebuilt while this screen lives.
            try
            {
                //read all the contents of the database and store them into the dataset.
                DataAccessManager.ReadData("Get_Load_Details", profiles.Tables["LoadDetails"], null, false);
                DataAccessManager.ReadData("Get_User_Defined_Loads", profiles.Tables["UserDefinedLoads"], null, false);

                //initilise the startup values
                cmbLoadSelect.BeginUpdate();
                // Cleared before filling so the list holds exactly the items readAllLoadDetails
                // returns; BeginUpdate above and EndUpdate below hold back repainting while the
                // items are added.
                cmbLoadSelect.Items.Clear();
                // Initialise the load list
                foreach (object item in LoadProfileManager.readAllLoadDetails())
                {
                    cmbLoadSelect.Items.Add(item);
                }
                cmbLoadSelect.EndUpdate();

                // Register the event listener to capture any list changes
                LoadProfileManager.Changed += new LoadListChangedEventHandler(Loads_Changed);
            }
            catch (Exception)
            {
                MessageBox.Show("An error occured while trying to access your previously saved load profiles. Please check that your database connections are correct, or contact support. To connect to the correct database, please go to Tools->Options menu and select the pelriTro Database Connection.", "Error while trying to access previous load profiles", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The handler removed below is a new delegate instance. Delegate equality compares
            // target and method, so it still matches the one added in the constructor.
            if (disposing)
            {
                // Changed is static: a disposed screen must stop listening to it.
                LoadProfileManager.Changed -= new LoadListChangedEventHandler(Loads_Changed);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadProfilesPlugin_Interface));
            this.grpBoxSelectMethod = new System.Windows.Forms.GroupBox();
            this.rdoUserDatabase = new System.Windows.Forms.RadioButton();
            this.rdoUserImport = new System.Windows.Forms.RadioButton();
            this.rdoUserDefine = new System.Windows.Forms.RadioButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.grpLoadDescription = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbAvailableSubstations = new System.Windows.Forms.ComboBox();
            this.cmbRegion = new System.Windows.Forms.ComboBox();
            this.lblConnectionPoint = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtLoadNMI = new System.Windows.Forms.TextBox();
            this.lblLoadNMIInput = new System.Windows.Forms.Label();
            this.txtLoadName = new System.Windows.Forms.TextBox();
            this.lblLoadName = new System.Windows.Forms.Label();
            this.grpSimpleLoad = new System.Windows.Forms.GroupBox();
            this.grpCSVLoad = new System.Windows.Forms.GroupBox();
            this.btnImportCSV = new System.Windows.Forms.Button();
            this.txtImportFilePath = new System.Windows.Forms.TextBox();
            this.btnImportBrowse = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.grpCommonDetails = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.txtPeakUsage = new System.Windows.Forms.TextBox();
            this.txtBaseUsage = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnCSVView = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbLoadSelect = new System.Windows.Forms.ComboBox();
            this.grpDeleteLoads = new System.Windows.Forms.GroupBox();
            this.grpEditCSVLoad = new System.Windows.Forms.GroupBox();
            this.lblAddCSV = new System.Windows.Forms.Label();
            this.btnAddCSV = new System.Windows.Forms.Button();
            this.txtAddCSVBrowse = new System.Windows.Forms.TextBox();
            this.btnAddCSVBrowse = new System.Windows.Forms.Button();
            this.grpEditSimpleLoad = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.txtEditPeakUsage = new System.Windows.Forms.TextBox();
            this.txtEditBaseUsage = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.cmbEditTransmission = new System.Windows.Forms.ComboBox();
            this.cmbEditRegion = new System.Windows.Forms.ComboBox();
            this.txtEditNMI = new System.Windows.Forms.TextBox();
            this.txtEditName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lblLoadNMI = new System.Windows.Forms.Label();
            this.lblLoadSubstationHeader = new System.Windows.Forms.Label();
            this.lblLoadRegionHeader = new System.Windows.Forms.Label();
            this.lblLoadNameHeader = new System.Windows.Forms.Label();
            this.btnDeleteLoad = new System.Windows.Forms.Button();
            this.btnSaveChanges = new System.Windows.Forms.Button();
            this.grpBoxSelectMethod.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.grpLoadDescription.SuspendLayout();
            this.grpSimpleLoad.SuspendLayout();
            this.grpCSVLoad.SuspendLayout();
            this.grpCommonDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.grpDeleteLoads.SuspendLayout();
            this.grpEditCSVLoad.SuspendLayout();
            this.grpEditSimpleLoad.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxSelectMethod
            // 
            this.grpBoxSelectMethod.Controls.Add(this.rdoUserDatabase);
            this.grpBoxSelectMethod.Controls.Add(this.rdoUserImport);
            this.grpBoxSelectMethod.Controls.Add(this.rdoUserDefine);
            this.grpBoxSelectMethod.Location = new System.Drawing.Point(640, 800);
            this.grpBoxSelectMethod.Name = "grpBoxSelectMethod";
            this.grpBoxSelectMethod.Size = new System.Drawing.Size(328, 144);
            this.grpBoxSelectMethod.TabIndex = 2;
            this.grpBoxSelectMethod.TabStop = false;
            this.grpBoxSelectMethod.Text = "How Would You Like to Define your Load?";
            this.grpBoxSelectMethod.Visible = false;
            // 
            // rdoUserDatabase
            // 
            this.rdoUserDatabase.Location = new System.Drawing.Point(24, 88);
            this.rdoUserDatabase.Name = "rdoUserDatabase";
            this.rdoUserDatabase.Size = new System.Drawing.Size(280, 24);
            this.rdoUserDatabase.TabIndex = 2;
            this.rdoUserDatabase.Text = "Retrive Infomation from the pelriTro Database";
            this.rdoUserDatabase.CheckedChanged += new System.EventHandler(this.rdoUserDefine_CheckedChanged);
            // 
            // rdoUserImport
            // 
            this.rdoUserImport.Location = new System.Drawing.Point(24, 56);
            this.rdoUserImport.Name = "rdoUserImport";
            this.rdoUserImport.Size = new System.Drawing.Size(280, 16);
            this.rdoUserImport.TabIndex = 1;
            this.rdoUserImport.Text = "Import Data from a Comma seperated (CSV) file";
            this.rdoUserImport.CheckedChanged += new System.EventHandler(this.rdoUserDefine_CheckedChanged);
            // 
            // rdoUserDefine
            // 
            this.rdoUserDefine.Checked = true;
            this.rdoUserDefine.Location = new System.Drawing.Point(24, 24);
            this.rdoUserDefine.Name = "rdoUserDefine";
            this.rdoUserDefine.Size = new System.Drawing.Size(280, 16);
            this.rdoUserDefine.TabIndex = 0;
            this.rdoUserDefine.TabStop = true;
            this.rdoUserDefine.Text = "Define The Load Myself";
            this.rdoUserDefine.CheckedChanged += new System.EventHandler(this.rdoUserDefine_CheckedChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(952, 480);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.tabControl1.TabIndex = 6;
            this.tabControl1.TabStop = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.grpLoadDescription);
            this.tabPage1.Controls.Add(this.grpSimpleLoad);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(944, 454);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Create a new load trace";
            // 
            // grpLoadDescription
            // 
            this.grpLoadDescription.Controls.Add(this.label13);
            this.grpLoadDescription.Controls.Add(this.cmbAvailableSubstations);
            this.grpLoadDescription.Controls.Add(this.cmbRegion);
            this.grpLoadDescription.Controls.Add(this.lblConnectionPoint);
            this.grpLoadDescription.Controls.Add(this.label1);
            this.grpLoadDescription.Controls.Add(this.label11);
            this.grpLoadDescription.Controls.Add(this.label9);
            this.grpLoadDescription.Controls.Add(this.txtLoadNMI);
            this.grpLoadDescription.Controls.Add(this.lblLoadNMIInput);
            this.grpLoadDescription.Controls.Add(this.txtLoadName);
            this.grpLoadDescription.Controls.Add(this.lblLoadName);
            this.grpLoadDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpLoadDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpLoadDescription.Location = new System.Drawing.Point(0, 0);
            this.grpLoadDescription.Name = "grpLoadDescription";
            this.grpLoadDescription.Size = new System.Drawing.Size(944, 159);
            this.grpLoadDescription.TabIndex = 22;
            this.grpLoadDescription.TabStop = false;
            this.grpLoadDescription.Text = "Describe the Load";
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(528, 120);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(360, 40);
            this.label13.TabIndex = 19;
            this.label13.Text = "(leave this field blank if you do not know and pelriTro will assume your load is lo" +
                "cated at the Regional Reference Node)";
            // 
            // cmbAvailableSubstations
            // 
            this.cmbAvailableSubstations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbAvailableSubstations.Location = new System.Drawing.Point(160, 120);
            this.cmbAvailableSubstations.Name = "cmbAvailableSubstations";
            this.cmbAvailableSubstations.Size = new System.Drawing.Size(352, 21);
            this.cmbAvailableSubstations.TabIndex = 4;
            // 
            // cmbRegion
            // 
            this.cmbRegion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbRegion.Items.AddRange(new object[] {
            "Queensland",
            "New South Wales",
            "Victoria",
            "South Australia",
            "Tasmania",
            "Snowy"});
            this.cmbRegion.Location = new System.Drawing.Point(160, 88);
            this.cmbRegion.Name = "cmbRegion";
            this.cmbRegion.Size = new System.Drawing.Size(352, 21);
            this.cmbRegion.TabIndex = 3;
            this.cmbRegion.SelectedIndexChanged += new System.EventHandler(this.cmbRegion_SelectedIndexChanged);
            // 
            // lblConnectionPoint
            // 
            this.lblConnectionPoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConnectionPoint.Location = new System.Drawing.Point(24, 120);
            this.lblConnectionPoint.Name = "lblConnectionPoint";
            this.lblConnectionPoint.Size = new System.Drawing.Size(136, 24);
            this.lblConnectionPoint.TabIndex = 14;
            this.lblConnectionPoint.Text = "Transmission Substation:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(24, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 13;
            this.label1.Text = "Region:";
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(528, 56);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(296, 32);
            this.label11.TabIndex = 12;
            this.label11.Text = "The AEMO\'s National Metering Identifier\n\r(leave this field blank if you do not know what it is)";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(528, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(296, 24);
            this.label9.TabIndex = 11;
            this.label9.Text = "(plain text name that will be used throughout pelriTro)";
            // 
            // txtLoadNMI
            // 
            this.txtLoadNMI.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLoadNMI.Location = new System.Drawing.Point(160, 56);
            this.txtLoadNMI.Name = "txtLoadNMI";
            this.txtLoadNMI.Size = new System.Drawing.Size(352, 20);
            this.txtLoadNMI.TabIndex = 2;
            this.txtLoadNMI.Text = "";
            // 
            // lblLoadNMIInput
            // 
            this.lblLoadNMIInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadNMIInput.Location = new System.Drawing.Point(24, 56);
            this.lblLoadNMIInput.Name = "lblLoadNMIInput";
            this.lblLoadNMIInput.Size = new System.Drawing.Size(96, 16);
            this.lblLoadNMIInput.TabIndex = 10;
            this.lblLoadNMIInput.Text = "Load NMI:";
            // 
            // txtLoadName
            // 
            this.txtLoadName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLoadName.Location = new System.Drawing.Point(160, 24);
            this.txtLoadName.MaxLength = 50;
            this.txtLoadName.Name = "txtLoadName";
            this.txtLoadName.Size = new System.Drawing.Size(352, 20);
            this.txtLoadName.TabIndex = 1;
            this.txtLoadName.Text = "";
            // 
            // lblLoadName
            // 
            this.lblLoadName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadName.Location = new System.Drawing.Point(24, 24);
            this.lblLoadName.Name = "lblLoadName";
            this.lblLoadName.Size = new System.Drawing.Size(104, 16);
            this.lblLoadName.TabIndex = 9;
            this.lblLoadName.Text = "Load Name:";
            // 
            // grpSimpleLoad
            // 
            this.grpSimpleLoad.Controls.Add(this.grpCSVLoad);
            this.grpSimpleLoad.Controls.Add(this.grpCommonDetails);
            this.grpSimpleLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpSimpleLoad.Location = new System.Drawing.Point(0, 163);
            this.grpSimpleLoad.Name = "grpSimpleLoad";
            this.grpSimpleLoad.Size = new System.Drawing.Size(944, 276);
            this.grpSimpleLoad.TabIndex = 18;
            this.grpSimpleLoad.TabStop = false;
            this.grpSimpleLoad.Text = "Please define the load trace";
            // 
            // grpCSVLoad
            // 
            this.grpCSVLoad.Controls.Add(this.btnImportCSV);
            this.grpCSVLoad.Controls.Add(this.txtImportFilePath);
            this.grpCSVLoad.Controls.Add(this.btnImportBrowse);
            this.grpCSVLoad.Controls.Add(this.label4);
            this.grpCSVLoad.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpCSVLoad.Location = new System.Drawing.Point(3, 160);
            this.grpCSVLoad.Name = "grpCSVLoad";
            this.grpCSVLoad.Size = new System.Drawing.Size(938, 112);
            this.grpCSVLoad.TabIndex = 20;
            this.grpCSVLoad.TabStop = false;
            this.grpCSVLoad.Text = "OPTION 2 - Import CSV Load Trace";
            // 
            // btnImportCSV
            // 
            this.btnImportCSV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportCSV.Location = new System.Drawing.Point(496, 72);
            this.btnImportCSV.Name = "btnImportCSV";
            this.btnImportCSV.Size = new System.Drawing.Size(120, 24);
            this.btnImportCSV.TabIndex = 11;
            this.btnImportCSV.Text = "Start Import Wizard";
            this.btnImportCSV.Click += new System.EventHandler(this.btnImportCSV_Click);
            // 
            // txtImportFilePath
            // 
            this.txtImportFilePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtImportFilePath.Location = new System.Drawing.Point(8, 72);
            this.txtImportFilePath.Name = "txtImportFilePath";
            this.txtImportFilePath.Size = new System.Drawing.Size(384, 20);
            this.txtImportFilePath.TabIndex = 9;
            this.txtImportFilePath.Text = "";
            this.txtImportFilePath.TextChanged += new System.EventHandler(this.txtImportFilePath_TextChanged);
            // 
            // btnImportBrowse
            // 
            this.btnImportBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportBrowse.Location = new System.Drawing.Point(408, 72);
            this.btnImportBrowse.Name = "btnImportBrowse";
            this.btnImportBrowse.Size = new System.Drawing.Size(72, 24);
            this.btnImportBrowse.TabIndex = 10;
            this.btnImportBrowse.Text = "Browse...";
            this.btnImportBrowse.Click += new System.EventHandler(this.btnImportBrowse_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(392, 40);
            this.label4.TabIndex = 2;
            this.label4.Text = "Click on Browse to locate your file then click Start Import Wizard.\n\rPlease note" +
                ": data must be in half hour periods.";
            // 
            // grpCommonDetails
            // 
            this.grpCommonDetails.Controls.Add(this.pictureBox1);
            this.grpCommonDetails.Controls.Add(this.label6);
            this.grpCommonDetails.Controls.Add(this.label2);
            this.grpCommonDetails.Controls.Add(this.btnSave);
            this.grpCommonDetails.Controls.Add(this.txtPeakUsage);
            this.grpCommonDetails.Controls.Add(this.txtBaseUsage);
            this.grpCommonDetails.Controls.Add(this.label7);
            this.grpCommonDetails.Controls.Add(this.label3);
            this.grpCommonDetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpCommonDetails.Location = new System.Drawing.Point(3, 16);
            this.grpCommonDetails.Name = "grpCommonDetails";
            this.grpCommonDetails.Size = new System.Drawing.Size(938, 144);
            this.grpCommonDetails.TabIndex = 1;
            this.grpCommonDetails.TabStop = false;
            this.grpCommonDetails.Text = "OPTION 1 - Simple Load Trace";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(712, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(200, 120);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(14, 72);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(696, 24);
            this.label6.TabIndex = 4;
            this.label6.Text = "Please approximate how much additional energy you consume, on average, between th" +
                "e hours of 7am and 10pm on working weekdays.";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(14, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Peak Consumption (MW):";
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Location = new System.Drawing.Point(286, 96);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(112, 32);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Save Simple Load Profile";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtPeakUsage
            // 
            this.txtPeakUsage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPeakUsage.Location = new System.Drawing.Point(174, 104);
            this.txtPeakUsage.Name = "txtPeakUsage";
            this.txtPeakUsage.Size = new System.Drawing.Size(56, 20);
            this.txtPeakUsage.TabIndex = 7;
            this.txtPeakUsage.Text = "0";
            this.txtPeakUsage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtBaseUsage
            // 
            this.txtBaseUsage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBaseUsage.Location = new System.Drawing.Point(174, 48);
            this.txtBaseUsage.Name = "txtBaseUsage";
            this.txtBaseUsage.Size = new System.Drawing.Size(56, 20);
            this.txtBaseUsage.TabIndex = 6;
            this.txtBaseUsage.Text = "0";
            this.txtBaseUsage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(14, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(608, 24);
            this.label7.TabIndex = 5;
            this.label7.Text = "Please approximate how much energy you consume, on average across all 8760 hours i" +
                "n the year (i.e 24x7 Operation).";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(14, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "Base Consumption (MW):";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnCSVView);
            this.tabPage2.Controls.Add(this.btnCancel);
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.cmbLoadSelect);
            this.tabPage2.Controls.Add(this.grpDeleteLoads);
            this.tabPage2.Controls.Add(this.btnDeleteLoad);
            this.tabPage2.Controls.Add(this.btnSaveChanges);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(944, 441);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Edit or delete an existing load trace";
            // 
            // btnCSVView
            // 
            this.btnCSVView.Location = new System.Drawing.Point(344, 24);
            this.btnCSVView.Name = "btnCSVView";
            this.btnCSVView.Size = new System.Drawing.Size(112, 32);
            this.btnCSVView.TabIndex = 13;
            this.btnCSVView.Text = "View Current Data";
            this.btnCSVView.Visible = false;
            this.btnCSVView.Click += new System.EventHandler(this.btnShowCSVData_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(728, 456);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 32);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 8);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(584, 24);
            this.label10.TabIndex = 6;
            this.label10.Text = "To edit or delete an existing load trace, please select the load name from the fol" +
                "lowing listing of available loads:";
            // 
            // cmbLoadSelect
            // 
            this.cmbLoadSelect.Location = new System.Drawing.Point(48, 32);
            this.cmbLoadSelect.Name = "cmbLoadSelect";
            this.cmbLoadSelect.Size = new System.Drawing.Size(280, 21);
            this.cmbLoadSelect.TabIndex = 1;
            this.cmbLoadSelect.Text = "Select a Load...";
            this.cmbLoadSelect.SelectedIndexChanged += new System.EventHandler(this.cmbLoadSelect_SelectedIndexChanged);
            // 
            // grpDeleteLoads
            // 
            this.grpDeleteLoads.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDeleteLoads.Controls.Add(this.grpEditCSVLoad);
            this.grpDeleteLoads.Controls.Add(this.label15);
            this.grpDeleteLoads.Controls.Add(this.label22);
            this.grpDeleteLoads.Controls.Add(this.label18);
            this.grpDeleteLoads.Controls.Add(this.grpEditSimpleLoad);
            this.grpDeleteLoads.Controls.Add(this.cmbEditTransmission);
            this.grpDeleteLoads.Controls.Add(this.cmbEditRegion);
            this.grpDeleteLoads.Controls.Add(this.txtEditNMI);
            this.grpDeleteLoads.Controls.Add(this.txtEditName);
            this.grpDeleteLoads.Controls.Add(this.label5);
            this.grpDeleteLoads.Controls.Add(this.lblLoadNMI);
            this.grpDeleteLoads.Controls.Add(this.lblLoadSubstationHeader);
            this.grpDeleteLoads.Controls.Add(this.lblLoadRegionHeader);
            this.grpDeleteLoads.Controls.Add(this.lblLoadNameHeader);
            this.grpDeleteLoads.Location = new System.Drawing.Point(0, 64);
            this.grpDeleteLoads.Name = "grpDeleteLoads";
            this.grpDeleteLoads.Size = new System.Drawing.Size(944, 346);
            this.grpDeleteLoads.TabIndex = 4;
            this.grpDeleteLoads.TabStop = false;
            this.grpDeleteLoads.Text = "Currently Defined Load Details";
            // 
            // grpEditCSVLoad
            // 
            this.grpEditCSVLoad.Controls.Add(this.lblAddCSV);
            this.grpEditCSVLoad.Controls.Add(this.btnAddCSV);
            this.grpEditCSVLoad.Controls.Add(this.txtAddCSVBrowse);
            this.grpEditCSVLoad.Controls.Add(this.btnAddCSVBrowse);
            this.grpEditCSVLoad.Location = new System.Drawing.Point(19, 203);
            this.grpEditCSVLoad.Name = "grpEditCSVLoad";
            this.grpEditCSVLoad.Size = new System.Drawing.Size(920, 136);
            this.grpEditCSVLoad.TabIndex = 36;
            this.grpEditCSVLoad.TabStop = false;
            this.grpEditCSVLoad.Text = "CSV Load Profile";
            this.grpEditCSVLoad.Visible = false;
            // 
            // lblAddCSV
            // 
            this.lblAddCSV.Location = new System.Drawing.Point(24, 24);
            this.lblAddCSV.Name = "lblAddCSV";
            this.lblAddCSV.Size = new System.Drawing.Size(400, 23);
            this.lblAddCSV.TabIndex = 6;
            this.lblAddCSV.Text = "Add CSV data to your existing load profile using the CSV import wizard:";
            // 
            // btnAddCSV
            // 
            this.btnAddCSV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddCSV.Location = new System.Drawing.Point(504, 48);
            this.btnAddCSV.Name = "btnAddCSV";
            this.btnAddCSV.Size = new System.Drawing.Size(120, 24);
            this.btnAddCSV.TabIndex = 9;
            this.btnAddCSV.Text = "Start Import Wizard";
            this.btnAddCSV.Click += new System.EventHandler(this.btnAddCSV_Click);
            // 
            // txtAddCSVBrowse
            // 
            this.txtAddCSVBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAddCSVBrowse.Location = new System.Drawing.Point(16, 48);
            this.txtAddCSVBrowse.Name = "txtAddCSVBrowse";
            this.txtAddCSVBrowse.Size = new System.Drawing.Size(384, 20);
            this.txtAddCSVBrowse.TabIndex = 7;
            this.txtAddCSVBrowse.Text = "";
            // 
            // btnAddCSVBrowse
            // 
            this.btnAddCSVBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddCSVBrowse.Location = new System.Drawing.Point(416, 48);
            this.btnAddCSVBrowse.Name = "btnAddCSVBrowse";
            this.btnAddCSVBrowse.Size = new System.Drawing.Size(72, 24);
            this.btnAddCSVBrowse.TabIndex = 8;
            this.btnAddCSVBrowse.Text = "Browse...";
            this.btnAddCSVBrowse.Click += new System.EventHandler(this.btnAddCSVBrowse_Click);
            // 
            // grpEditSimpleLoad
            // 
            this.grpEditSimpleLoad.Controls.Add(this.label16);
            this.grpEditSimpleLoad.Controls.Add(this.label17);
            this.grpEditSimpleLoad.Controls.Add(this.txtEditPeakUsage);
            this.grpEditSimpleLoad.Controls.Add(this.txtEditBaseUsage);
            this.grpEditSimpleLoad.Controls.Add(this.label19);
            this.grpEditSimpleLoad.Controls.Add(this.label20);
            this.grpEditSimpleLoad.Location = new System.Drawing.Point(19, 203);
            this.grpEditSimpleLoad.Name = "grpEditSimpleLoad";
            this.grpEditSimpleLoad.Size = new System.Drawing.Size(920, 136);
            this.grpEditSimpleLoad.TabIndex = 35;
            this.grpEditSimpleLoad.TabStop = false;
            this.grpEditSimpleLoad.Text = "Simple Load";
            this.grpEditSimpleLoad.Visible = false;
            // 
            // label16
            // 
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(16, 72);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(696, 24);
            this.label16.TabIndex = 9;
            this.label16.Text = "Please approximate how much additional energy you consume, on average, between th" +
                "e hours of 7am and 10pm on working weekdays.";
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(16, 104);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(144, 16);
            this.label17.TabIndex = 7;
            this.label17.Text = "Peak Consumption (MW):";
            // 
            // txtEditPeakUsage
            // 
            this.txtEditPeakUsage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEditPeakUsage.Location = new System.Drawing.Point(176, 104);
            this.txtEditPeakUsage.Name = "txtEditPeakUsage";
            this.txtEditPeakUsage.Size = new System.Drawing.Size(56, 20);
            this.txtEditPeakUsage.TabIndex = 12;
            this.txtEditPeakUsage.Text = "0";
            this.txtEditPeakUsage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtEditBaseUsage
            // 
            this.txtEditBaseUsage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEditBaseUsage.Location = new System.Drawing.Point(176, 48);
            this.txtEditBaseUsage.Name = "txtEditBaseUsage";
            this.txtEditBaseUsage.Size = new System.Drawing.Size(56, 20);
            this.txtEditBaseUsage.TabIndex = 11;
            this.txtEditBaseUsage.Text = "0";
            this.txtEditBaseUsage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(16, 24);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(608, 24);
            this.label19.TabIndex = 10;
            this.label19.Text = "Please approximate how much energy you consume, on average across all 8760 hours i" +
                "n the year (i.e 24x7 Operation).";
            // 
            // label20
            // 
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(16, 48);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(152, 16);
            this.label20.TabIndex = 8;
            this.label20.Text = "Base Consumption (MW):";
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(552, 96);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(296, 32);
            this.label15.TabIndex = 34;
            this.label15.Text = "The AEMO\'s National Metering Identifier\n\r(leave this field blank if you do not know what it is)";
            // 
            // label22
            // 
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(552, 64);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(296, 24);
            this.label22.TabIndex = 33;
            this.label22.Text = "(plain text name that will be used throughout pelriTro)";
            // 
            // label18
            // 
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(552, 160);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(360, 40);
            this.label18.TabIndex = 32;
            this.label18.Text = "(leave this field blank if you do not know and pelriTro will assume your load is lo" +
                "cated at the Regional Reference Node)";
            // 
            // cmbEditTransmission
            // 
            this.cmbEditTransmission.Enabled = false;
            this.cmbEditTransmission.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbEditTransmission.Location = new System.Drawing.Point(176, 160);
            this.cmbEditTransmission.Name = "cmbEditTransmission";
            this.cmbEditTransmission.Size = new System.Drawing.Size(352, 21);
            this.cmbEditTransmission.TabIndex = 5;
            // 
            // cmbEditRegion
            // 
            this.cmbEditRegion.Enabled = false;
            this.cmbEditRegion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbEditRegion.Items.AddRange(new object[] {
            "Queensland",
            "New South Wales",
            "Victoria",
            "South Australia",
            "Tasmania",
            "Snowy"});
            this.cmbEditRegion.Location = new System.Drawing.Point(176, 128);
            this.cmbEditRegion.Name = "cmbEditRegion";
            this.cmbEditRegion.Size = new System.Drawing.Size(352, 21);
            this.cmbEditRegion.TabIndex = 4;
            this.cmbEditRegion.SelectedIndexChanged += new System.EventHandler(this.cmbEditRegion_SelectedIndexChanged);
            // 
            // txtEditNMI
            // 
            this.txtEditNMI.Enabled = false;
            this.txtEditNMI.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEditNMI.Location = new System.Drawing.Point(176, 96);
            this.txtEditNMI.Name = "txtEditNMI";
            this.txtEditNMI.Size = new System.Drawing.Size(352, 20);
            this.txtEditNMI.TabIndex = 3;
            this.txtEditNMI.Text = "";
            // 
            // txtEditName
            // 
            this.txtEditName.Enabled = false;
            this.txtEditName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEditName.Location = new System.Drawing.Point(176, 64);
            this.txtEditName.MaxLength = 50;
            this.txtEditName.Name = "txtEditName";
            this.txtEditName.Size = new System.Drawing.Size(352, 20);
            this.txtEditName.TabIndex = 2;
            this.txtEditName.Text = "";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(384, 32);
            this.label5.TabIndex = 24;
            this.label5.Text = "For the load profile you have selected above, the pelriTro database contains the fo" +
                "llowing data describing the load:";
            // 
            // lblLoadNMI
            // 
            this.lblLoadNMI.Location = new System.Drawing.Point(32, 96);
            this.lblLoadNMI.Name = "lblLoadNMI";
            this.lblLoadNMI.Size = new System.Drawing.Size(72, 24);
            this.lblLoadNMI.TabIndex = 17;
            this.lblLoadNMI.Text = "Load NMI:";
            // 
            // lblLoadSubstationHeader
            // 
            this.lblLoadSubstationHeader.Location = new System.Drawing.Point(32, 160);
            this.lblLoadSubstationHeader.Name = "lblLoadSubstationHeader";
            this.lblLoadSubstationHeader.Size = new System.Drawing.Size(136, 24);
            this.lblLoadSubstationHeader.TabIndex = 4;
            this.lblLoadSubstationHeader.Text = "Transmission Substation:";
            // 
            // lblLoadRegionHeader
            // 
            this.lblLoadRegionHeader.Location = new System.Drawing.Point(32, 128);
            this.lblLoadRegionHeader.Name = "lblLoadRegionHeader";
            this.lblLoadRegionHeader.Size = new System.Drawing.Size(88, 24);
            this.lblLoadRegionHeader.TabIndex = 3;
            this.lblLoadRegionHeader.Text = "Load Region:";
            // 
            // lblLoadNameHeader
            // 
            this.lblLoadNameHeader.Location = new System.Drawing.Point(32, 64);
            this.lblLoadNameHeader.Name = "lblLoadNameHeader";
            this.lblLoadNameHeader.Size = new System.Drawing.Size(88, 24);
            this.lblLoadNameHeader.TabIndex = 2;
            this.lblLoadNameHeader.Text = "Load Name:";
            // 
            // btnDeleteLoad
            // 
            this.btnDeleteLoad.Location = new System.Drawing.Point(504, 456);
            this.btnDeleteLoad.Name = "btnDeleteLoad";
            this.btnDeleteLoad.Size = new System.Drawing.Size(104, 32);
            this.btnDeleteLoad.TabIndex = 10;
            this.btnDeleteLoad.Text = "Delete this Load";
            this.btnDeleteLoad.Click += new System.EventHandler(this.btnDeleteLoad_Click);
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Location = new System.Drawing.Point(616, 456);
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(104, 32);
            this.btnSaveChanges.TabIndex = 11;
            this.btnSaveChanges.Text = "Save Changes";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // LoadProfilesPlugin_Interface
            // 
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.grpBoxSelectMethod);
            this.Name = "LoadProfilesPlugin_Interface";
            this.Size = new System.Drawing.Size(952, 483);
            this.Load += new System.EventHandler(this.LoadProfilesPlugin_Interface_Load);
            this.grpBoxSelectMethod.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.grpLoadDescription.ResumeLayout(false);
            this.grpLoadDescription.PerformLayout();
            this.grpSimpleLoad.ResumeLayout(false);
            this.grpCSVLoad.ResumeLayout(false);
            this.grpCSVLoad.PerformLayout();
            this.grpCommonDetails.ResumeLayout(false);
            this.grpCommonDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.grpDeleteLoads.ResumeLayout(false);
            this.grpDeleteLoads.PerformLayout();
            this.grpEditCSVLoad.ResumeLayout(false);
            this.grpEditCSVLoad.PerformLayout();
            this.grpEditSimpleLoad.ResumeLayout(false);
            this.grpEditSimpleLoad.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void LoadProfilesPlugin_Interface_Load(object sender, System.EventArgs e)
        {
            // Index 1 is New South Wales in the designer's item list. Setting it raises
            // SelectedIndexChanged, so cmbRegion_SelectedIndexChanged loads the NSW1 substations,
            // and getRegion has a selection to read when saving.
            cmbRegion.SelectedIndex = 1;
        }

        private void rdoUserDefine_CheckedChanged(object sender, EventArgs e)
        {
            switch (((System.Windows.Forms.RadioButton)sender).Name)
            {
                case "rdoUserDefine":
                    break;
                case "rdoUserImport":
                    break;
                case "rdoUserDatabase":
                    break;
            }
        }

        //The following function triggers after a Region was selected
        private void cmbRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            //gets the users chosen region and the query name to get the connectioin information from
            try
            {
                // getRegion maps the selected display name to a code; for example, picking
                // Victoria passes Region = VIC1 to the query.
                string region = getRegion();
                string query = "Connection_Point_Info";
                //initializes the Dictionary
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                //adds the region to the dictionary
                parameters.Add("Region", region);
                //adds the connection information in the dictionary to the datatable Substations
                Substations = new DataTable("Substations");
                // ReadData fills the fresh table with the query result. A failure here jumps to
                // the catch before the clear below, so the previous substation items stay in the
                // combo box.
                DataAccessManager.ReadData(query, Substations, parameters, false);
                //clears the current entries from the combo box
                cmbAvailableSubstations.Items.Clear();
                //For each connection record add it to the combo box
                for (int i = 0; i < Substations.Rows.Count; i++)
                {
                    // Only the first column of each row is added, and that value is what the save
                    // and import handlers later store as the connection point ID.
                    cmbAvailableSubstations.Items.Add(Substations.Rows[i][0]);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Your connection point details could not be found. This could mean the database does not exists, or the program is not pointing to the correct database. To connect to the correct database, please go to Tools->Options menu and select the correct pelriTro Database Connection.", "Could not find the pelriTro database", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Event that will be called whenever the save button is clicked
        /// It will check that all the required fields have been entered, and then create a a LoadProfileInput object to store it in the database
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            string name = txtLoadName.Text;
            string region = getRegion();
            double peakUse;
            double baseUse;
            // Stays true unless keyExists reports that the name is already stored.
            bool nameAdd = true;

            // Assigned on every branch below before use: either the selected substation's text or
            // a default code chosen from the region.
            string ConnectionID;

            // An empty name is rejected here. A name made only of spaces passes, because the test
            // compares against string.Empty.
            if (name != string.Empty)
            {
                //check that something is in the base and peak usage and that the numbers aren't rubbish
                if (Double.TryParse(txtPeakUsage.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out peakUse) && Double.TryParse(txtBaseUsage.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out baseUse) && txtLoadName.Text != string.Empty)
                {
                    //check if the name is a duplicate name that already exists, returns true if exists
                    if (LoadProfileManager.keyExists(name))
                    {
                        nameAdd = false;
                    }
                    // After this if/else, both the save path and the duplicate-name message fall
                    // through to clearInputValues, so the entered name and NMI are emptied in
                    // either case.
                    if (nameAdd)
                    {
                        //If the user has no substaion selected store the region reference node code in the database
                        if (cmbAvailableSubstations.SelectedItem == null)
                        {
                            // With no substation chosen, the region code picks a fixed connection
                            // point: QLD1 gives QREF1, NSW1 gives NREF1, VIC1 gives VREF1 and SA1
                            // gives SAREF1. Any other code, such as TAS1 or SNOWY1, falls to the
                            // default VREF1.
                            switch (region)
                            {
                                case "QLD1":
                                    ConnectionID = "QREF1";
                                    break;
                                case "NSW1":
                                    ConnectionID = "NREF1";
                                    break;
                                case "VIC1":
                                    ConnectionID = "VREF1";
                                    break;
                                case "SA1":
                                    ConnectionID = "SAREF1";
                                    break;
                                default:
                                    ConnectionID = "VREF1";
                                    break;
                            }
                        }
                        else
                        {
                            // The substation text is stored as it appears, taken from column 0 of
                            // the Connection_Point_Info result.
                            ConnectionID = cmbAvailableSubstations.SelectedItem.ToString();
                        }

                        //creat a LoadProfileInput object with  all the required attributes
                        LoadProfileInput newProfile = new LoadProfileInput();
                        //set the load name
                        newProfile.LoadDetails.LoadId = name;
                        //set the region
                        newProfile.LoadDetails.RegionId = region;
                        //set the transmission substation
                        newProfile.LoadDetails.ConnectionPointId = ConnectionID;
                        //SET the load trace type
                        newProfile.LoadDetails.loadType = LoadDetailsInput.TypeOfLoads.Simple;
                        //set the measurment unit used in the users load
                        //3 = MW (the default unit)
                        newProfile.LoadDetails.UnitsUsed = 3;
                        //set the base usage
                        newProfile.SimpleBaseComponent = baseUse;
                        //set the peak usage
                        newProfile.SimplePeakComponent = peakUse;
                        //set the NMI
                        newProfile.LoadDetails.LoadNMI = txtLoadNMI.Text;

                        //save the loadprofile to the database
                        LoadProfileManager.saveLoadProfile(newProfile);
                    }
                    else
                    {
                        //display that the load name cannot be saved because it is a duplicate name.
                        MessageBox.Show("You have entered a Load Name which already exists, please change the load name, or delete the entry with the same load name.", "Load Name Already Exists", MessageBoxButtons.OK);
                    }
                }
                else
                {
                    // Reached when either number fails to parse under the current culture with
                    // NumberStyles.Number. In an en-US culture "1,250.5" parses to 1250.5, while
                    // "1e3" or an empty box fails. Returning here skips clearInputValues, so the
                    // user's values stay for correction.
                    MessageBox.Show("You have not entered all numerical values for your Peak and Base usage profile. Please check these values and try again. Your Load Profile has not been saved.", "Load Profile Not Saved", MessageBoxButtons.OK);
                    return;
                }
                //clear all of the input boxes
                clearInputValues();
            }
            else
            {
                MessageBox.Show("Please enter a name for the load.", "Enter a Load Name", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Function to clear the values in all of the user input boxes
        /// </summary>
        private void clearInputValues()
        {
            // Leaves the region and substation selections as they are, so the next load starts
            // from the same connection point choice.
            txtLoadName.Clear();
            txtLoadNMI.Clear();            
            // The usage boxes go back to "0", the designer's starting text, rather than empty, so
            // they still parse if left untouched.
            txtBaseUsage.Text = "0";
            txtPeakUsage.Text = "0";
        }

        /// <summary>
        /// Function returns the Database Region Code based on user Input
        /// </summary>
        private string getRegion()
        {
            // determine region value (used in DB)
            switch (cmbRegion.SelectedItem.ToString())
            {
                // Matches the exact display strings in cmbRegion's items. cmbRegion must have a
                // selection, since SelectedItem.ToString is called directly; the Load handler sets
                // one.
                case "Victoria":
                    return "VIC1";
                case "New South Wales":
                    return "NSW1";
                case "Queensland":
                    return "QLD1";
                case "Snowy":
                    return "SNOWY1";
                case "South Australia":
                    return "SA1";
                case "Tasmania":
                    return "TAS1";
                default:
                    break;
            }
            // Reached only for text outside the six names, which the designer item list does not
            // supply; callers then receive an empty code.
            return string.Empty;
        }

        /// <summary>
        /// Same mapping as getRegion, applied to cmbEditRegion; cmbEditRegion_SelectedIndexChanged
        /// uses it to reload the edit tab's substation list.
        /// </summary>
        private string getEditRegion()
        {
            // determine region value (used in DB)
            switch (cmbEditRegion.SelectedItem.ToString())
            {
                case "Victoria":
                    return "VIC1";
                case "New South Wales":
                    return "NSW1";
                case "Queensland":
                    return "QLD1";
                case "Snowy":
                    return "SNOWY1";
                case "South Australia":
                    return "SA1";
                case "Tasmania":
                    return "TAS1";
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Inverse of getRegion: selects the display name for a stored region code, so SA1 selects
        /// South Australia. A code outside the six leaves the selection unchanged. Setting
        /// SelectedIndex raises SelectedIndexChanged only when the index actually changes, so the
        /// edit tab's substation list reloads only when the region differs from the one already
        /// shown.
        /// </summary>
        private void setRegion(ComboBox combo, string region)
        {
            // determine region value (used in DB)
            switch (region)
            {
                case "QLD1":
                    // determine region string and select in the combobox
                    combo.SelectedIndex = combo.Items.IndexOf("Queensland");
                    break;
                case "NSW1":
                    combo.SelectedIndex = combo.Items.IndexOf("New South Wales");
                    break;
                case "VIC1":
                    combo.SelectedIndex = combo.Items.IndexOf("Victoria");
                    break;
                case "SNOWY1":
                    combo.SelectedIndex = combo.Items.IndexOf("Snowy");
                    break;
                case "SA1":
                    combo.SelectedIndex = combo.Items.IndexOf("South Australia");
                    break;
                case "TAS1":
                    combo.SelectedIndex = combo.Items.IndexOf("Tasmania");
                    break;
                default:
                    break;
            }
        }

        // event fired when user selects a load from the combo box. This function populated the boxes with all of the
        //stored information on that particular load
        private void cmbLoadSelect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // populate the text fields with the values from the selected load
            //Get the Loadname from the database and store it in the txtEditName box
            txtEditName.Text = ((LoadProfileInput)cmbLoadSelect.SelectedItem).LoadDetails.LoadId;
            //Get the Load NMI from the database and store it in the txtEditNMI box
            txtEditNMI.Text = ((LoadProfileInput)cmbLoadSelect.SelectedItem).LoadDetails.LoadNMI;

            //stores the region in the cmbEditRegion cobobox
            setRegion(cmbEditRegion, ((LoadProfileInput)cmbLoadSelect.SelectedItem).LoadDetails.RegionId);

            // Each load type shows its own panel. Simple shows the base and peak values, CSVImport
            // shows the append panel and the View Current Data button, and any other type hides
            // all three.
            if (((LoadProfileInput)cmbLoadSelect.SelectedItem).LoadDetails.loadType == LoadDetailsInput.TypeOfLoads.Simple)
            {
                //sets the visibility of the groupboxes, displays the simple load gorop box but not the
                //CSV one
                grpEditSimpleLoad.Visible = true;
                grpEditCSVLoad.Visible = false;
                //Sets the values of the peak and base usage
                txtEditBaseUsage.Text = ((LoadProfileInput)cmbLoadSelect.SelectedItem).SimpleBaseComponent.ToString();
                txtEditPeakUsage.Text = ((LoadProfileInput)cmbLoadSelect.SelectedItem).SimplePeakComponent.ToString();
                //sets the visibility of the CSV Data View button to hidden
                btnCSVView.Visible = false;
            }
            else if (((LoadProfileInput)cmbLoadSelect.SelectedItem).LoadDetails.loadType == LoadDetailsInput.TypeOfLoads.CSVImport)
            {
                //sets the visibility of the groupboxes, displays the CSV load group box but not the
                //simple one
                grpEditCSVLoad.Visible = true;
                grpEditSimpleLoad.Visible = false;
                //sets the visibility of the CSV Data View button to visible
                btnCSVView.Visible = true;
            }
            else
            {
                grpEditSimpleLoad.Visible = false;
                grpEditCSVLoad.Visible = false;
                btnCSVView.Visible = false;
            }
        }

        /// <summary>
        /// This function is called whenever the delete button is pressed.
        /// Before deleting the selected load the user will be asked to confirm, they can also 
        /// cancel the delete
        /// </summary>
        private void btnDeleteLoad_Click(object sender, System.EventArgs e)
        {
            // Answering No returns before anything is deleted; the YesNo dialog offers no other
            // way out.
            if (MessageBox.Show("Are you sure you want to delete the load " + cmbLoadSelect.SelectedText + "?", "Delete load", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            try
            {
                //passes the load name and the load index as the index is required for when it is inside the arraylist
                LoadProfileManager.deleteLoadProfile(((LoadProfileInput)cmbLoadSelect.SelectedItem).LoadDetails.LoadId, cmbLoadSelect.SelectedIndex);
                // deleteLoadProfile receives both the LoadId and the current index. With no
                // selection, the exception is caught below and only written to the console.
                if (cmbLoadSelect.Items.Count > 0)
                {
                    // Selecting the first remaining load raises SelectedIndexChanged when the
                    // index changes, which refills the edit fields for that load.
                    cmbLoadSelect.SelectedItem = cmbLoadSelect.Items[0];
                }
                else
                {
                    // When no loads remain, the edit fields are emptied and both panels and the
                    // View Current Data button are hidden by hand, because no selection event will do it.
                    cmbLoadSelect.Items.Clear();
                    cmbLoadSelect.Text = "Please Select a Load...";
                    txtEditName.Clear();
                    txtEditBaseUsage.Clear();
                    txtEditNMI.Clear();
                    grpEditSimpleLoad.Visible = false;
                    grpEditCSVLoad.Visible = false;
                    btnCSVView.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the console only; the user sees no message.
                Console.WriteLine(ex.ToString());
            }
        }

        // delegate function fired when the list of loads is changed
        private void Loads_Changed(LoadListEventArgs e)
        {
            //When the list has been changed, update the user chooser combobox
            cmbLoadSelect.BeginUpdate();
            // Rebuilds from LoadProfileManager.currentLoads rather than readAllLoadDetails.
            // Clearing drops the current selection, so the edit fields keep showing the old values
            // until another load is picked.
            cmbLoadSelect.Items.Clear();
            //for all the entries inside the LoadProfileManager variable currentLoads, add it to the combobox
            foreach (object item in LoadProfileManager.currentLoads)
            {
                cmbLoadSelect.Items.Add(item);
            }
            cmbLoadSelect.EndUpdate();
        }

        private void grpCreateNewLoads_Enter(object sender, System.EventArgs e)
        {

        }

        private void btnSimpleLoad_Click(object sender, System.EventArgs e)
        {
            //make the simple Load Panel visible
            grpSimpleLoad.Visible = true;
        }

        /// <summary>
        /// Button to start loading the csv data
        /// Checks the load name and connection point, builds a new load profile from the entered details
        /// and the selected file path, and then starts the import wizard with it.
        /// </summary>
        private void btnImportCSV_Click(object sender, System.EventArgs e)
        {
            //get the settings from the group box on the left
            string loadName = txtLoadName.Text;
            // Left unassigned here. The compiler accepts its use in the try block only because
            // every path that does not assign it returns first.
            string connPoint;
            // Read before any checks, so cmbRegion must already have a selection, as the Load
            // handler arranges.
            string region = getRegion();

            //check that a load name has been entered
            bool validName = true;

            //check to see that the inputs are valid 
            if (loadName != string.Empty)
            {
                //check that the loadname entered does not exists
                if (LoadProfileManager.keyExists(loadName))
                {
                    validName = false;
                }
                if (validName)
                {
                    // get the connection point
                    if (cmbAvailableSubstations.SelectedItem != null)
                    {
                        connPoint = cmbAvailableSubstations.SelectedItem.ToString();
                    }
                    else
                    {
                        // Same fallback table as btnSave_Click: SA1 gives SAREF1, and codes
                        // without a case, such as TAS1, give VREF1.
                        switch (region)
                        {
                            case "QLD1":
                                connPoint = "QREF1";
                                break;
                            case "NSW1":
                                connPoint = "NREF1";
                                break;
                            case "VIC1":
                                connPoint = "VREF1";
                                break;
                            case "SA1":
                                connPoint = "SAREF1";
                                break;
                            default:
                                connPoint = "VREF1";
                                break;
                        }
                    }
                }
                else
                {
                    // user chose a load name that already existed.
                    MessageBox.Show("You have entered a Load Name which already exists, please change the load name, or delete the entry with the same load name.", "Load Name Already Exists", MessageBoxButtons.OK);
                    return;
                }
            }
            else
            {
                MessageBox.Show("Please enter a name for the load.", "Enter a Load Name", MessageBoxButtons.OK);
                return;
            }

            try
            {
                //checks that the file format is valid i.e a string must be selected in the file path textbox
                if (txtImportFilePath.Text != string.Empty)
                {
                    //create the new load profile
                    LoadProfileInput newProfile = new LoadProfileInput();
                    //set the load name
                    newProfile.LoadDetails.LoadId = loadName;
                    //set the region
                    newProfile.LoadDetails.RegionId = region;
                    //set the transmission substation
                    newProfile.LoadDetails.ConnectionPointId = connPoint;
                    // described in LorneLix.Data.DatbaseAccess
                    //SETS THE LOAD TYPE
                    newProfile.LoadDetails.loadType = LoadDetailsInput.TypeOfLoads.CSVImport;
                    //set the measurment unit used in the users load
                    //3 = MW (the default unit)
                    newProfile.LoadDetails.UnitsUsed = 3;
                    //set the NMI
                    newProfile.LoadDetails.LoadNMI = txtLoadNMI.Text;


                    //passes the options chosen above to the CSV import wizard
                    newProfile.CSVFilename = txtImportFilePath.Text;

                    // The new profile is not saved here. It is handed to WizardChooser with true
                    // as the second argument, while btnAddCSV_Click passes an existing profile
                    // with false. ShowDialog blocks until the wizard closes, and the form's inputs
                    // are not cleared afterwards.
                    WizardChooser chooser = new WizardChooser(newProfile, true);
                    chooser.ShowDialog();
                }
                else
                {
                    MessageBox.Show("First click the Browse button and select a load file.");
                    return;
                }

            }
            catch (Exception ex)
            {
                // Any exception from building the profile, or from the wizard while it is open,
                // lands here and is shown with its full ToString text.
                MessageBox.Show("An Error Has Occured while accessing your CSV File. The error returned was " + ex.ToString());
            }
        }

        /// <summary>
        /// Only a confirmed dialog changes the path box; cancelling keeps whatever path was there.
        /// The dialog has no filter set, so any file type can be chosen.
        /// </summary>
        private void btnImportBrowse_Click(object sender, System.EventArgs e)
        {
            //make a new file dialog
            OpenFileDialog csvfile = new OpenFileDialog();
            //if the result was okay i.e the user pressed the okay button on the dialog
            if (csvfile.ShowDialog() == DialogResult.OK)
            {
                //set the text in the text box above to the file name of the user selected file
                txtImportFilePath.Text = csvfile.FileName;
            }
        }

        private void btnShowCSVData_Click(object sender, System.EventArgs e)
        {
            //get the loadprofile chosen in the combo box with its details and data
            LoadProfileInput load;
            // Fetches the profile again by LoadId through retrieveLoadProfile instead of passing
            // the combo item, so the viewer gets what the manager returns for that name.
            load = LoadProfileManager.retrieveLoadProfile(((LoadProfileInput)cmbLoadSelect.SelectedItem).LoadDetails.LoadId);

            //make a new CSVFormViewer
            CSVFormViewer csvViewer = new CSVFormViewer(load);
            //start the CSV Viewer as a modeless form
            csvViewer.Show();
        }

        private void btnAddToLoad_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// This function gets fired when the add CSV browse button gets clicked, this function simply gets the filename of the user selected name
        /// and puts it into the text box above it which can be used in another function.
        /// </summary>
        private void btnAddCSVBrowse_Click(object sender, System.EventArgs e)
        {
            //make a new file dialog
            OpenFileDialog csvfile = new OpenFileDialog();
            //if the result was okay i.e the user pressed the okay button on the dialog
            if (csvfile.ShowDialog() == DialogResult.OK)
            {
                //set the text in the text box above to the file name of the user selected file
                txtAddCSVBrowse.Text = csvfile.FileName;
            }
        }

        private void btnAddCSV_Click(object sender, System.EventArgs e)
        {
            try
            {
                //checks that the file format is valid i.e a string must be selected in the file path textbox
                if (txtAddCSVBrowse.Text != string.Empty)
                {

                    // This panel is visible only for CSVImport loads, so a selection is normally
                    // present; with none, the cast yields null and the resulting exception is
                    // reported by the catch below.
                    LoadProfileInput loadProfile = ((LoadProfileInput)cmbLoadSelect.SelectedItem);//collects the selected load

                    // The selected object itself is changed: its CSVFilename is overwritten before
                    // the wizard opens, and the new path stays on that combo item afterwards.
                    loadProfile.CSVFilename = txtAddCSVBrowse.Text;
                    // Passes false as the second argument, unlike the true passed for a new import
                    // in btnImportCSV_Click.
                    WizardChooser chooser = new WizardChooser(loadProfile, false);
                    chooser.ShowDialog();
                }
                else
                {
                    MessageBox.Show("First click the Browse button and select a load file.");
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An Error Has Occured while accessing your CSV File. The error returned was " + ex.ToString());
            }
        }

        private void cmbEditRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //gets the users chosen region and the query name to get the connectioin information from
            try
            {
                // Mirrors cmbRegion_SelectedIndexChanged for the edit tab. It runs when setRegion
                // changes the selection for a chosen load, so cmbEditTransmission lists that
                // region's substations.
                string region = getEditRegion();
                string query = "Connection_Point_Info";
                //initializes the Dictionary
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                //adds the region to the dictionary
                parameters.Add("Region", region);
                //adds the connection information in the dictionary to the datatable Substations
                Substations = new DataTable("Substations");
                // Replaces the same Substations field that the create tab's region handler fills.
                DataAccessManager.ReadData(query, Substations, parameters, false);
                //clears the current entries from the combo box
                cmbEditTransmission.Items.Clear();
                //For each connection record add it to the combo box
                for (int i = 0; i < Substations.Rows.Count; i++)
                {
                    cmbEditTransmission.Items.Add(Substations.Rows[i][0]);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Your connection point details could not be found. This could mean the database does not exists, or the program is not pointing to the correct database. To connect to the correct database, please go to Tools->Options menu and select the correct pelriTro Database Connection.", "Could not find the pelriTro database", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// this function should be called when the user saves changes made to any values, this currently on works with the simple loads
        /// this function will collect all the input values into a LoadProfileInput then call the function to save changes
        /// </summary>
        private void btnSaveChanges_Click(object sender, System.EventArgs e)
        {
            //if the user is trying to edit the simple load profile
            if (cmbLoadSelect.SelectedItem != null && ((LoadProfileInput)cmbLoadSelect.SelectedItem).LoadDetails.loadType == LoadDetailsInput.TypeOfLoads.Simple)
            {
                //make sure that there is something in the peak and base values boxes
                if (txtEditPeakUsage.Text == string.Empty || txtEditBaseUsage.Text == string.Empty)
                {
                    // Only empty boxes are caught here, and nothing is changed in that case.
                    // CSVImport loads and an empty selection skip the whole block without any
                    // message.
                    MessageBox.Show("You have not entered any details for eitheir the Peak Usage or Base Usage component of your profile, please enter these and try again");
                }
                else
                {
                    // The combo item itself is updated, so the new values show again if the same
                    // load is reselected.
                    LoadProfileInput profile = (LoadProfileInput)cmbLoadSelect.SelectedItem;
                    //read the values from the edit boxes; a value that is not a number throws
                    //here, before anything is deleted
                    double baseUse = Convert.ToDouble(txtEditBaseUsage.Text);
                    double peakUse = Convert.ToDouble(txtEditPeakUsage.Text);

                    // Delete then write replaces the stored record under the same LoadId. The
                    // profile keeps its name, region, connection point and NMI, since the disabled
                    // edit boxes are not read.
                    pelriTroDataAccess.deleteLoadProfile(profile.LoadDetails.LoadId);

                    profile.SimpleBaseComponent = baseUse;
                    profile.SimplePeakComponent = peakUse;

                    // Writes through pelriTroDataAccess directly, whereas btnSave_Click stores new
                    // loads through LoadProfileManager.saveLoadProfile.
                    pelriTroDataAccess.writeLoadProfile(profile);

                }
            }
        }

        private void txtImportFilePath_TextChanged(object sender, EventArgs e)
        {

        }

    }
}
