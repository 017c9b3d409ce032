namespace lornelix.Plugins.Analysis
{
    partial class usrc_AnalyserChart
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGrid dgridDataTable;
        private System.Windows.Forms.Panel pnlTableSeriesSelect;
        private System.Windows.Forms.Panel pnlTableView;
        private System.Windows.Forms.Label lblSeriesSelectInfo;
        private System.Windows.Forms.ComboBox cmbSeriesSelect;
        private Steema.TeeChart.Commander chtcommToolbar;
        private Steema.TeeChart.TChart chtMain;
        private Steema.TeeChart.Editor chartEditor;
        private System.Windows.Forms.DataGridTableStyle dgridtsCurrentSeries;
        private System.Windows.Forms.DataGridTextBoxColumn dgridtbcXValueFormat;
        private System.Windows.Forms.DataGridTextBoxColumn dgridtcbYValueFormat;
        private System.Windows.Forms.ImageList imglButtons;

        public Steema.TeeChart.TChart chtChart
        {
            get { return this.chtMain; }
        }

		private string _sChartTitle;
        public string sChartTitle
        {
            get { return _sChartTitle; }
            set 
            {
                _sChartTitle = value;
				this.chtMain.Header.Lines = new string[] { _sChartTitle };
			}
        }

		private string _sChartFooter;
		public string sChartFooter
		{
			get{return _sChartFooter;}
			set 
			{
				_sChartFooter = value;
				this.chtMain.Footer.Lines = new string[] { _sChartFooter };
			}
		}

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(usrc_AnalyserChart));
            this.chartEditor = new Steema.TeeChart.Editor(this.components);
            this.chtMain = new Steema.TeeChart.TChart();
            this.chtcommToolbar = new Steema.TeeChart.Commander();
            this.pnlTableView = new System.Windows.Forms.Panel();
            this.dgridDataTable = new System.Windows.Forms.DataGrid();
            this.dgridtsCurrentSeries = new System.Windows.Forms.DataGridTableStyle();
            this.dgridtbcXValueFormat = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgridtcbYValueFormat = new System.Windows.Forms.DataGridTextBoxColumn();
            this.pnlTableSeriesSelect = new System.Windows.Forms.Panel();
            this.lblSeriesSelectInfo = new System.Windows.Forms.Label();
            this.cmbSeriesSelect = new System.Windows.Forms.ComboBox();
            this.imglButtons = new System.Windows.Forms.ImageList(this.components);
            this.pnlTableView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgridDataTable)).BeginInit();
            this.pnlTableSeriesSelect.SuspendLayout();
            this.SuspendLayout();
            // 
            // chartEditor
            // 
            this.chartEditor.Chart = this.chtMain;
            this.chartEditor.Location = new System.Drawing.Point(17, 17);
            this.chartEditor.Name = "chartEditor";
            this.chartEditor.TabIndex = 0;
            // 
            // chtMain
            // 
            this.chtMain.Aspect.View3D = false;
            this.chtMain.BackColor = System.Drawing.Color.Transparent;
            this.chtMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.chtMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chtMain.Footer.Font.Brush.Color = System.Drawing.Color.Blue;
            this.chtMain.Footer.Font.Size = 9;
            this.chtMain.Footer.Font.Underline = true;
            this.chtMain.Footer.Lines = new string[] { "http://www.chartsoftware.example" };
            this.chtMain.Header.Brush.Color = System.Drawing.Color.FromArgb(153, 255, 255, 255);
            this.chtMain.Header.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(254, 255, 255, 255);
            this.chtMain.Header.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(254, 224, 224, 224);
            this.chtMain.Header.Brush.Gradient.Transparency = 40;
            this.chtMain.Header.Brush.Gradient.UseMiddle = true;
            this.chtMain.Header.Font.Brush.Color = System.Drawing.Color.Black;
            this.chtMain.Header.Font.Size = 15;
            this.chtMain.Header.Gradient.EndColor = System.Drawing.Color.FromArgb(254, 255, 255, 255);
            this.chtMain.Header.Gradient.StartColor = System.Drawing.Color.FromArgb(254, 224, 224, 224);
            this.chtMain.Header.Gradient.Transparency = 40;
            this.chtMain.Header.Gradient.UseMiddle = true;
            this.chtMain.Header.Lines = new string[] { "Analysis of National Electricity Market Data" };
            this.chtMain.Header.Pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
            this.chtMain.Header.Pen.Visible = false;
            this.chtMain.Legend.Alignment = Steema.TeeChart.LegendAlignments.Bottom;
            this.chtMain.Legend.CheckBoxes = true;
            this.chtMain.Legend.FontSeriesColor = true;
            this.chtMain.Legend.LegendStyle = Steema.TeeChart.LegendStyles.Series;
            this.chtMain.Location = new System.Drawing.Point(5, 40);
            this.chtMain.Name = "chtMain";
            this.chtMain.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            this.chtMain.Panel.Brush.Color = System.Drawing.Color.FromArgb(254, 255, 255, 255);
            this.chtMain.Size = new System.Drawing.Size(590, 555);
            this.chtMain.SubFooter.Font.Brush.Color = System.Drawing.Color.Silver;
            this.chtMain.SubFooter.Font.Italic = true;
            this.chtMain.SubFooter.Lines = new string[] { "Analysis produced through the use of the pelriTro software package" };
            this.chtMain.SubHeader.AdjustFrame = false;
            this.chtMain.SubHeader.Lines = new string[] { "" };
            this.chtMain.SubHeader.Visible = false;
            this.chtMain.TabIndex = 10;
            // 
            // chtcommToolbar
            // 
            this.chtcommToolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.chtcommToolbar.Chart = this.chtMain;
            this.chtcommToolbar.Divider = false;
            this.chtcommToolbar.DropDownArrows = true;
            this.chtcommToolbar.Location = new System.Drawing.Point(5, 5);
            this.chtcommToolbar.Name = "chtcommToolbar";
            this.chtcommToolbar.ShowToolTips = true;
            this.chtcommToolbar.Size = new System.Drawing.Size(590, 35);
            this.chtcommToolbar.TabIndex = 5;
            this.chtcommToolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.chtcommCommander_ButtonClick);
            // 
            // pnlTableView
            // 
            this.pnlTableView.Controls.Add(this.dgridDataTable);
            this.pnlTableView.Controls.Add(this.pnlTableSeriesSelect);
            this.pnlTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTableView.Location = new System.Drawing.Point(5, 40);
            this.pnlTableView.Name = "pnlTableView";
            this.pnlTableView.Size = new System.Drawing.Size(590, 555);
            this.pnlTableView.TabIndex = 9;
            this.pnlTableView.Visible = false;
            // 
            // dgridDataTable
            // 
            this.dgridDataTable.DataMember = "";
            this.dgridDataTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgridDataTable.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgridDataTable.Location = new System.Drawing.Point(0, 64);
            this.dgridDataTable.Name = "dgridDataTable";
            this.dgridDataTable.Size = new System.Drawing.Size(590, 491);
            this.dgridDataTable.TabIndex = 11;
            this.dgridDataTable.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
                                                                                                      this.dgridtsCurrentSeries});
            // 
            // dgridtsCurrentSeries
            // 
            this.dgridtsCurrentSeries.DataGrid = this.dgridDataTable;
            this.dgridtsCurrentSeries.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                                                                                                                  this.dgridtbcXValueFormat,
                                                                                                                  this.dgridtcbYValueFormat});
            this.dgridtsCurrentSeries.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgridtsCurrentSeries.MappingName = "DateTime";
            // 
            // dgridtbcXValueFormat
            // 
            this.dgridtbcXValueFormat.Format = "ddd, dd/MM/yyyy HH:mm";
            this.dgridtbcXValueFormat.FormatInfo = null;
            this.dgridtbcXValueFormat.HeaderText = "X-Axis Values";
            this.dgridtbcXValueFormat.MappingName = "XValue";
            this.dgridtbcXValueFormat.Width = 85;
            // 
            // dgridtcbYValueFormat
            // 
            this.dgridtcbYValueFormat.Format = "";
            this.dgridtcbYValueFormat.FormatInfo = null;
            this.dgridtcbYValueFormat.HeaderText = "Y-Axis Values";
            this.dgridtcbYValueFormat.MappingName = "YValue";
            this.dgridtcbYValueFormat.Width = 85;
            // 
            // pnlTableSeriesSelect
            // 
            this.pnlTableSeriesSelect.Controls.Add(this.lblSeriesSelectInfo);
            this.pnlTableSeriesSelect.Controls.Add(this.cmbSeriesSelect);
            this.pnlTableSeriesSelect.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTableSeriesSelect.Location = new System.Drawing.Point(0, 0);
            this.pnlTableSeriesSelect.Name = "pnlTableSeriesSelect";
            this.pnlTableSeriesSelect.Size = new System.Drawing.Size(590, 64);
            this.pnlTableSeriesSelect.TabIndex = 10;
            // 
            // lblSeriesSelectInfo
            // 
            this.lblSeriesSelectInfo.Location = new System.Drawing.Point(8, 8);
            this.lblSeriesSelectInfo.Name = "lblSeriesSelectInfo";
            this.lblSeriesSelectInfo.Size = new System.Drawing.Size(576, 24);
            this.lblSeriesSelectInfo.TabIndex = 1;
            this.lblSeriesSelectInfo.Text = "Select a series from the list below to display in table format.";
            // 
            // cmbSeriesSelect
            // 
            this.cmbSeriesSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSeriesSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSeriesSelect.Location = new System.Drawing.Point(8, 32);
            this.cmbSeriesSelect.Name = "cmbSeriesSelect";
            this.cmbSeriesSelect.Size = new System.Drawing.Size(576, 21);
            this.cmbSeriesSelect.TabIndex = 0;
            this.cmbSeriesSelect.SelectedIndexChanged += new System.EventHandler(this.cmbSeriesSelect_SelectedIndexChanged);
            // 
            // imglButtons
            // 
            this.imglButtons.ImageSize = new System.Drawing.Size(25, 25);
            this.imglButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglButtons.ImageStream")));
            this.imglButtons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // usrc_AnalyserChart
            // 
            this.Controls.Add(this.chtMain);
            this.Controls.Add(this.pnlTableView);
            this.Controls.Add(this.chtcommToolbar);
            this.DockPadding.All = 5;
            this.Name = "usrc_AnalyserChart";
            this.Size = new System.Drawing.Size(600, 600);
            this.pnlTableView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgridDataTable)).EndInit();
            this.pnlTableSeriesSelect.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

	}
}
