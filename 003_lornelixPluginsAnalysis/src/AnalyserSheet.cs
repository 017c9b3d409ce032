/*
 * Hosts one analyser's work area: a toolbar, an input panel that embeds the analyser's shared
 * input form, and a tab control whose pages are ChartTabPage objects holding chart controls and a
 * list of query inputs. Toolbar and button clicks create or remove chart tabs, while both context
 * menus are rebuilt on every popup from the selected tab's inputs. Input handlers change that
 * tab's input list or selected input, then call FormatDisplay to show either the input form or the
 * hint text. Most members read chartsTabControl.SelectedTab cast to ChartTabPage, so they need a
 * selected tab of that type. DrawSeries hands the analyser's calculated series groups to the
 * selected tab's charts by position.
 */
#nullable enable
namespace lornelix.Plugins.Analysis
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using Serilog;

	public class AnalyserSheet : UserControl
	{
		/// <summary>
		/// Logger scoped to this class; every catch block logs through it and then carries on
		/// instead of rethrowing.
		/// </summary>
		private readonly ILogger _logger = Log.ForContext<AnalyserSheet>();
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The analyser's acInputForm as it was at construction; FormatDisplay and the handlers
		/// reach the form through theAnalyser.acInputForm instead.
		/// </summary>
		protected AnalyserControl gui;
		private Analyser theAnalyser;
		protected RegionMapping rm;

		private System.Windows.Forms.ToolBar analyserToolBar;
		private System.Windows.Forms.ToolBarButton newToolBarButton;
		private System.Windows.Forms.ToolBarButton deleteToolBarButton;
		private System.Windows.Forms.ImageList toolBarImageList;
		private System.Windows.Forms.Panel bodyPanel;
		private AnalysisInterface? theInterface;
        private System.Windows.Forms.ToolBarButton loadToolBarButton;
		private System.Windows.Forms.ToolBarButton saveToolBarButton;
		private System.Windows.Forms.Splitter splitter;

		/// <summary>
		/// Starts at 0 and only grows, so the first default tab name is "Query 0 - &lt;analyser
		/// name&gt;".
		/// </summary>
		int nextQueryNumber;
		private System.Windows.Forms.Splitter spltInputChart;
		private System.Windows.Forms.Panel pnlInput;
		protected System.Windows.Forms.TabControl chartsTabControl;
		/// <summary>
		/// LayoutCharts gives each chart the page height divided by at most this many, so from the
		/// third chart on, charts sit below the visible area and are reached through the page's
		/// AutoScroll.
		/// </summary>
		private const int MaxVisibleCharts = 2;
		
		private System.Windows.Forms.ContextMenu cntxChartOptions;
		private System.Windows.Forms.Label lblCurrentInputName;
		private System.Windows.Forms.Panel pnlQueryButtons;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Panel pnlInputOptions;
		private System.Windows.Forms.Panel pnlQueryInput;
		/// <summary>
		/// FormatDisplay puts this text on the sheet label and on every chart's label when the
		/// selected tab has no inputs.
		/// </summary>
		public const string ADD_NEW_INPUT_LABEL = @"Right click on the chart and select ""Add New Input..."", or use the New Input button to the right to add data to the chart(s).";
		public const string ADD_NEW_CHART_LABEL = @"You currently have no charts, please click on the ""New Chart"" button to add a new chart.";
		private System.Windows.Forms.Label lblInformation;
		private System.Windows.Forms.Button btnNewInput;
		private System.Windows.Forms.Button btnSelectInput;
		private System.Windows.Forms.Button btnRemoveInput;
		private System.Windows.Forms.Button btnCopyInput;
		private System.Windows.Forms.ContextMenu cntxInputList;
		/// <summary>
		/// Created with the field so the constructor can wire its Click; cntxChartOptions_Popup
		/// clears the menu and re-adds this same instance on each popup.
		/// </summary>
		private System.Windows.Forms.MenuItem cntxAddInput = new System.Windows.Forms.MenuItem("Add New Input...");

        /// <summary>
        /// The sheet starts with no chart tab, showing only the hint label and the New Input
        /// button, with the input form and Save hidden; FormatDisplay reads the selected tab, so it
        /// is not called here.
        /// </summary>
        public AnalyserSheet(AnalysisInterface? theInterface, Analyser theAnalyser)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// InitializeComponent has already run, so pnlQueryInput exists when the input form is
			// added to it below.
			this.theInterface = theInterface;
			Dock = DockStyle.Fill;
			rm = RegionMappingAccess.Data;
			this.gui = theAnalyser.acInputForm;
			this.gui.Dock = DockStyle.Fill;
			this.theAnalyser = theAnalyser;

			this.pnlQueryInput.Controls.Add(gui);
			this.gui.Hide();
			this.lblInformation.Show();
			this.btnSave.Hide();
			this.btnNew.Show();

			cntxAddInput.Click+=new EventHandler(Handle_AddInput_Click);

			// Clicking this label opens the rename dialog for the selected input through
			// lblCurrentInputName_Click.
			ToolTip myInfo = new ToolTip();
			myInfo.SetToolTip(this.lblCurrentInputName, "Click here to rename the currently selected input.");

        }

		/// <summary>
		/// Disposes the designer container, which owns toolBarImageList; child controls are
		/// disposed by the base class.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AnalyserSheet));
			this.analyserToolBar = new System.Windows.Forms.ToolBar();
			this.newToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.loadToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.saveToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.deleteToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarImageList = new System.Windows.Forms.ImageList(this.components);
			this.bodyPanel = new System.Windows.Forms.Panel();
			this.chartsTabControl = new System.Windows.Forms.TabControl();
			this.spltInputChart = new System.Windows.Forms.Splitter();
			this.pnlInput = new System.Windows.Forms.Panel();
			this.pnlQueryInput = new System.Windows.Forms.Panel();
			this.lblInformation = new System.Windows.Forms.Label();
			this.pnlInputOptions = new System.Windows.Forms.Panel();
			this.pnlQueryButtons = new System.Windows.Forms.Panel();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnNew = new System.Windows.Forms.Button();
			this.lblCurrentInputName = new System.Windows.Forms.Label();
			this.splitter = new System.Windows.Forms.Splitter();
			this.cntxChartOptions = new System.Windows.Forms.ContextMenu();
			this.btnNewInput = new System.Windows.Forms.Button();
			this.btnSelectInput = new System.Windows.Forms.Button();
			this.btnRemoveInput = new System.Windows.Forms.Button();
			this.btnCopyInput = new System.Windows.Forms.Button();
			this.cntxInputList = new System.Windows.Forms.ContextMenu();
			this.bodyPanel.SuspendLayout();
			this.pnlInput.SuspendLayout();
			this.pnlQueryInput.SuspendLayout();
			this.pnlInputOptions.SuspendLayout();
			this.pnlQueryButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// analyserToolBar
			// 

			this.analyserToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																								this.newToolBarButton,
																								this.loadToolBarButton,
																								this.saveToolBarButton,
																								this.deleteToolBarButton});
			this.analyserToolBar.Divider = false;
			this.analyserToolBar.DropDownArrows = true;
			this.analyserToolBar.ImageList = this.toolBarImageList;
			this.analyserToolBar.Location = new System.Drawing.Point(0, 0);
			this.analyserToolBar.Name = "analyserToolBar";
			this.analyserToolBar.ShowToolTips = true;
			this.analyserToolBar.Size = new System.Drawing.Size(952, 40);
			this.analyserToolBar.TabIndex = 10;
			this.analyserToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.analyserToolBar_ButtonClick);
			// 
			// newToolBarButton
			// 
			this.newToolBarButton.ImageIndex = 0;
			this.newToolBarButton.Text = "New Query";
			this.newToolBarButton.ToolTipText = "Add new chart";
			// 
			// loadToolBarButton
			// 
			this.loadToolBarButton.ImageIndex = 3;
			this.loadToolBarButton.Text = "Load Query";
			// 
			// saveToolBarButton
			// 
			this.saveToolBarButton.ImageIndex = 2;
			this.saveToolBarButton.Text = "Save Query";
			// 
			// deleteToolBarButton
			// 
			this.deleteToolBarButton.ImageIndex = 1;
			this.deleteToolBarButton.Text = "Remove Query";
			this.deleteToolBarButton.ToolTipText = "Remove current chart";
			// 
			// toolBarImageList
			// 
			this.toolBarImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarImageList.ImageStream")));
			this.toolBarImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// bodyPanel
			// 
			this.bodyPanel.Controls.Add(this.chartsTabControl);
			this.bodyPanel.Controls.Add(this.spltInputChart);
			this.bodyPanel.Controls.Add(this.pnlInput);
			this.bodyPanel.Controls.Add(this.splitter);
			this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bodyPanel.Location = new System.Drawing.Point(0, 40);
			this.bodyPanel.Name = "bodyPanel";
			this.bodyPanel.Size = new System.Drawing.Size(952, 608);
			this.bodyPanel.TabIndex = 11;
			// 
			// chartsTabControl
			// 
			this.chartsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartsTabControl.Location = new System.Drawing.Point(4, 131);
			this.chartsTabControl.Name = "chartsTabControl";
			this.chartsTabControl.SelectedIndex = 0;
			this.chartsTabControl.Size = new System.Drawing.Size(948, 477);
			this.chartsTabControl.TabIndex = 7;
			this.chartsTabControl.SelectedIndexChanged += new System.EventHandler(this.chartsTabControl_SelectedIndexChanged);
			// 
			// spltInputChart
			// 
			this.spltInputChart.Dock = System.Windows.Forms.DockStyle.Top;
			this.spltInputChart.Location = new System.Drawing.Point(4, 128);
			this.spltInputChart.Name = "spltInputChart";
			this.spltInputChart.Size = new System.Drawing.Size(948, 3);
			this.spltInputChart.TabIndex = 6;
			this.spltInputChart.TabStop = false;
			// 
			// pnlInput
			// 
			this.pnlInput.Controls.Add(this.pnlQueryInput);
			this.pnlInput.Controls.Add(this.pnlInputOptions);
			this.pnlInput.Controls.Add(this.pnlQueryButtons);
			this.pnlInput.Controls.Add(this.lblCurrentInputName);
			this.pnlInput.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlInput.Location = new System.Drawing.Point(4, 0);
			this.pnlInput.Name = "pnlInput";
			this.pnlInput.Size = new System.Drawing.Size(948, 128);
			this.pnlInput.TabIndex = 5;
			// 
			// pnlQueryInput
			// 
			this.pnlQueryInput.Controls.Add(this.lblInformation);
			this.pnlQueryInput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlQueryInput.Location = new System.Drawing.Point(0, 64);
			this.pnlQueryInput.Name = "pnlQueryInput";
			this.pnlQueryInput.Size = new System.Drawing.Size(836, 64);
			this.pnlQueryInput.TabIndex = 5;
			// 
			// lblInformation
			// 
			this.lblInformation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblInformation.Location = new System.Drawing.Point(0, 0);
			this.lblInformation.Name = "lblInformation";
			this.lblInformation.Size = new System.Drawing.Size(836, 64);
			this.lblInformation.TabIndex = 1;
			this.lblInformation.Text = @"Right click on the chart and select ""Add New Input..."", or use the New Input button to the right to add data to the to the chart(s).";
			this.lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlInputOptions
			// 
			this.pnlInputOptions.Controls.Add(this.btnCopyInput);
			this.pnlInputOptions.Controls.Add(this.btnRemoveInput);
			this.pnlInputOptions.Controls.Add(this.btnSelectInput);
			this.pnlInputOptions.Controls.Add(this.btnNewInput);
			this.pnlInputOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlInputOptions.Location = new System.Drawing.Point(0, 23);
			this.pnlInputOptions.Name = "pnlInputOptions";
			this.pnlInputOptions.Size = new System.Drawing.Size(836, 41);
			this.pnlInputOptions.TabIndex = 4;
			// 
			// pnlQueryButtons
			// 
			this.pnlQueryButtons.Controls.Add(this.btnSave);
			this.pnlQueryButtons.Controls.Add(this.btnNew);
			this.pnlQueryButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlQueryButtons.Location = new System.Drawing.Point(836, 23);
			this.pnlQueryButtons.Name = "pnlQueryButtons";
			this.pnlQueryButtons.Size = new System.Drawing.Size(112, 105);
			this.pnlQueryButtons.TabIndex = 2;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(8, 32);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(96, 40);
			this.btnSave.TabIndex = 0;
			this.btnSave.Text = "Save Changes";
			this.btnSave.Click += new System.EventHandler(this.Handle_Save_Click);
			// 
			// btnNew
			// 
			this.btnNew.Location = new System.Drawing.Point(8, 32);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(96, 40);
			this.btnNew.TabIndex = 8;
			this.btnNew.Text = "New Input";
			this.btnNew.Click += new System.EventHandler(this.Handle_AddInput_Click);
			// 
			// lblCurrentInputName
			// 
			this.lblCurrentInputName.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblCurrentInputName.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblCurrentInputName.Location = new System.Drawing.Point(0, 0);
			this.lblCurrentInputName.Name = "lblCurrentInputName";
			this.lblCurrentInputName.Size = new System.Drawing.Size(948, 23);
			this.lblCurrentInputName.TabIndex = 0;
			this.lblCurrentInputName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCurrentInputName.Click += new System.EventHandler(this.lblCurrentInputName_Click);
			// 
			// splitter
			// 
			this.splitter.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.splitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitter.Location = new System.Drawing.Point(0, 0);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(4, 608);
			this.splitter.TabIndex = 4;
			this.splitter.TabStop = false;
			// 
			// cntxChartOptions
			// 
			this.cntxChartOptions.Popup += new System.EventHandler(this.cntxChartOptions_Popup);
			// 
			// btnNewInput
			// 
			this.btnNewInput.Location = new System.Drawing.Point(8, 8);
			this.btnNewInput.Name = "btnNewInput";
			this.btnNewInput.Size = new System.Drawing.Size(136, 23);
			this.btnNewInput.TabIndex = 0;
			this.btnNewInput.Text = "New Input";
			this.btnNewInput.Click += new System.EventHandler(this.Handle_AddInput_Click);
			// 
			// btnSelectInput
			// 
			this.btnSelectInput.Location = new System.Drawing.Point(152, 8);
			this.btnSelectInput.Name = "btnSelectInput";
			this.btnSelectInput.Size = new System.Drawing.Size(136, 23);
			this.btnSelectInput.TabIndex = 1;
			this.btnSelectInput.Text = "Select Input";
			this.btnSelectInput.Click += new System.EventHandler(this.btnSelectInput_Click);
			// 
			// btnRemoveInput
			// 
			this.btnRemoveInput.Location = new System.Drawing.Point(296, 8);
			this.btnRemoveInput.Name = "btnRemoveInput";
			this.btnRemoveInput.Size = new System.Drawing.Size(136, 23);
			this.btnRemoveInput.TabIndex = 2;
			this.btnRemoveInput.Text = "Remove Input";
			this.btnRemoveInput.Click += new System.EventHandler(this.btnRemoveInput_Click);
			// 
			// btnCopyInput
			// 
			this.btnCopyInput.Location = new System.Drawing.Point(440, 8);
			this.btnCopyInput.Name = "btnCopyInput";
			this.btnCopyInput.Size = new System.Drawing.Size(136, 23);
			this.btnCopyInput.TabIndex = 3;
			this.btnCopyInput.Text = "Copy Input";
			this.btnCopyInput.Visible = false;
			// 
			// cntxInputList
			// 
			this.cntxInputList.Popup += new System.EventHandler(this.cntxInputList_Popup);
			// 
			// AnalyserSheet
			// 
			this.Controls.Add(this.bodyPanel);
			this.Controls.Add(this.analyserToolBar);
			this.Name = "AnalyserSheet";
			this.Size = new System.Drawing.Size(952, 648);
			this.bodyPanel.ResumeLayout(false);
			this.pnlInput.ResumeLayout(false);
			this.pnlQueryInput.ResumeLayout(false);
			this.pnlInputOptions.ResumeLayout(false);
			this.pnlQueryButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#region Properties

		/// <summary>
		/// Replacing the analyser affects later tab creation, input handling and DrawSeries, but
		/// not the form already stored in gui.
		/// </summary>
		public virtual Analyser? TheAnalyser
		{
			get{return theAnalyser;}
			set{theAnalyser =value;}
		}

		public System.Windows.Forms.TabControl ChartsTabControl
		{
			get{return chartsTabControl;}
		}
		#endregion
		
		#region Methods
		

		/// <summary>
		/// Post-increment returns the current value, then advances it. Numbers are used up even
		/// when the name dialog is cancelled, so after a cancelled "Query 1" the next default is
		/// "Query 2".
		/// </summary>
		private int NextNumber()
		{
			return nextQueryNumber++;
		}

		/// <param name="def">If [def] is true, no dialog is displayed.</param>
		public void CreateNewChartTab(bool def)
		{
			
			// Defaults to OK so that when def is true the dialog is skipped and the default name
			// is used.
			DialogResult dr = DialogResult.OK;

			frm_NameInput form = new frm_NameInput();
			form.sName = String.Format("Query {0} - {1}", NextNumber(), this.theAnalyser.Name);

			if(!def)
				dr = form.ShowDialog();
			
			if(dr == DialogResult.OK)
			{
				ChartTabPage myCurrentTabPage = new ChartTabPage(form.sName, theAnalyser.Name);
				chartsTabControl.TabPages.Add(myCurrentTabPage);

				myCurrentTabPage.AutoScroll = true;

				// More than one chart per tab gives titles "<name> - Chart 0", "<name> - Chart 1"
				// and so on; any other NumCharts gives exactly one chart titled with the bare
				// name.
				int iChartCount = theAnalyser.NumCharts;
				ArrayList alCharts = new ArrayList(iChartCount);

				if(iChartCount > 1)
				{
					for(int i = 0; i < iChartCount; i ++)   
					{

						AnalysisChartControl myChartControl = new AnalysisChartControl(this);
	
						// Charts and the page share one menu, so right-clicking anywhere on the
						// tab shows the same input menu.
						myChartControl.ContextMenu = cntxChartOptions;
						alCharts.Add(myChartControl);
						myChartControl.ChartTitle = String.Format("{0} - Chart {1}", 
								form.sName, i);
						myCurrentTabPage.Controls.Add(myChartControl);
					}
				} else {
					AnalysisChartControl myChartControl = new AnalysisChartControl(this);
	
					myChartControl.ContextMenu = cntxChartOptions;
					alCharts.Add(myChartControl);
					myChartControl.ChartTitle = form.sName;
					myCurrentTabPage.Controls.Add(myChartControl);

				}					

				// alCharts must be set before the selection handler, FormatDisplay and
				// LayoutCharts run, because each of them reads it.
				myCurrentTabPage.alCharts = alCharts;

				// now load the appropriate views into the panels.
				chartsTabControl.SelectedTab = myCurrentTabPage;

				
				// Called directly so the input form and labels are refreshed for the new tab
				// whether or not the selection change raised the event.
				this.chartsTabControl_SelectedIndexChanged(null, null);

				// Sets the first layout; tp_Resize repeats it each time the page is resized.
				LayoutCharts(myCurrentTabPage);
				myCurrentTabPage.Resize 
					+= new EventHandler(this.tp_Resize);

				myCurrentTabPage.ContextMenu = cntxChartOptions;
				FormatDisplay();
			}
		}

		/// <summary>
		/// Same steps as the other overload, but the tab is built from an existing QueryList, chart
		/// titles use "Input i", and only the page, not each chart, gets the context menu.
		/// </summary>
		public void CreateNewChartTab(bool def, QueryList queries)
		{
			DialogResult dr = DialogResult.OK;

			frm_NameInput form = new frm_NameInput();
			form.sName = String.Format("Query {0} - {1}", NextNumber(), this.theAnalyser.Name);
			
			if(!def)
				dr = form.ShowDialog();

			if(dr == DialogResult.OK)
			{
				ChartTabPage myCurrentTabPage = new ChartTabPage(form.sName, queries);
				chartsTabControl.TabPages.Add(myCurrentTabPage);

				myCurrentTabPage.AutoScroll = true;

				int iChartCount = theAnalyser.NumCharts;
				ArrayList alCharts = new ArrayList(iChartCount);

				if(iChartCount > 1)
				{
					for(int i = 0; i < iChartCount; i ++)   
					{

						AnalysisChartControl myChartControl = new AnalysisChartControl(this);
	
						alCharts.Add(myChartControl);
						myChartControl.ChartTitle = String.Format("{0} - Input {1}", 
							form.sName, i);
						myCurrentTabPage.Controls.Add(myChartControl);

					}
				} else {
					AnalysisChartControl myChartControl = new AnalysisChartControl(this);
	
					alCharts.Add(myChartControl);
					myChartControl.ChartTitle = form.sName;
					myCurrentTabPage.Controls.Add(myChartControl);

				}					

				myCurrentTabPage.alCharts = alCharts;

				// now load the appropriate views into the panels.
				chartsTabControl.SelectedTab = myCurrentTabPage;

				
				this.chartsTabControl_SelectedIndexChanged(null, null);

				LayoutCharts(myCurrentTabPage);
				myCurrentTabPage.Resize 
					+= new EventHandler(this.tp_Resize);

				foreach (AnalysisInput input in queries)
				{
				}
				myCurrentTabPage.ContextMenu = cntxChartOptions;
				if(queries.Count > 0)
				{
					this.FormatDisplay();
				}
				else
					FormatDisplay();
			}
		}


		/// <summary>
		/// Calls the [Calculate] operation for the chart of this container. The result of
		/// this calculation is then asked to draw itself in each of its panels.
		/// </summary>
		public void DrawSeries()
		{
			// The wait cursor stays until either the success path or the catch block sets it back
			// to the default.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{

				// Calculate returns one series group per chart, or null when no calculation could
				// be made.
				ArrayList alSeries = theAnalyser.Calculate();

				if(alSeries != null)
				{
					//get the first selected panel.
					ChartTabPage stp = (ChartTabPage)this.chartsTabControl.SelectedTab;


					// for each chart in this tab, input res.
					ArrayList alCharts = stp.alCharts;
					int iCount = 0;
					foreach(AnalysisChartControl drawChart in alCharts)
					{
						// Pairs groups with charts by position: with two charts, group 0 goes to
						// chart 0 and group 1 to chart 1. Fewer groups than charts throws, and the
						// catch block logs the exception.
						drawChart.AddSeriesGroup((AnalysisSeriesGroup)alSeries[iCount ++]);
					}
				} else {
					MessageBox.Show(
						this.FindForm(),
						"Could not perform calculation.");
				}
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

			} catch (Exception ex) {
				_logger.Error(ex, "Error");
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		#endregion

		#region Callbacks


		private void analyserToolBar_ButtonClick(object? sender, 
			System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try
			{
				if(e.Button == this.loadToolBarButton)
					this.theInterface.LoadQuery();
				else 
					if(e.Button == this.saveToolBarButton)
				{
					ChartTabPage tp = (ChartTabPage)this.chartsTabControl.SelectedTab;
					// The tab's caption becomes the saved query's name, stored together with the
					// tab's inputs.
					this.theInterface.SaveQuery(this.chartsTabControl.SelectedTab.Text, tp.qlQueryInputs);
				}
				else
					if(e.Button == this.newToolBarButton)
					this.CreateNewChartTab(false);
				else
					if(e.Button == this.deleteToolBarButton)
				{
					TabPage current = this.chartsTabControl.SelectedTab;
					// The removed page is disposed as well, because it is no longer owned by the
					// tab control.
					this.chartsTabControl.TabPages.Remove(current);
					current.Dispose();

					// Removing the last tab immediately creates a default one without a dialog, so
					// the other handlers still find a selected tab.
					if(this.chartsTabControl.TabCount == 0)
						this.CreateNewChartTab(true);
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
			}
		}


		private void tp_Resize(object? sender, EventArgs e)
		{
			try
			{
				// The sender is the ChartTabPage whose Resize event CreateNewChartTab wired to
				// this handler.
				this.LayoutCharts((TabPage?)sender);
			}
			catch (Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
			}
		}

		/// <summary>
		/// Splits the page height among the charts and stacks them from the top at full width. For
		/// example, a 600-pixel page with one chart gives it 600; with three charts each gets 300,
		/// and the third sits at y = 600. CreateNewChartTab always adds at least one chart, so the
		/// division is never by zero for the pages it builds.
		/// </summary>
		private void LayoutCharts(TabPage? tp)
		{
			ArrayList alCharts = ((ChartTabPage) tp).alCharts;
			int iCount = 0;
			int iHeight; 
			if(alCharts.Count <= MaxVisibleCharts)
				iHeight = tp.Height / alCharts.Count;
			else
				iHeight = tp.Height / MaxVisibleCharts;

			int iWidth = tp.Width;

			foreach (AnalysisChartControl chart in alCharts) 
			{
				chart.Size = new Size(iWidth, iHeight);
				chart.Location = new Point(0, iCount++ * (iHeight));
			}
		}


		#endregion

		#region Node Specific Methods


		/// <summary>
		/// Lays out the components of this sheet as pane layout is changed. It invokes a drawing
		/// canvas to invoke a draw operation to itself.
		/// </summary>
		public void FormatDisplay()
		{
			
			// Three states. If an input is selected, the form and Save are shown. If none is
			// selected but inputs exist, the first is selected and loaded and the method calls
			// itself once, landing in the first branch. If there are no inputs, the hint text is
			// shown everywhere and the form is hidden.
			AnalysisInput ai = ((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput;
			
			if(ai != null)
			{	
				this.theAnalyser.acInputForm.Show();
				this.btnSave.Show();
				this.lblInformation.Hide();
				this.btnNew.Hide();
				foreach(AnalysisChartControl drawChart in ((ChartTabPage)this.chartsTabControl.SelectedTab).alCharts)
				{
					drawChart.lblInformation.Hide();
				}
				lblCurrentInputName.Text = @"Currently selected input is: " + ai.sName;
			}
			else
			{
				if(((ChartTabPage)this.chartsTabControl.SelectedTab).qlQueryInputs.Count > 0)
				{
					((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput = 
						((ChartTabPage)this.chartsTabControl.SelectedTab).qlQueryInputs[0];
					this.theAnalyser.acInputForm.FillInputForm(((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput);
					this.FormatDisplay();
				}
				else
				{
					this.theAnalyser.acInputForm.ResetInputForm();
					lblInformation.Text = ADD_NEW_INPUT_LABEL;
					lblInformation.Show();
					btnNew.Show();

					foreach(AnalysisChartControl drawChart in ((ChartTabPage)this.chartsTabControl.SelectedTab).alCharts)
					{
						drawChart.lblInformation.Text = ADD_NEW_INPUT_LABEL;
						drawChart.lblInformation.Show();
					}
					this.theAnalyser.acInputForm.Hide();
					this.btnSave.Hide();
				}
				lblCurrentInputName.Text = string.Empty;
			}
		}

		#endregion

		#region ContextMenuEvents

		private void cntxChartOptions_Popup(object? sender, EventArgs e)
		{
			try 
			{
				// Rebuilt on each popup so it always reflects the selected tab's current inputs;
				// each input gets a submenu of Select, Save, Delete and Rename bound to that
				// input.
				this.cntxChartOptions.MenuItems.Clear();
				this.cntxChartOptions.MenuItems.Add(this.cntxAddInput);

				foreach(AnalysisInput myInput in ((ChartTabPage)this.chartsTabControl.SelectedTab).qlQueryInputs)
				{

					AnalyserContextMenuItem[] menuItems = 
						new AnalyserContextMenuItem[]  {
														   new AnalyserContextMenuItem(
															   "Select", new EventHandler(this.Handle_Select_Click), myInput),
														   new AnalyserContextMenuItem(
															   "Save", new EventHandler(Handle_Save_Click), myInput),
														   new AnalyserContextMenuItem(
															   "Delete", new EventHandler(Handle_Delete_Click), myInput),
														   new AnalyserContextMenuItem(
															   "Rename", new EventHandler(Handle_Rename_Click), myInput)
													   };
					// Save starts disabled and is enabled, with Select checked, only for the
					// currently selected input, because Handle_Save_Click saves what is in the
					// form for the selected input.
					menuItems[1].Enabled = false;
				
					AnalyserContextMenuItem t_item = new AnalyserContextMenuItem(myInput.sName, menuItems, myInput);
					if(((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput != null && myInput == ((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput)
					{
						menuItems[0].Checked = true;
						menuItems[1].Enabled = true;
					}

					cntxChartOptions.MenuItems.Add(t_item);
				}
			}
			catch(Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
			}
		}

		private void chartsTabControl_SelectedIndexChanged(object? sender, EventArgs e)
		{
			try
			{
				// Can be null briefly while tabs are being removed, so nothing is refreshed then.
				if(this.chartsTabControl.SelectedTab != null)
				{
					QueryList ql = ((ChartTabPage)this.chartsTabControl.SelectedTab).qlQueryInputs;
					if(ql.Count > 0 || ((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput != null)
					{

						// aiSelectedInput may still be null here when inputs exist but none is
						// selected; FormatDisplay then selects the first input.
						this.theAnalyser.acInputForm.FillInputForm(((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput);
						this.FormatDisplay();
					}
					else
					{
						this.FormatDisplay();
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
			}
		}

		private void Handle_AddInput_Click(object? sender, EventArgs e)
		{
			try
			{
				frm_NameInput form = new frm_NameInput();
				// Default name is "[Input n]" followed directly by the tab caption, for example
				// "[Input 2]Query 0 - X" when the tab is "Query 0 - X".
				form.sName = String.Format(
					"[Input {0}]",((ChartTabPage)this.chartsTabControl.SelectedTab).iInputNumber)+this.chartsTabControl.SelectedTab.Text;
			
				if(form.ShowDialog() == DialogResult.OK)
				{
					// The form is reset before GetInput so the new input starts blank instead of
					// copying the input being shown.
					this.theAnalyser.acInputForm.ResetInputForm();
					AnalysisInput ai = this.theAnalyser.acInputForm.GetInput();
					ai.sName = form.sName;
					((ChartTabPage)this.chartsTabControl.SelectedTab).AddInput(ai);
					FormatDisplay();
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
				FormatDisplay();
			}

		}

		/// <summary>
		/// Used by both context menus; the sender must be an AnalyserContextMenuItem carrying the
		/// input to select.
		/// </summary>
		private void Handle_Select_Click(object? sender, EventArgs e)
		{
			try 
			{
				((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput = ((AnalyserContextMenuItem)sender).aiInput;
				this.theAnalyser.acInputForm.FillInputForm(((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput);
				FormatDisplay();
			}
			catch (Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
			}
		}

		/// <summary>
		/// Removes the input carried by the clicked menu item, then FormatDisplay refreshes the
		/// form and labels from whatever remains.
		/// </summary>
		private void Handle_Delete_Click(object? sender, EventArgs e)
		{
			try
			{
				AnalysisInput aiInput = ((AnalyserContextMenuItem)sender).aiInput;

				((ChartTabPage)this.chartsTabControl.SelectedTab).RemoveInput(aiInput);
				FormatDisplay();
			}
			catch (Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
			}
		}

		/// <summary>
		/// Cancelling keeps the old name, but the display is refreshed either way so the "Currently
		/// selected input" label shows any new name.
		/// </summary>
		private void Handle_Rename_Click(object? sender, EventArgs e)
		{
			try
			{
				AnalysisInput aiInput = ((AnalyserContextMenuItem)sender).aiInput;

				frm_NameInput form = new frm_NameInput();
				form.sName = aiInput.sName;
				if(form.ShowDialog() == DialogResult.OK)
				{
					aiInput .sName = form.sName;
				}
				FormatDisplay();
			}
			catch (Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
			}

		}

		private void Handle_Save_Click(object? sender, EventArgs e)
		{
			try
			{

				// When nothing is selected, nothing is saved: the first input is selected and
				// loaded instead, or the form is reset if the tab has none.
				AnalysisInput aiInput = ((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput;
				if(aiInput == null)
				{
					if(((ChartTabPage)this.chartsTabControl.SelectedTab).qlQueryInputs.Count > 0)
					{
						((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput = 
							((ChartTabPage)this.chartsTabControl.SelectedTab).qlQueryInputs[0];
						this.theAnalyser.acInputForm.FillInputForm(((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput);
						this.FormatDisplay();
					}
					else
					{
						this.theAnalyser.acInputForm.ResetInputForm();
						this.FormatDisplay();
					}
				}
				else
				{
					((ChartTabPage)this.chartsTabControl.SelectedTab).RemoveInput(aiInput);
					// The selected input is replaced by a fresh object read from the form, with
					// the old name carried over.
					AnalysisInput aiNewInput = this.theAnalyser.acInputForm.GetInput();
					aiNewInput.sName = aiInput.sName;
					((ChartTabPage)this.chartsTabControl.SelectedTab).AddInput(aiNewInput);
					FormatDisplay();
					
					System.Windows.Forms.Cursor currentCursor = System.Windows.Forms.Cursor.Current;
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					System.Windows.Forms.Cursor.Current = currentCursor;
				}
			
			}
			catch (Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
				FormatDisplay();
			}

		}

		/// <summary>
		/// Select and Remove share one menu shown at the cursor; cntxInputList_Popup uses
		/// SourceControl to decide what its items do.
		/// </summary>
		private void btnSelectInput_Click(object? sender, EventArgs e)
		{
			try
			{
				this.cntxInputList.Show(this.btnSelectInput, this.btnSelectInput.PointToClient(System.Windows.Forms.Cursor.Position));
			}
			catch (Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
				FormatDisplay();
			}
		}

		private void btnRemoveInput_Click(object? sender, EventArgs e)
		{
			try
			{
				this.cntxInputList.Show(this.btnRemoveInput, this.btnRemoveInput.PointToClient(System.Windows.Forms.Cursor.Position));
			}
			catch (Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
				FormatDisplay();
			}
		}



		/// <summary>
		/// Items are rebuilt on every popup; each one selects or deletes its input depending on
		/// which button opened the menu, and the selected input is shown checked.
		/// </summary>
		private void cntxInputList_Popup(object? sender, System.EventArgs e)
		{
			try
			{
				this.cntxInputList.MenuItems.Clear();

				foreach(AnalysisInput myInput in ((ChartTabPage)this.chartsTabControl.SelectedTab).qlQueryInputs)
				{

					AnalyserContextMenuItem t_item = new AnalyserContextMenuItem(myInput.sName, myInput);
					if(this.cntxInputList.SourceControl == btnSelectInput)
						t_item.Click += new EventHandler(this.Handle_Select_Click);
					else if(this.cntxInputList.SourceControl == btnRemoveInput)
						t_item.Click += new EventHandler(this.Handle_Delete_Click);
					if(((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput != null && myInput == ((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput)
					{
						t_item.Checked = true;
					}
					this.cntxInputList.MenuItems.Add(t_item);
				}
			}
			catch (Exception ex) 
			{ 
				_logger.Error(ex,  "Exception caught");
				FormatDisplay();
			}

		}

		/// <summary>
		/// Wraps the selected input in a nameless menu item so Handle_Rename_Click can read it the
		/// same way it does for a context-menu click.
		/// </summary>
		private void lblCurrentInputName_Click(object? sender, EventArgs e)
		{
			try
			{
				Handle_Rename_Click(
					new AnalyserContextMenuItem(string.Empty,((ChartTabPage)this.chartsTabControl.SelectedTab).aiSelectedInput), new EventArgs());
			}
			catch (Exception ex)
			{
				_logger.Error(ex,  "Exception caught");
				FormatDisplay();
			}
		}

		#endregion

	}
}
