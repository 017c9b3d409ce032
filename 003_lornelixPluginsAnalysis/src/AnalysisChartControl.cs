/*
 * Wraps a TeeChart chart in a user control that turns AnalysisSeries objects into chart series of
 * the matching style, and lets the user switch between the chart and a table of one series' data.
 * AddSeries, called directly or through AddSeriesGroup, first drops any earlier copy of the
 * series. It then builds a TeeChart series from the series' data, sets the shared axes' formats
 * and titles, and records the pair in seriesMap; the RemoveSeries overloads undo this.
 * currentSeries is bound to the combo box, so the table view's choices follow adds and removes,
 * and picking one rebinds the data grid. A placeholder label is hidden when a series is added and
 * shown by RemoveSeries(Series) once the map is empty.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Steema.TeeChart.Styles;
using System.Collections;
using Serilog;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// A Chart control that a user can edit, manipulate, save and display in 
	/// tabular format that has been customized for the Analysis application.
	/// </summary>
	public class AnalysisChartControl : UserControl
	{
		#region Fields
		private readonly ILogger _logger = Log.ForContext<AnalysisChartControl>();
		private Steema.TeeChart.Commander chartCommander;
		private Steema.TeeChart.Editor chartEditor;
		private System.ComponentModel.IContainer components;
		private AnalyserSheet sheet;
		/// <summary>
		/// Stack group number given to stacked and overlay bars; AddSeriesGroup raises it after a
		/// group that contained any, so bars within one group stack together and the next group
		/// starts a new stack.
		/// </summary>
		private int stackGroup;
		/// <summary>
		/// Set by AddSeries for stacked or overlay bars and cleared by AddSeriesGroup when it moves
		/// stackGroup on; series added with AddSeries alone never advance the group.
		/// </summary>
		private bool stack;
		/// <summary>
		/// Bound as the combo box's data source in the constructor, so adding or removing here
		/// changes the table view's choice list at once.
		/// </summary>
		private System.ComponentModel.BindingList<AnalysisSeries> currentSeries = new System.ComponentModel.BindingList<AnalysisSeries>();
		private System.Windows.Forms.DataGrid dgridDataTable;
		private System.Windows.Forms.Panel pnlTableSeriesSelect;
		private System.Windows.Forms.Panel pnlTableView;
		private System.Windows.Forms.Label lblSeriesSelectInfo;
		private System.Windows.Forms.ComboBox cmbSeriesSelect;
		/// <summary>
		/// The TeeChart control that is used to graph all series
		/// </summary>
		private Steema.TeeChart.TChart theChart;
		/// <summary>
		/// Holds only what ChartTitle last set; it starts empty even though InitializeComponent
		/// gives the header its own line, so the getter returns an empty string until the setter
		/// runs.
		/// </summary>
		private string chartTitle = String.Empty;
		private string chartFooter = String.Empty;
		/// <summary>
		/// Keys are the TeeChart series built by AddSeries, values the AnalysisSeries each came
		/// from; the indexer, SeriesMap and the placeholder label's visibility all depend on it.
		/// </summary>
		private System.Collections.Hashtable seriesMap = new System.Collections.Hashtable();
		/// <summary>
		/// Created at field initialisation, before the constructor body runs, so both view buttons
		/// exist when the constructor places them into the commander's button set.
		/// </summary>
		private System.Windows.Forms.ToolBarButton btnTableView = new System.Windows.Forms.ToolBarButton();
		private System.Windows.Forms.ToolBarButton btnChartView = new System.Windows.Forms.ToolBarButton();
		private System.Windows.Forms.ImageList customImageList;

		#endregion Fields

		#region Constructor
		/// <summary>
		/// Constructor for the Chart control
		/// </summary>
		public AnalysisChartControl(AnalyserSheet sheet)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// InitializeComponent must have run first, since it creates chartCommander, theChart
			// and customImageList, which this setup reads. The commander's button set is replaced
			// by four of its existing buttons plus the two view-switch buttons.
			System.Windows.Forms.ToolBarButton[] buttonsNow = new System.Windows.Forms.ToolBarButton[6];

			buttonsNow[0] = chartCommander.Buttons[8];
			buttonsNow[1] = chartCommander.Buttons[9];
			buttonsNow[2] = chartCommander.Buttons[10];
			buttonsNow[3] = chartCommander.Buttons[11];
			buttonsNow[4] = btnTableView;
			buttonsNow[5] = btnChartView;

			buttonsNow[2].ToolTipText = "Copy to clipboard";

			chartCommander.Buttons = buttonsNow;

			this.sheet = sheet;

			// Binding to the BindingList makes the combo box show each AnalysisSeries by its Name
			// and track later additions and removals.
			cmbSeriesSelect.DataSource = this.currentSeries;
			cmbSeriesSelect.DisplayMember = "Name";
			btnTableView.Pushed = false;
			btnChartView.Pushed = true;

			// The designer leaves the sub-header empty and hidden; here it becomes a visible grey
			// italic line with the Windows login name and the time the control was created.
			this.theChart.SubHeader.Text = String.Format("Created by {0} on {1}.", SystemInformation.UserName, DateTime.Now.ToString("ddd, dd/MM/yyyy HH:mm"));
			this.theChart.SubHeader.Font.Italic = true;
			this.theChart.SubHeader.Font.Size = 10;
			this.theChart.SubHeader.Color = System.Drawing.Color.FromArgb(169, 169, 169);
			this.theChart.SubHeader.Visible = true;

			btnChartView.ToolTipText = "View the Data in Chart Form";
			btnTableView.ToolTipText = "View the Data in Tabulated Form";

			this.chartCommander.ImageList.Images.Add(customImageList.Images[0]);
			this.chartCommander.ImageList.Images.Add(customImageList.Images[1]);

			// Indexes 4 and 5 refer to the button set assigned above, where btnTableView and
			// btnChartView were placed.
			chartCommander.Buttons[4].ImageIndex = 10;
			chartCommander.Buttons[5].ImageIndex = 11;
		}
		#endregion Constructor

		#region Control Clean up code and Custom generated Designer code
		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only a managed dispose releases the container, which holds chartEditor and
			// customImageList; the child controls added to Controls are disposed by the base
			// class.
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Auto generated designer code, plus custom code for setting table view of the data.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			var resources = new System.Resources.ResourceManager(typeof(AnalysisChartControl));
			this.chartEditor = new Steema.TeeChart.Editor(this.components);
			this.chartCommander = new Steema.TeeChart.Commander();
			this.theChart = new Steema.TeeChart.TChart();
			this.pnlTableView = new System.Windows.Forms.Panel();
			this.dgridDataTable = new System.Windows.Forms.DataGrid();
			this.pnlTableSeriesSelect = new System.Windows.Forms.Panel();
			this.lblSeriesSelectInfo = new System.Windows.Forms.Label();
			this.cmbSeriesSelect = new System.Windows.Forms.ComboBox();
			this.customImageList = new System.Windows.Forms.ImageList(this.components);
			this._lblInformation = new System.Windows.Forms.Label();
			this.pnlTableView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgridDataTable)).BeginInit();
			this.pnlTableSeriesSelect.SuspendLayout();
			this.SuspendLayout();
			// 
			// chartEditor
			// 
			this.chartEditor.Location = new System.Drawing.Point(17, 17);
			this.chartEditor.Name = "chartEditor";
			this.chartEditor.TabIndex = 0;
			// 
			// chartCommander
			// 
			this.chartCommander.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.chartCommander.Chart = this.theChart;
			this.chartCommander.Divider = false;
			this.chartCommander.DropDownArrows = true;
			this.chartCommander.Location = new System.Drawing.Point(5, 5);
			this.chartCommander.Name = "chartCommander";
			this.chartCommander.ShowToolTips = true;
			this.chartCommander.Size = new System.Drawing.Size(590, 35);
			this.chartCommander.TabIndex = 5;
			this.chartCommander.Click += new System.EventHandler(this.chartCommander_Click);
			this.chartCommander.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.chartCommander_ButtonClick);
			// 
			// theChart
			// 
			this.theChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.theChart.Aspect.View3D = false;
			this.theChart.BackColor = System.Drawing.Color.Transparent;
			this.theChart.Cursor = System.Windows.Forms.Cursors.Default;
			this.theChart.Footer.Font.Brush.Color = System.Drawing.Color.Blue;
			this.theChart.Footer.Font.Size = 9;
			this.theChart.Footer.Font.Underline = true;
			this.theChart.Footer.Lines = new string[] {
																"http://v3.energy-charts.example"};
			this.theChart.Header.Brush.Color = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.theChart.Header.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.theChart.Header.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.theChart.Header.Brush.Gradient.Transparency = 40;
			this.theChart.Header.Brush.Gradient.UseMiddle = true;
			this.theChart.Header.Font.Brush.Color = System.Drawing.Color.Black;
			this.theChart.Header.Font.Size = 15;
			this.theChart.Header.Gradient.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.theChart.Header.Gradient.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.theChart.Header.Gradient.Transparency = 40;
			this.theChart.Header.Gradient.UseMiddle = true;
			this.theChart.Header.Lines = new string[] {
																"Analysis of National Electricity Market Data"};
			this.theChart.Header.Pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
			this.theChart.Header.Pen.Visible = false;
			this.theChart.Legend.Alignment = Steema.TeeChart.LegendAlignments.Bottom;
			this.theChart.Legend.CheckBoxes = true;
			this.theChart.Legend.FontSeriesColor = true;
			this.theChart.Legend.LegendStyle = Steema.TeeChart.LegendStyles.Series;
			this.theChart.Location = new System.Drawing.Point(5, 40);
			this.theChart.Name = "theChart";
			this.theChart.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
			this.theChart.Panel.Brush.Color = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.theChart.Size = new System.Drawing.Size(590, 555);
			this.theChart.SubFooter.Font.Brush.Color = System.Drawing.Color.Silver;
			this.theChart.SubFooter.Font.Italic = true;
			this.theChart.SubFooter.Lines = new string[] {
																   "Analysis produced through the use of the pelriTro software package"};
			this.theChart.SubHeader.AdjustFrame = false;
			this.theChart.SubHeader.Lines = new string[] {
																  ""};
			this.theChart.SubHeader.Visible = false;
			this.theChart.TabIndex = 10;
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
			this.cmbSeriesSelect.Location = new System.Drawing.Point(8, 32);
			this.cmbSeriesSelect.Name = "cmbSeriesSelect";
			this.cmbSeriesSelect.Size = new System.Drawing.Size(576, 21);
			this.cmbSeriesSelect.TabIndex = 0;
			this.cmbSeriesSelect.SelectedIndexChanged += new System.EventHandler(this.cmbSeriesSelect_SelectedIndexChanged);
			// 
			// customImageList
			// 
			this.customImageList.ImageSize = new System.Drawing.Size(25, 25);
			this.customImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("customImageList.ImageStream")));
			this.customImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _lblInformation
			// 
			this._lblInformation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._lblInformation.BackColor = System.Drawing.Color.White;
			this._lblInformation.Location = new System.Drawing.Point(76, 280);
			this._lblInformation.Name = "_lblInformation";
			this._lblInformation.Size = new System.Drawing.Size(448, 48);
			this._lblInformation.TabIndex = 11;
			this._lblInformation.Text = "Right-click on the graph and select \"Add New Input...\" to add a new series to the" +
				" graph.";
			this._lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// AnalysisChartControl
			// 
			this.Controls.Add(this._lblInformation);
			this.Controls.Add(this.theChart);
			this.Controls.Add(this.pnlTableView);
			this.Controls.Add(this.chartCommander);
			this.DockPadding.All = 5;
			this.Name = "AnalysisChartControl";
			this.Size = new System.Drawing.Size(600, 600);
			this.pnlTableView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgridDataTable)).EndInit();
			this.pnlTableSeriesSelect.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Control Clean up code and Custom generated Designer code

		#region Series methods
		/// <summary>
		/// Adds each series to the collection of series to display
		/// </summary>
		/// <param name="seriesGroup">The graph to add</param>
		public void AddSeriesGroup(AnalysisSeriesGroup seriesGroup)
		{
			// Each series goes through AddSeries, so a series already on the chart is replaced
			// rather than shown twice.
			foreach (AnalysisSeries series in seriesGroup)
				AddSeries(series);
			// For example, a first group of three stacked bars all get StackGroup 0; stackGroup
			// then becomes 1, and the next group's bars stack separately from them.
			if (this.stack)
			{
				this.stackGroup++;
				this.stack=false;
			}
			
		}
		/// <summary>
		/// Add a single series
		/// </summary>
		/// <param name="series">The series to add</param>
		public void AddSeries(AnalysisSeries series)
		{
			// Removing first keeps one chart series per AnalysisSeries. Without it, re-adding
			// would leave the old TeeChart series drawn and add a second entry to currentSeries
			// and seriesMap.
			this.RemoveSeries(series);

			this.currentSeries.Add(series);
			Steema.TeeChart.Styles.Series teeSeries = null;
			// Every style binds the series' Data with XValue and YValue as the member names; the
			// styles differ in how Size, marks and bar stacking are applied.
			switch (series.SeriesType)
			{
				case AnalysisSeriesType.BAR:
					teeSeries = new Bar(this.theChart.Chart);
					((Bar)teeSeries).MultiBar = MultiBars.Side;
					teeSeries.DataSource = series.Data;
					teeSeries.XValues.DataMember = "XValue";
					teeSeries.YValues.DataMember = "YValue";
					teeSeries.Marks.Visible = false;

					break;
				case AnalysisSeriesType.LINE:
					teeSeries = new Line(this.theChart.Chart);
					teeSeries.DataSource = series.Data;
					teeSeries.XValues.DataMember = "XValue";
					teeSeries.YValues.DataMember = "YValue";
					teeSeries.Marks.Visible = false;
					((Line)teeSeries).LinePen.Width = series.Size;
					break;

				case AnalysisSeriesType.POINTS:
					teeSeries = new Points(this.theChart.Chart);
					
					teeSeries.DataSource = series.Data;
					teeSeries.XValues.DataMember = "XValue";
					teeSeries.YValues.DataMember = "YValue";
					teeSeries.Marks.Visible = false;
					((Points)teeSeries).Pointer.VertSize = series.Size;
					((Points)teeSeries).Pointer.HorizSize = series.Size;
					break;

				case AnalysisSeriesType.AREA:
					teeSeries = new Area(this.theChart.Chart);
					teeSeries.DataSource = series.Data;
					teeSeries.XValues.DataMember = "XValue";
					teeSeries.YValues.DataMember = "YValue";
					teeSeries.Marks.Visible = false;
					break;
				case AnalysisSeriesType.GRID:
					teeSeries = new ColorGrid(this.theChart.Chart);
					// BeginUpdate and EndUpdate wrap the colour and grid settings and the data
					// binding, so the grid is configured in one batch; this style also reads
					// ZValue for the colours and is the only one with marks shown.
					teeSeries.BeginUpdate();
					((ColorGrid)teeSeries).StartColor = Color.Red;
					((ColorGrid)teeSeries).EndColor = Color.White;
					((ColorGrid)teeSeries).IrregularGrid = true;
					teeSeries.DataSource = series.Data;
					teeSeries.XValues.DataMember = "XValue";
					teeSeries.YValues.DataMember = "YValue";
					((ColorGrid)teeSeries).ZValues.DataMember = "ZValue";
					teeSeries.Marks.Visible = true;
					teeSeries.EndUpdate();
					break;

				case AnalysisSeriesType.STACKED_BAR:
					teeSeries = new Bar(this.theChart.Chart);
					((Bar)teeSeries).MultiBar = MultiBars.Stacked;
					((Bar)teeSeries).StackGroup = this.stackGroup;
					teeSeries.DataSource = series.Data;
					teeSeries.XValues.DataMember = "XValue";
					teeSeries.YValues.DataMember = "YValue";
					teeSeries.Marks.Visible = false;
					this.stack=true;
					break;
				case AnalysisSeriesType.OVERLAY_BAR:
					teeSeries = new Bar(this.theChart.Chart);
					
					((Bar)teeSeries).MultiBar = MultiBars.None;
					teeSeries.DataSource = series.Data;
					teeSeries.XValues.DataMember = "XValue";
					teeSeries.YValues.DataMember = "YValue";
					teeSeries.Marks.Visible = false;
					((Bar)teeSeries).StackGroup = this.stackGroup;
					this.stack=true;
					break;

			}
			// Color.Empty means no colour was chosen, so TeeChart's own colour is kept.
			if (series.Colour != Color.Empty)
				teeSeries.Color = series.Colour;
			teeSeries.ShowInLegend = series.ShowInLegend;

			//Set the Axis' format and titles
			if (series.Parameters.VAxis == AnalysisAxisType.LEFT)
			{
				// check for a currency format, if present pick the price format from the value range
				if(series.Parameters.VAxisFormat.StartsWith("$"))
				{
					// The axis format is shared by every series on the axis, so the last series
					// added decides it. A '$' format is replaced by one picked from this series' Y
					// range; for example, values from 0 to 12000 give "$#,##0", which becomes
					// "$#,##0/MWh" when the requested format ends in MWh.
					this.theChart.Axes.Left.Labels.ValueFormat  = this.GetPriceAxisValueFormat(teeSeries.YValues.Maximum, teeSeries.YValues.Minimum);
					if(series.Parameters.VAxisFormat.EndsWith ("MWh"))
					{
						this.theChart.Axes.Left.Labels.ValueFormat  = this.theChart.Axes.Left.Labels.ValueFormat + "/MWh";
					}
				}
				else
				{
					this.theChart.Axes.Left.Labels.ValueFormat  = series.Parameters.VAxisFormat;
				}
				this.theChart.Axes.Left.Title.Text = series.Parameters.VAxisTitle;
				teeSeries.VertAxis = VerticalAxis.Left;
			}
			else
			{
				// Unlike the left axis, the right axis never gets the /MWh suffix.
				if(series.Parameters.VAxisFormat.StartsWith("$"))
				{
					this.theChart.Axes.Right.Labels.ValueFormat = GetPriceAxisValueFormat (teeSeries.YValues.Maximum, teeSeries.YValues.Minimum);

				}
				else
				{
					this.theChart.Axes.Right.Labels.ValueFormat = series.Parameters.VAxisFormat;
				}
				this.theChart.Axes.Right.Title.Text = series.Parameters.VAxisTitle;
				teeSeries.VertAxis = VerticalAxis.Right;
			}
			if (series.Parameters.HAxis == AnalysisAxisType.BOTTOM)
			{
				// Both the number and date formats take the requested format; for date series with
				// at least one point, the date format and label step are then replaced by ones
				// chosen from the span between the first and last X values.
				this.theChart.Axes.Bottom.Labels.ValueFormat = series.Parameters.HAxisFormat;
				this.theChart.Axes.Bottom.Labels.DateTimeFormat = series.Parameters.HAxisFormat;
				this.theChart.Axes.Bottom.Title.Text = series.Parameters.HAxisTitle;
				teeSeries.HorizAxis = HorizontalAxis.Bottom;
				if (series.DateTime && teeSeries.XValues.Count > 0)
				{
					// The Count > 0 guard means finish is always the last point. For example,
					// points from 1 Jan to 31 Jan span 30 days, which gives "ddd dd-MMM-yy".
					DateTime start = teeSeries.XValues.AsDateTime(0);
					DateTime finish = teeSeries.XValues.AsDateTime( teeSeries.XValues.Count == 0 ? 0 : teeSeries.XValues.Count - 1);
					this.theChart.Axes.Bottom.Labels.DateTimeFormat  = GetDateTimeAxisValueFormat(start,finish);
					this.theChart.Axes.Bottom.Increment = GetDateTimeAxisValueIncrement(start,finish);
				}
			}

			else
			{
				this.theChart.Axes.Top.Labels.ValueFormat = series.Parameters.HAxisFormat;
				this.theChart.Axes.Top.Labels.DateTimeFormat = series.Parameters.HAxisFormat;
				this.theChart.Axes.Top.Title.Text = series.Parameters.HAxisTitle;
				teeSeries.HorizAxis = HorizontalAxis.Top;
				//this should add in the increments for the time axis 
				if (series.DateTime && teeSeries.XValues.Count > 0)
				{
					DateTime start = teeSeries.XValues.AsDateTime(0);
					DateTime finish = teeSeries.XValues.AsDateTime(teeSeries.XValues.Count == 0? 0 : teeSeries.XValues.Count - 1);
					this.theChart.Axes.Top.Labels.DateTimeFormat  = GetDateTimeAxisValueFormat(start,finish);
					this.theChart.Axes.Top.Increment = GetDateTimeAxisValueIncrement(start,finish);
				}
			}

			teeSeries.XValues.DateTime = series.DateTime;
			teeSeries.Title = series.Name;
			// Each added series gets its own marks tooltip that shows the point label as the mouse
			// moves over it.
			Steema.TeeChart.Tools.MarksTip mouseToolTip = new Steema.TeeChart.Tools.MarksTip(theChart.Chart);
			mouseToolTip.MouseAction = Steema.TeeChart.Tools.MarksTipMouseAction.Move;
			mouseToolTip.Series = teeSeries;
			mouseToolTip.Style = MarksStyles.Label;

			//store in the series Map
			this.seriesMap.Add(teeSeries, series);
			// With at least one series on the chart, the "Add New Input" hint is hidden.
			this.lblInformation.Hide();

		}
		/// <summary>
		/// Remove a Group of series that match the predicates from the plot area
		/// </summary>
		/// <param name="seriesGroup">The graph to remove</param>
		public void RemoveSeriesGroup(AnalysisSeriesGroup seriesGroup)
		{
			foreach (AnalysisSeries series in seriesGroup)
			{
				this.RemoveSeries(series);
			}
		}
		/// <summary>
		/// Removes the specified series 
		/// </summary>
		/// <param name="series">The series to remove.</param>
		public void RemoveSeries(AnalysisSeries series)
		{
			// Removing from the bound list also drops the series from the table view's combo box.
			this.currentSeries.Remove(series);
			// The map is searched by value because it is keyed by the TeeChart series; matching is
			// by object reference. This overload does not change the placeholder label.
			if (this.seriesMap.ContainsValue(series))
			{
				try
				{
					foreach (System.Collections.DictionaryEntry sm in this.seriesMap)
					{
						if (sm.Value == series)
						{
							this.seriesMap.Remove(sm.Key);
							this.theChart.Series.Remove((Steema.TeeChart.Styles.Series) sm.Key);
						}

					}
				}
				catch
				{
				}

			}
		}
		/// <summary>
		/// Removes the specified TeeChart Series from the plot area
		/// </summary>
		/// <param name="s">The series to remove</param>
		public void RemoveSeries(Steema.TeeChart.Styles.Series s)
		{
			// A null series skips removal but still refreshes the placeholder, so
			// RemoveSeries(null) can be used only to resync the label.
			if (s != null)
			{
				this.theChart.Series.Remove(s);
				this.seriesMap.Remove(s);
			}
			if (this.seriesMap.Count > 0)
			{
				this.lblInformation.Hide();
			}
			else
			{
				// BringToFront puts the hint above the chart, which docks over the same area.
				this.lblInformation.Show();
				this.lblInformation.BringToFront();
			}

		}

		#endregion

		#region Button/Docking Event Handlers
		private void editChart_Button_Click(object sender, System.EventArgs e)
		{
			this.theChart.ShowEditor();
		}

		private void chartCommander_Click(object sender, System.EventArgs e)
		{
			
		}

		private void chartCommander_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try
			{
				// The table panel and the chart fill the same area, so only one is visible at a
				// time; the Pushed states make the two buttons act as a toggle. Any other button
				// changes neither view.
				if ( e.Button==btnTableView )
				{
					this.pnlTableView.Visible = true; 
					this.theChart.Visible = false;
					btnTableView.Pushed = true;
					btnChartView.Pushed = false;
				}
				else
				{
					if (e.Button==btnChartView )
					{
						this.pnlTableView.Visible = false; 
						this.theChart.Visible = true;        
						btnTableView.Pushed = false;
						btnChartView.Pushed = true;
					}
				}
				
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		private void theChart_Zoomed(object sender, System.EventArgs e)
		{

		}

		private void theChart_UndoneZoom(object sender, System.EventArgs e)
		{

		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the TChart object associated with this control
		/// </summary>
		public Steema.TeeChart.TChart Chart
		{
			get
			{
				return this.theChart;
			}
		}
		/// <summary>
		/// Gets/Sets the Title of the chart
		/// </summary>
		public string ChartTitle
		{
			get
			{
				return this.chartTitle;
			}
			set
			{
				// The header is replaced with this single line, dropping any lines set elsewhere.
				this.chartTitle = value;
				this.theChart.Header.Lines = new string[]{this.chartTitle};
			}
		}
		/// <summary>
		/// Gets/Sets the Footer of the chart
		/// </summary>
		public string ChartFooter
		{
			get
			{
				return this.chartFooter;
			}
			set
			{
				// The footer is replaced with this single line, dropping the designer's default
				// line.
				this.chartFooter = value;
				this.theChart.Footer.Lines= new string[]{this.chartFooter};

			}
		}
		/// <summary>
		/// Gets the AnalysisSeries associated with the specified teechart series object
		/// </summary>
		public AnalysisSeries this[Steema.TeeChart.Styles.Series s]
		{
			get
			{
				// Returns null for a TeeChart series not added through AddSeries, since a
				// Hashtable lookup of a missing key gives null.
				return (AnalysisSeries)this.seriesMap[s];
			}
		}
		/// <summary>
		/// Gets the mapping hashtable of series and source series used in this chart 
		/// </summary>
		public System.Collections.Hashtable SeriesMap
		{
			get
			{
				// Returns the live table, not a copy, so changes made through it affect removal
				// and lookups here.
				return this.seriesMap;
			}
		}

		/// <summary>
		/// Color property
		/// </summary>
		public override System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}
		#endregion
		private System.Windows.Forms.Label _lblInformation;

		public System.Windows.Forms.Label lblInformation
		{
			get
			{
				return this._lblInformation;
			}
			set
			{
				// AddSeries and RemoveSeries hide and show whichever label is set here; the label
				// added to Controls in InitializeComponent stays in place.
				this._lblInformation = value;
			}
		}


		/// <summary>
		/// Tells you which format to use on the price axis for formatting.
		/// </summary>
		public string GetPriceAxisValueFormat(double highValue, double lowValue)
		{
			// Ranges wider than 10 get whole-dollar labels and narrower ones get cents; for
			// example, a high of 95.5 and a low of 90 give a difference of 5.5 and so "$#,##0.00".
			double diff = highValue - lowValue;
			if (diff > 1000)
			{
				return "$#,##0";
			}
			else if (diff < 1000 && diff > 10) 
			{
				return "$#,##0";
			}
			else
				return "$#,##0.00";

		}
		/// <summary>
		/// Tells you which format to use on the quantity axis for formatting.
		/// </summary>
		public string GetQuantityAxisValueFormat(double highValue, double lowValue)
		{
			return "";
		}

		/// <summary>
		/// Gets the format of the datetime axis values
		/// </summary>
		/// <param name="start">The first value in the range (ie lowest value)</param>
		/// <param name="finish">The last value in the range (ie highest value)</param>
		/// <returns>A format specifier for the DateTime axis</returns>
		public string GetDateTimeAxisValueFormat(DateTime start, DateTime finish)
		{
			// Only whole days of the span count: a year or more shows the year, 15 to 364 days
			// shows weekday and date, and 14 days or less adds the time. For example, 2 days 6
			// hours counts as 2 days and gives "ddd dd-MMM HH:mm".
			TimeSpan range = finish.Subtract(start);
			if (range.Days >= 365)
			{
				return "dd-MMM-yyyy";
			}
			else if (range.Days <= 365 && range.Days > 14)
			{
				return "ddd dd-MMM-yy";
			}
			else if (range.Days <= 14)
			{
				if(range.Days == 1)
					return "ddd dd-MMM HH:mm";
				else
					return "ddd dd-MMM HH:mm";
			}
			else
				return "ddd dd-MMM HH:mm";

		}
		/// <summary>
		/// Gets the increment of the DateTime axis values
		/// </summary>
		/// <param name="start">First value in Date Range</param>
		/// <param name="finish">Last value in Date Range</param>
		/// <returns>An increment specifier for the DateTime axis</returns>
		public double GetDateTimeAxisValueIncrement(DateTime start, DateTime finish)
		{
			// Uses the same whole-day thresholds as GetDateTimeAxisValueFormat, with one more
			// split at a single day. For example, 00:00 to 23:30 on one day is 0 days, so the last
			// step is used.
			TimeSpan range = finish.Subtract(start);
			if (range.Days >= 365)
			{
				return Steema.TeeChart.Utils.DateTimeStep[21];//Semi Annual Increment
			}
			else if (range.Days <= 365 && range.Days > 14)
			{
				return Steema.TeeChart.Utils.DateTimeStep[19];//Daily Increment
			}
			else if (range.Days <= 14 && range.Days > 1)
			{
				return Steema.TeeChart.Utils.DateTimeStep[16];//Hourly Increment
			}
			return Steema.TeeChart.Utils.DateTimeStep[14];//30 minute increment - corresponds with trading interval
		}

		private void cmbSeriesSelect_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//DataGrid can't refresh itself so we have to play this trick to
			//get the display to refresh - otherwise new table won't be displayed immediately 

			try
			{
				dgridDataTable.DataSource = null;  //clear datasource
				dgridDataTable.Refresh();
				// If nothing is selected, for example when the list becomes empty, the cast gives
				// null and reading Data throws; the catch logs it and leaves the grid empty.
				dgridDataTable.DataSource = ((AnalysisSeries)cmbSeriesSelect.SelectedItem).Data;	//set new one


			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Error");	
			}
		}
	}
}
