using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace lornelix.Plugins.MarketNotices
{

    partial class MarketNoticesPlugin_Interface
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlSearch;
        private System.Windows.Forms.ListView notices_ListView;
        private ColumnHeader noticeId_ColumnHeader;
        private ColumnHeader lastChanged_ColumnHeader;
        private ColumnHeader type_ColumnHeader;
        private ColumnHeader externalReference_ColumnHeader;
        private Splitter spltListToDisplay;
        private Panel notice_Panel;
        private RichTextBox notice_RichTextBox;
        private Label notice_Label;
        private Panel pnlSearchDefault;
        private Label lblAnd;
        private Label lblIssued;
        private DateTimePicker dtpEnd;
        private DateTimePicker dtpStart;
        private Button btnReset;
        private Button btnSearch;
        private TextBox txtSearch;
        private Panel pnlSearchAdvanced;
        private ImageList imglToggleButton;
        private Label lblInclusive;
        private System.Windows.Forms.ColumnHeader colh_IssueDate;
        private System.Windows.Forms.Button btnToggleAdvanced;

        private const string DEFAULT_SEARCH_TEXT = "<Type Search Text Here>";
        private const string TEMPLATE = "{{\\rtf1\\ansi\\deff0{{\\fonttbl{{\\f0\\fswiss\\fcharset0 Courier New;}}}}\n{{\\colortbl ;\\red128\\green0\\blue0;\\red0\\green0\\blue255;}}\n\\b\\f0\\fs20 MARKET NOTICE\\b0\\par\n________________________________________________________________________________________________\\par\n\\b From\\b0\\tab\\tab\\tab\\tab\\tab {0}\\par\n\\b To\\b0\\tab\\tab\\tab\\tab\\tab {1}\\par\n\\b Creation Date\\tab\\tab\\tab\\cf1 {2}\\cf0\\par\n\\b0 ________________________________________________________________________________________________\\par\\b Notice ID\\tab\\tab\\tab\\tab\\cf1 {3}\\cf0\\par\n\\b Notice Type ID\\b0\\tab\\tab\\tab {4}\\par\n\\b Notice Type Description\\b0\\tab\\tab {5}\\par\n\\b Issue Date\\b0\\tab\\tab\\tab\\tab {6}\\par\n\\b External Reference\\tab\\tab\\cf2 {7}\\cf0\\par\n\\b0 ________________________________________________________________________________________________\\par\n{8}\\par\n\\par\n}}"; 
        private const string FORMAT_EFFECTIVEDATE = "ddd dd/MM/yyyy";
        private const string FORMAT_LASTCHANGED = "ddd dd/MM/yyyy HH:mm";
        private const int INTERVAL_ALERT_TIMER = 200;

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MarketNoticesPlugin_Interface));
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.btnToggleAdvanced = new System.Windows.Forms.Button();
            this.imglToggleButton = new System.Windows.Forms.ImageList(this.components);
            this.pnlSearchAdvanced = new System.Windows.Forms.Panel();
            this.lblInclusive = new System.Windows.Forms.Label();
            this.lblAnd = new System.Windows.Forms.Label();
            this.lblIssued = new System.Windows.Forms.Label();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.pnlSearchDefault = new System.Windows.Forms.Panel();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.notices_ListView = new System.Windows.Forms.ListView();
            this.noticeId_ColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.colh_IssueDate = new System.Windows.Forms.ColumnHeader();
            this.lastChanged_ColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.type_ColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.externalReference_ColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.spltListToDisplay = new System.Windows.Forms.Splitter();
            this.notice_Panel = new System.Windows.Forms.Panel();
            this.notice_RichTextBox = new System.Windows.Forms.RichTextBox();
            this.notice_Label = new System.Windows.Forms.Label();
            this.pnlSearch.SuspendLayout();
            this.pnlSearchAdvanced.SuspendLayout();
            this.pnlSearchDefault.SuspendLayout();
            this.notice_Panel.SuspendLayout();
            this.SuspendLayout();

            this.pnlSearch.Controls.Add(this.btnToggleAdvanced); // btnToggleAdvanced
            this.pnlSearch.Controls.Add(this.pnlSearchAdvanced); // pnlSearchAdvanced
            this.pnlSearch.Controls.Add(this.pnlSearchDefault); // pnlSearchDefault
            this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearch.Location = new System.Drawing.Point(0, 0);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(817, 84);
            this.pnlSearch.TabIndex = 6;
            this.btnToggleAdvanced.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnToggleAdvanced.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnToggleAdvanced.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnToggleAdvanced.ForeColor = System.Drawing.SystemColors.Control;
            this.btnToggleAdvanced.ImageIndex = 1;
            this.btnToggleAdvanced.ImageList = this.imglToggleButton;
            this.btnToggleAdvanced.Location = new System.Drawing.Point(0, 74);
            this.btnToggleAdvanced.Name = "btnToggleAdvanced";
            this.btnToggleAdvanced.Size = new System.Drawing.Size(817, 10);
            this.btnToggleAdvanced.TabIndex = 0;
            this.btnToggleAdvanced.TabStop = false;
            this.btnToggleAdvanced.Click += new System.EventHandler(this.btnToggleAdvanced_Click);

            this.imglToggleButton.ImageSize = new System.Drawing.Size(47, 10);
            this.imglToggleButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglToggleButton.ImageStream")));
            this.imglToggleButton.TransparentColor = System.Drawing.Color.Transparent;

            this.pnlSearchAdvanced.Controls.Add(this.lblInclusive); // lblInclusive
            this.pnlSearchAdvanced.Controls.Add(this.lblAnd); // lblAnd
            this.pnlSearchAdvanced.Controls.Add(this.lblIssued); // lblIssued
            this.pnlSearchAdvanced.Controls.Add(this.dtpEnd); // dtpEnd
            this.pnlSearchAdvanced.Controls.Add(this.dtpStart); // dtpStart
            this.pnlSearchAdvanced.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearchAdvanced.Location = new System.Drawing.Point(0, 37);
            this.pnlSearchAdvanced.Name = "pnlSearchAdvanced";
            this.pnlSearchAdvanced.Size = new System.Drawing.Size(817, 37);
            this.pnlSearchAdvanced.TabIndex = 18;

            this.lblInclusive.Location = new System.Drawing.Point(544, 8);
            this.lblInclusive.Name = "lblInclusive";
            this.lblInclusive.Size = new System.Drawing.Size(56, 23);
            this.lblInclusive.TabIndex = 18;
            this.lblInclusive.Text = "(inclusive)";
            this.lblInclusive.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblAnd.Location = new System.Drawing.Point(304, 8);
            this.lblAnd.Name = "lblAnd";
            this.lblAnd.Size = new System.Drawing.Size(24, 23);
            this.lblAnd.TabIndex = 15;
            this.lblAnd.Text = "and";
            this.lblAnd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.lblIssued.Location = new System.Drawing.Point(8, 8);
            this.lblIssued.Name = "lblIssued";
            this.lblIssued.Size = new System.Drawing.Size(88, 23);
            this.lblIssued.TabIndex = 14;
            this.lblIssued.Text = "Issued between";
            this.lblIssued.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.dtpEnd.CustomFormat = "dd/MM/yyyy";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(336, 8);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.TabIndex = 13;

            this.dtpStart.CustomFormat = "dd/MM/yyyy";
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Location = new System.Drawing.Point(96, 8);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.TabIndex = 12;

            this.pnlSearchDefault.Controls.Add(this.btnReset); // btnReset
            this.pnlSearchDefault.Controls.Add(this.btnSearch); // btnSearch
            this.pnlSearchDefault.Controls.Add(this.txtSearch); // txtSearch
            this.pnlSearchDefault.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearchDefault.Location = new System.Drawing.Point(0, 0);
            this.pnlSearchDefault.Name = "pnlSearchDefault";
            this.pnlSearchDefault.Size = new System.Drawing.Size(817, 37);
            this.pnlSearchDefault.TabIndex = 0;

            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.btnReset.Location = new System.Drawing.Point(728, 7);
            this.btnReset.Name = "btnReset";
            this.btnReset.TabIndex = 11;
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);

            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.btnSearch.Location = new System.Drawing.Point(648, 7);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.TabIndex = 10;
            this.btnSearch.Text = "Filter";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);

            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.Location = new System.Drawing.Point(8, 8);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(632, 21);
            this.txtSearch.TabIndex = 9;
            this.txtSearch.Text = MarketNoticesPlugin_Interface.DEFAULT_SEARCH_TEXT;
            this.txtSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyUp);
            this.txtSearch.Enter += new System.EventHandler(this.txtSearch_Enter);

            this.notices_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.noticeId_ColumnHeader,
            this.colh_IssueDate,
            this.lastChanged_ColumnHeader,
            this.type_ColumnHeader,
            this.externalReference_ColumnHeader});
            this.notices_ListView.Dock = System.Windows.Forms.DockStyle.Top;
            this.notices_ListView.FullRowSelect = true;
            this.notices_ListView.GridLines = true;
            this.notices_ListView.HideSelection = false;
            this.notices_ListView.Location = new System.Drawing.Point(0, 84);
            this.notices_ListView.MultiSelect = false;
            this.notices_ListView.Name = "notices_ListView";
            this.notices_ListView.Size = new System.Drawing.Size(817, 224);
            this.notices_ListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.notices_ListView.TabIndex = 3;
            this.notices_ListView.View = System.Windows.Forms.View.Details;

            this.noticeId_ColumnHeader.Text = "Id";

            this.colh_IssueDate.Text = "Issued";
            this.colh_IssueDate.Width = 88;

            this.lastChanged_ColumnHeader.Text = "Last Changed";
            this.lastChanged_ColumnHeader.Width = 150;

            this.type_ColumnHeader.Text = "Type";
            this.type_ColumnHeader.Width = 181;

            this.externalReference_ColumnHeader.Text = "External Reference";
            this.externalReference_ColumnHeader.Width = 400;

            this.spltListToDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            this.spltListToDisplay.Location = new System.Drawing.Point(0, 308);
            this.spltListToDisplay.Name = "spltListToDisplay";
            this.spltListToDisplay.Size = new System.Drawing.Size(817, 3);
            this.spltListToDisplay.TabIndex = 9;
            this.spltListToDisplay.TabStop = false;

            this.notice_Panel.Controls.Add(this.notice_RichTextBox); // notice_RichTextBox
            this.notice_Panel.Controls.Add(this.notice_Label); // notice_Label
            this.notice_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notice_Panel.Location = new System.Drawing.Point(0, 311);
            this.notice_Panel.Name = "notice_Panel";
            this.notice_Panel.Size = new System.Drawing.Size(817, 288);
            this.notice_Panel.TabIndex = 10;

            this.notice_RichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notice_RichTextBox.Location = new System.Drawing.Point(0, 29);
            this.notice_RichTextBox.Name = "notice_RichTextBox";
            this.notice_RichTextBox.ReadOnly = true;
            this.notice_RichTextBox.Size = new System.Drawing.Size(817, 259);
            this.notice_RichTextBox.TabIndex = 4;
            this.notice_RichTextBox.Text = "";

            this.notice_Label.BackColor = System.Drawing.Color.Black;
            this.notice_Label.Dock = System.Windows.Forms.DockStyle.Top;
            this.notice_Label.Font = new System.Drawing.Font("Tahoma", 16f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.notice_Label.ForeColor = System.Drawing.Color.White;
            this.notice_Label.Location = new System.Drawing.Point(0, 0);
            this.notice_Label.Name = "notice_Label";
            this.notice_Label.Size = new System.Drawing.Size(817, 29);
            this.notice_Label.TabIndex = 4;
            this.notice_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.Controls.Add(this.notice_Panel);
            this.Controls.Add(this.spltListToDisplay);
            this.Controls.Add(this.notices_ListView);
            this.Controls.Add(this.pnlSearch);
            this.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "MarketNoticesPlugin_Interface";
            this.Size = new System.Drawing.Size(817, 599);
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearchAdvanced.ResumeLayout(false);
            this.pnlSearchDefault.ResumeLayout(false);
            this.notice_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
