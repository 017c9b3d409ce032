/*
 * Manages the named analysis inputs of one query and shows their results on a set of chart
 * controls. Users create, copy, rename, delete and select inputs through a toolbar and a combo
 * box. Each input is wrapped in AnalysisInputInfo, which records whether it has been calculated
 * and holds the series collections that Analyser.Calculate returned for it. Selecting an input
 * unhighlights the series of the previous selection, highlights the new one's series and loads its
 * values into the analyser's single shared input form. Most changes end with RefreshInputComboBox,
 * LoadAnalysisInputInfo and CheckDisplayStatus, so the combo box, the form and the buttons stay in
 * step with _alInputs.
 */
using Serilog;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System;
using Steema.TeeChart.Styles;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Summary description for usrc_AnalyserSheet.
	/// </summary>
	public class usrc_AnalyserSheet : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Used by the event handlers to log the exceptions they catch and swallow.
        /// </summary>
        private readonly ILogger _logger = Log.ForContext<usrc_AnalyserSheet>();
		private System.Windows.Forms.ToolBar tlbrInputCommands;
		private System.Windows.Forms.ToolBarButton tlbbNewInput;
		private System.Windows.Forms.ToolBarButton tlbbDeleteInput;
		private System.Windows.Forms.ToolBarButton tlbbCopyInput;
		private System.Windows.Forms.Label lblSelectedInput;
		private System.Windows.Forms.ComboBox cmbSelectedInput;
		private System.Windows.Forms.Panel pnlSelectedInput;
		private System.Windows.Forms.Panel pnlInput;
		private System.Windows.Forms.Panel pnlCalculate;
		private System.Windows.Forms.Button btnCalculate;
		private System.Windows.Forms.Panel pnlInputInterface;
		private System.Windows.Forms.Panel pnlCharts;
		private System.Windows.Forms.ImageList imglToolbar;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.ToolBarButton tlbbRenameInput;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkHighlight;

		/// <summary>
		/// Appears in chart titles and in default names for new inputs.
		/// </summary>
		private string _sQueryName;
		/// <summary>
		/// Supplies the shared input form, the chart count, the name used by GetInputs and the
		/// Calculate call.
		/// </summary>
		private Analyser _aAnalyser;
		/// <summary>
		/// Holds one usrc_AnalyserChart per _aAnalyser.NumCharts, created in Initialise, and is
		/// passed to Calculate.
		/// </summary>
		private ArrayList _alCharts;

		/// <summary>
		/// Pairs an input with its calculated flag and the list of SeriesCollection objects
		/// produced for it. Its ToString is the text the combo box displays.
		/// </summary>
		private class AnalysisInputInfo
		{
			public AnalysisInputInfo(AnalysisInput input)
			{
				_aiInput = input;
				_bCalculated = false;
				_alSeries = null;
			}

			private AnalysisInput _aiInput;
			public AnalysisInput aiInput
			{
				get 
				{
					return _aiInput;
				}
				set
				{
					_aiInput = value;
				}
			}

			private bool _bCalculated;
			public bool bCalculated
			{
				get
				{
					return _bCalculated;
				}
				set
				{
					_bCalculated = value;
				}
			}

			private ArrayList _alSeries;
			public ArrayList alSeries
			{
				get
				{
					return _alSeries;
				}
				set
				{
					_alSeries = value;
				}
			}

			/// <summary>
			/// For an uncalculated input named "Input 1 - Q" this returns "Input 1 - Q *Not Yet
			/// Calculated*"; once calculated, it returns just the name.
			/// </summary>
			public override string ToString()
			{
				string sCalculated;
				
				if (_bCalculated)
				{
					sCalculated = string.Empty;
				}
				else
				{
					sCalculated = " *Not Yet Calculated*";
				}

				return (_aiInput.sName + sCalculated);
			}
		}
		
		/// <summary>
		/// Holds AnalysisInputInfo items in insertion order; the combo box is rebuilt from this
		/// list, so item 0 is the oldest input.
		/// </summary>
		private ArrayList _alInputs;
		/// <summary>
		/// Holds the input currently loaded into the form, whose series are highlighted; it is null
		/// when nothing has been selected yet or all inputs have been deleted.
		/// </summary>
		private AnalysisInputInfo _aiSelected;
		/// <summary>
		/// Counter for default names of new inputs; it is decremented again if creating the input
		/// fails, but not if the name dialog is cancelled.
		/// </summary>
		private int _iInputNumber = 1;
		/// <summary>
		/// Mirrors chkHighlight; when false, MarkSeries removes outlines even from the selected
		/// input's series.
		/// </summary>
		private bool bHighlight = true;

		/// <summary>
		/// InitializeComponent must run first, because Initialise adds controls to panels it
		/// creates.
		/// </summary>
		public usrc_AnalyserSheet(Analyser analyser, string queryName)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            _aAnalyser = analyser;
			_sQueryName = queryName;
			Initialise();
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(usrc_AnalyserSheet));
			this.tlbrInputCommands = new System.Windows.Forms.ToolBar();
			this.tlbbNewInput = new System.Windows.Forms.ToolBarButton();
			this.tlbbDeleteInput = new System.Windows.Forms.ToolBarButton();
			this.tlbbCopyInput = new System.Windows.Forms.ToolBarButton();
			this.tlbbRenameInput = new System.Windows.Forms.ToolBarButton();
			this.imglToolbar = new System.Windows.Forms.ImageList(this.components);
			this.pnlSelectedInput = new System.Windows.Forms.Panel();
			this.cmbSelectedInput = new System.Windows.Forms.ComboBox();
			this.lblSelectedInput = new System.Windows.Forms.Label();
			this.pnlInput = new System.Windows.Forms.Panel();
			this.pnlInputInterface = new System.Windows.Forms.Panel();
			this.lblInfo = new System.Windows.Forms.Label();
			this.pnlCalculate = new System.Windows.Forms.Panel();
			this.btnCalculate = new System.Windows.Forms.Button();
			this.pnlCharts = new System.Windows.Forms.Panel();
			this.chkHighlight = new System.Windows.Forms.CheckBox();
			this.pnlSelectedInput.SuspendLayout();
			this.pnlInput.SuspendLayout();
			this.pnlInputInterface.SuspendLayout();
			this.pnlCalculate.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlbrInputCommands
			// 
			this.tlbrInputCommands.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																								 this.tlbbNewInput,
																								 this.tlbbDeleteInput,
																								 this.tlbbCopyInput,
																								 this.tlbbRenameInput});
			this.tlbrInputCommands.DropDownArrows = true;
			this.tlbrInputCommands.ImageList = this.imglToolbar;
			this.tlbrInputCommands.Location = new System.Drawing.Point(0, 0);
			this.tlbrInputCommands.Name = "tlbrInputCommands";
			this.tlbrInputCommands.ShowToolTips = true;
			this.tlbrInputCommands.Size = new System.Drawing.Size(824, 38);
			this.tlbrInputCommands.TabIndex = 0;
			this.tlbrInputCommands.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbrInputCommands_ButtonClick);
			// 
			// tlbbNewInput
			// 
			this.tlbbNewInput.ImageIndex = 0;
			this.tlbbNewInput.Name = "tlbbNewInput";
			this.tlbbNewInput.Text = "New Input";
			this.tlbbNewInput.ToolTipText = "Create a new Input.";
			// 
			// tlbbDeleteInput
			// 
			this.tlbbDeleteInput.ImageIndex = 1;
			this.tlbbDeleteInput.Name = "tlbbDeleteInput";
			this.tlbbDeleteInput.Text = "Delete Input";
			this.tlbbDeleteInput.ToolTipText = "Delete the currently selected Input.";
			// 
			// tlbbCopyInput
			// 
			this.tlbbCopyInput.ImageIndex = 2;
			this.tlbbCopyInput.Name = "tlbbCopyInput";
			this.tlbbCopyInput.Text = "Copy Input";
			this.tlbbCopyInput.ToolTipText = "Copy the currently selected Input.";
			// 
			// tlbbRenameInput
			// 
			this.tlbbRenameInput.ImageIndex = 3;
			this.tlbbRenameInput.Name = "tlbbRenameInput";
			this.tlbbRenameInput.Text = "Rename Input";
			this.tlbbRenameInput.ToolTipText = "Rename the currently selected Input.";
			// 
			// imglToolbar
			// 
			this.imglToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglToolbar.ImageStream")));
			this.imglToolbar.TransparentColor = System.Drawing.Color.Transparent;
			this.imglToolbar.Images.SetKeyName(0, "");
			this.imglToolbar.Images.SetKeyName(1, "");
			this.imglToolbar.Images.SetKeyName(2, "");
			this.imglToolbar.Images.SetKeyName(3, "");
			// 
			// pnlSelectedInput
			// 
			this.pnlSelectedInput.Controls.Add(this.cmbSelectedInput);
			this.pnlSelectedInput.Controls.Add(this.lblSelectedInput);
			this.pnlSelectedInput.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSelectedInput.Location = new System.Drawing.Point(0, 38);
			this.pnlSelectedInput.Name = "pnlSelectedInput";
			this.pnlSelectedInput.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
			this.pnlSelectedInput.Size = new System.Drawing.Size(824, 24);
			this.pnlSelectedInput.TabIndex = 1;
			// 
			// cmbSelectedInput
			// 
			this.cmbSelectedInput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbSelectedInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSelectedInput.Location = new System.Drawing.Point(168, 0);
			this.cmbSelectedInput.Name = "cmbSelectedInput";
			this.cmbSelectedInput.Size = new System.Drawing.Size(648, 21);
			this.cmbSelectedInput.TabIndex = 1;
			this.cmbSelectedInput.SelectedIndexChanged += new System.EventHandler(this.cmbSelectedInput_SelectedIndexChanged);
			// 
			// lblSelectedInput
			// 
			this.lblSelectedInput.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblSelectedInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSelectedInput.Location = new System.Drawing.Point(8, 0);
			this.lblSelectedInput.Name = "lblSelectedInput";
			this.lblSelectedInput.Size = new System.Drawing.Size(160, 24);
			this.lblSelectedInput.TabIndex = 0;
			this.lblSelectedInput.Text = "Currently Selected Input :";
			this.lblSelectedInput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlInput
			// 
			this.pnlInput.Controls.Add(this.pnlInputInterface);
			this.pnlInput.Controls.Add(this.pnlCalculate);
			this.pnlInput.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlInput.Location = new System.Drawing.Point(0, 62);
			this.pnlInput.Name = "pnlInput";
			this.pnlInput.Size = new System.Drawing.Size(824, 70);
			this.pnlInput.TabIndex = 2;
			// 
			// pnlInputInterface
			// 
			this.pnlInputInterface.AutoScroll = true;
			this.pnlInputInterface.Controls.Add(this.lblInfo);
			this.pnlInputInterface.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlInputInterface.Location = new System.Drawing.Point(0, 0);
			this.pnlInputInterface.Name = "pnlInputInterface";
			this.pnlInputInterface.Padding = new System.Windows.Forms.Padding(8);
			this.pnlInputInterface.Size = new System.Drawing.Size(712, 70);
			this.pnlInputInterface.TabIndex = 5;
			// 
			// lblInfo
			// 
			this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblInfo.Location = new System.Drawing.Point(8, 8);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(696, 54);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "To get started, click the New Input button above.";
			this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlCalculate
			// 
			this.pnlCalculate.Controls.Add(this.btnCalculate);
			this.pnlCalculate.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlCalculate.Location = new System.Drawing.Point(712, 0);
			this.pnlCalculate.Name = "pnlCalculate";
			this.pnlCalculate.Padding = new System.Windows.Forms.Padding(8);
			this.pnlCalculate.Size = new System.Drawing.Size(112, 70);
			this.pnlCalculate.TabIndex = 4;
			// 
			// btnCalculate
			// 
			this.btnCalculate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnCalculate.Location = new System.Drawing.Point(8, 8);
			this.btnCalculate.Name = "btnCalculate";
			this.btnCalculate.Size = new System.Drawing.Size(96, 54);
			this.btnCalculate.TabIndex = 0;
			this.btnCalculate.Text = "Calculate";
			this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
			// 
			// pnlCharts
			// 
			this.pnlCharts.AutoScroll = true;
			this.pnlCharts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlCharts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCharts.Location = new System.Drawing.Point(0, 132);
			this.pnlCharts.Name = "pnlCharts";
			this.pnlCharts.Size = new System.Drawing.Size(824, 268);
			this.pnlCharts.TabIndex = 3;
			// 
			// chkHighlight
			// 
			this.chkHighlight.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chkHighlight.Checked = true;
			this.chkHighlight.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkHighlight.Location = new System.Drawing.Point(656, 8);
			this.chkHighlight.Name = "chkHighlight";
			this.chkHighlight.Size = new System.Drawing.Size(160, 24);
			this.chkHighlight.TabIndex = 0;
			this.chkHighlight.Text = "Highlight Selected Series?";
			this.chkHighlight.CheckedChanged += new System.EventHandler(this.chkHighlight_CheckedChanged);
			// 
			// usrc_AnalyserSheet
			// 
			this.Controls.Add(this.chkHighlight);
			this.Controls.Add(this.pnlCharts);
			this.Controls.Add(this.pnlInput);
			this.Controls.Add(this.pnlSelectedInput);
			this.Controls.Add(this.tlbrInputCommands);
			this.Name = "usrc_AnalyserSheet";
			this.Size = new System.Drawing.Size(824, 400);
			this.Resize += new System.EventHandler(this.usrc_AnalyserSheet_Resize);
			this.pnlSelectedInput.ResumeLayout(false);
			this.pnlInput.ResumeLayout(false);
			this.pnlInputInterface.ResumeLayout(false);
			this.pnlCalculate.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Setting this retitles every chart, for example query "Sales" gives "Chart 1 - Sales". It
		/// relies on _alCharts already holding NumCharts entries from Initialise.
		/// </summary>
		public string sQueryName
		{
			set
			{
				_sQueryName = value;

				for (int i = 0; i < _aAnalyser.NumCharts; i++)
				{
					((usrc_AnalyserChart)_alCharts[i]).sChartTitle = string.Format("Chart {0} - {1}", (i + 1), _sQueryName);
				}
			}
			get
			{
				return _sQueryName;
			}
		}

		/// <summary>
		/// Counts non-overlapping matches by resuming the search after each hit, for example "aa"
		/// in "aaaa" matches at 0 and 2, giving 2.
		/// </summary>
		protected int CountOccurencesOfStringInString(string toCount, string countIn)
		{
			int iCount = 0;
			int idx=0;
			while( (idx = countIn.IndexOf(toCount, idx)) != -1 )
			{
				idx += toCount.Length;
				++iCount;
			}
			return iCount;

		}
		/// <summary>
		/// Resets the shared input form and docks it inside pnlInputInterface, then builds the
		/// charts. With no inputs yet, CheckDisplayStatus hides the form and shows the hint label.
		/// </summary>
		private void Initialise()
		{
			_aAnalyser.acInputForm.ResetInputForm();
			pnlInputInterface.Controls.Add(_aAnalyser.acInputForm);
			_aAnalyser.acInputForm.Dock = DockStyle.Fill;

			if (_alCharts == null)
			{
				_alCharts = new ArrayList();
			}
			for (int i = 0; i < _aAnalyser.NumCharts; i++)
			{
				usrc_AnalyserChart acChart = new usrc_AnalyserChart();
				acChart.sChartTitle = string.Format("Chart {0} - {1}", (i + 1), _sQueryName);
				_alCharts.Add(acChart);
				this.pnlCharts.Controls.Add(acChart);
			}

			if (_alInputs == null)
			{
				_alInputs = new ArrayList();
			}

			LayoutCharts();

			CheckDisplayStatus();
		}

		/// <summary>
		/// Every chart gets the panel width and half the panel height, or the full height when
		/// there is one chart, less 5. For example, a panel 268 high with three charts gives 129
		/// each. Docking to Top stacks the charts, and AutoScroll on pnlCharts lets the user reach
		/// any that overflow.
		/// </summary>
		private void LayoutCharts()
		{
			if (_alCharts != null)
			{
				int iWidth;
				int iHeight;

				iWidth = pnlCharts.Width;

				if (_alCharts.Count <= 2)
				{
					iHeight = pnlCharts.Height / _alCharts.Count;
				}
				else
				{
					iHeight = pnlCharts.Height / 2;
				}

				iHeight -= 5;

				for (int i = 0; i < _alCharts.Count; ++i)
				{
					usrc_AnalyserChart acChart = (usrc_AnalyserChart)_alCharts[i];		
					acChart.Size = new System.Drawing.Size(iWidth, iHeight);
					acChart.Dock = DockStyle.Top;
				}
			}
		}

		/// <summary>
		/// Enables the per-input commands only when inputs exist. It expects the combo box to be
		/// filled from _alInputs already, because it selects item 0 when nothing is selected.
		/// </summary>
		private void CheckDisplayStatus()
		{
			if (_alInputs != null)
			{
				if (_alInputs.Count <= 0)
				{
					tlbbDeleteInput.Enabled = false;
					tlbbCopyInput.Enabled = false;
					tlbbRenameInput.Enabled = false;
			
					btnCalculate.Enabled = false;

					_aAnalyser.acInputForm.Visible = false;

					lblInfo.Show();
				}
				else
				{
					if (_aiSelected == null)
					{
						// Selects the first input, then loads it explicitly through the handler.
						cmbSelectedInput.SelectedItem = cmbSelectedInput.Items[0];
						cmbSelectedInput_SelectedIndexChanged(null, null);
					}

					tlbbDeleteInput.Enabled = true;
					tlbbCopyInput.Enabled = true;
					tlbbRenameInput.Enabled = true;

					btnCalculate.Enabled = true;

					_aAnalyser.acInputForm.Show();

					lblInfo.Hide();
				}
			}
		}

		/// <summary>
		/// On enable, the per-input buttons are restored through CheckDisplayStatus rather than set
		/// to true, so they stay disabled when there are no inputs. Every chart receives the same
		/// enable state.
		/// </summary>
		public void EnableDisplayButtons(bool enable)
		{
			tlbbNewInput.Enabled = enable;
			chkHighlight.Enabled = enable;
			cmbSelectedInput.Enabled = enable;
			_aAnalyser.acInputForm.Enabled = enable;
		
			if (enable)
			{
				CheckDisplayStatus();
			}
			else
			{
				tlbbNewInput.Enabled = enable;
				tlbbDeleteInput.Enabled = enable;
				tlbbCopyInput.Enabled = enable;
				tlbbRenameInput.Enabled = enable;

				btnCalculate.Enabled = enable;
			}

			for(int i = 0; i < _alCharts.Count; i++)
			{
				usrc_AnalyserChart chart = (usrc_AnalyserChart) _alCharts[i];
				chart.chtChart.Enabled = enable;
				chart.EnableDisplayButtons(enable);
			}
		}

		/// <summary>
		/// Rebuilds the combo box so the ToString text (name and calculated marker) is current.
		/// Clearing it drops the selection, which is why callers follow this with
		/// LoadAnalysisInputInfo.
		/// </summary>
		private void RefreshInputComboBox()
		{
			cmbSelectedInput.Items.Clear();

			if (_alInputs != null)
			{
				foreach (AnalysisInputInfo aiInfo in _alInputs)
				{
					cmbSelectedInput.Items.Add(aiInfo);
				}
			}
		}

		/// <summary>
		/// Ignores null and inputs no longer in _alInputs. The old selection must be unmarked
		/// before _aiSelected is replaced, or its outlines would stay visible.
		/// </summary>
		private void LoadAnalysisInputInfo(AnalysisInputInfo inputInfo)
		{
			if( (inputInfo != null) && (_alInputs.Contains(inputInfo)) )
			{
				//Un-Highlights existing selected series
				if (_aiSelected != null)
				{
					if(_aiSelected.alSeries != null)
					{
						foreach(SeriesCollection scChartsSeries in _aiSelected.alSeries)
						{
							MarkSeries(scChartsSeries, false);
						}
					}
				}

				//Highlights new selected series.
				_aiSelected = inputInfo;
				if (_aiSelected.alSeries != null)
				{
					foreach(SeriesCollection scChartsSeries in _aiSelected.alSeries)
					{
						MarkSeries(scChartsSeries, true);
					}
				}
				

				_aAnalyser.acInputForm.FillInputForm(_aiSelected.aiInput);
			
				// When the combo box is not showing this input, the method selects it and
				// re-enters through the handler. On that second pass ReferenceEquals is true, so
				// the recursion stops.
				if (!object.ReferenceEquals(_aiSelected, 
					cmbSelectedInput.SelectedItem))
				{
					cmbSelectedInput.SelectedItem = _aiSelected;
					this.cmbSelectedInput_SelectedIndexChanged(null, null);
				}
			}
		}

		/// <summary>
		/// Applies the mark to every series in one collection.
		/// </summary>
		private void MarkSeries(SeriesCollection seriesCollection, bool selected)
		{
			foreach (Series series in seriesCollection)
			{
				MarkSeries(series, selected);
			}
		}

		/// <summary>
		/// Highlights a series with a yellow outline 5 wide on Bar, Line and Points series; other
		/// series types are left unchanged. With highlighting turned off, mark is forced to false,
		/// so outlines are hidden.
		/// </summary>
		private void MarkSeries(Series series, bool selected)
		{
			bool mark = selected;

			if (!bHighlight)
			{
				mark = bHighlight;
			}
            if (series is Bar lBar)
            {
				if(mark)
				{
					lBar.Pen.Width = 5;
					lBar.Pen.Color = System.Drawing.Color.Yellow;
					lBar.Pen.Visible = true;
				}
				else
				{
					lBar.Pen.Visible = false;
				}
			}
            if (series is Line lLine)
            {
				if(mark)
				{
					lLine.OutLine.Width = 5;
					lLine.OutLine.Color = System.Drawing.Color.Yellow;
					lLine.OutLine.Visible = true;
				}
				else
				{
					lLine.OutLine.Visible = false;
				}
			}
            if (series is Points lPoints)
            {
				if(mark)
				{
					lPoints.Pointer.Pen.Width = 5;
					lPoints.Pointer.Pen.Color = System.Drawing.Color.Yellow;
					lPoints.Pointer.Pen.Visible = true;
				}
				else
				{
					lPoints.Pointer.Pen.Visible = false;
				}
			}
		}

		/// <summary>
		/// Appends the input, rebuilds the combo box and makes the new input the selection.
		/// </summary>
		private void AddAnalysisInputInfo(AnalysisInputInfo inputInfo)
		{
			_alInputs.Add(inputInfo);
			RefreshInputComboBox();
			LoadAnalysisInputInfo(inputInfo);
	
			CheckDisplayStatus();
		}

		/// <summary>
		/// Replaces the wrapped input but keeps the existing name, so an input read back from the
		/// form cannot rename it. When the same object is passed in, this only refreshes the
		/// display.
		/// </summary>
		private void SaveAnalysisInputInfo(AnalysisInputInfo inputInfo,
			AnalysisInput newInput)
		{
			newInput.sName = inputInfo.aiInput.sName;

			inputInfo.aiInput = newInput;

			RefreshInputComboBox();
			LoadAnalysisInputInfo(inputInfo);	
			CheckDisplayStatus();
		}

		/// <summary>
		/// Clears the input's series from the charts. If it was the selection, the first remaining
		/// input is loaded instead. The charts then refresh their series lists.
		/// </summary>
		private void DeleteAnalysisInputInfo(AnalysisInputInfo inputInfo)
		{
			_alInputs.Remove(inputInfo);

			if (inputInfo.alSeries != null)
			{
				foreach (SeriesCollection scChartSeries in inputInfo.alSeries)
				{
					scChartSeries.Clear();
				}
			}

			RefreshInputComboBox();

			if (object.ReferenceEquals(_aiSelected, inputInfo))
			{
				if (_alInputs.Count > 0)
				{
					_aiSelected = (AnalysisInputInfo) cmbSelectedInput.Items[0];
					LoadAnalysisInputInfo(_aiSelected);
				}
				else
				{
					_aiSelected = null;
				}
			}

			CheckDisplayStatus();

            foreach(usrc_AnalyserChart chart in _alCharts)
                chart.RefreshSeriesList();
		}

		/// <summary>
		/// Series titles that contain the old name exactly once are updated by substring
		/// replacement. If any title contains it more than once, the method recalculates instead;
		/// for example, old name "A" in title "A vs A" counts 2.
		/// </summary>
		private void RenameAnalysisInputInfo(AnalysisInputInfo inputInfo, 
			string newInputName)
		{
			bool bRecalcRequired = false;
			string sOldInputName = inputInfo.aiInput.sName;
			

			if (inputInfo.aiInput != null)
			{
				inputInfo.aiInput.sName = newInputName;
			}

			if (inputInfo.alSeries != null)
			{
				foreach (SeriesCollection scChartSeries in inputInfo.alSeries)
				{
					foreach (Series series in scChartSeries)
					{
						int countOccurences = CountOccurencesOfStringInString(sOldInputName, series.Title); 
						if(countOccurences> 0)
						{
							if(countOccurences == 1)
								series.Title = series.Title.Replace(sOldInputName, newInputName);
							else 
							{
								bRecalcRequired = true;
								// This break leaves only the inner loop; the check below leaves
								// the outer one.
								break;
							}
						}
					}
					if(bRecalcRequired)
						break;
				}
			}

			if(!bRecalcRequired)
			{
				SaveAnalysisInputInfo(inputInfo, inputInfo.aiInput);
				LoadAnalysisInputInfo(inputInfo);
			}
			else
			{
				CalculateAnalysisInputInfo(inputInfo);
			}
			CheckDisplayStatus();
		}

		/// <summary>
		/// Clears the previous series, then asks the analyser for new ones across _alCharts. The
		/// wait cursor is shown during the work and the previous cursor is restored at the end.
		/// </summary>
		private void CalculateAnalysisInputInfo(AnalysisInputInfo inputInfo)
		{
			System.Windows.Forms.Cursor cCurrent = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			if (inputInfo.alSeries != null)
			{
				foreach (SeriesCollection scChartSeries in inputInfo.alSeries)
				{
					scChartSeries.Clear();
				}
			}

			try
			{
				inputInfo.alSeries = _aAnalyser.Calculate(inputInfo.aiInput, _alCharts);
				inputInfo.bCalculated = true;
			}
			catch (Exception exCalculations)
			{
				// On failure, any partial series are cleared and the input is marked uncalculated,
				// so its combo text shows the marker again.
				System.Windows.Forms.MessageBox.Show(string.Format(
					"Could not calculate selected Input. The following error occurred:\n\nException:\n{0}",
					exCalculations.Message), "Calculate Failed", System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Warning);
				if (inputInfo.alSeries != null)
				{
					foreach (SeriesCollection scChartSeries in inputInfo.alSeries)
					{
						scChartSeries.Clear();
					}
				}
				inputInfo.alSeries = null;
				inputInfo.bCalculated = false;
			}

			foreach (usrc_AnalyserChart acChart in _alCharts)
			{
				acChart.RefreshSeriesList();
			}

			RefreshInputComboBox();
			LoadAnalysisInputInfo(inputInfo);	
			CheckDisplayStatus();

			System.Windows.Forms.Cursor.Current = cCurrent;
		}

		/// <summary>
		/// Returns the bare AnalysisInput objects, in list order, under the analyser's name.
		/// </summary>
		public AnalysisInputList GetInputs()
		{
			if (_alInputs != null)
			{
				AnalysisInputList ailInputs = new AnalysisInputList(_aAnalyser.Name);
				foreach (AnalysisInputInfo aiInfo in _alInputs)
				{
					ailInputs.Add(aiInfo.aiInput);
				}
				return ailInputs;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Replaces all current inputs with the given list, then adds, saves and calculates each
		/// one in turn while a progress dialog counts them.
		/// </summary>
		public void SetInputs(AnalysisInputList ailInputs)
		{
			System.Windows.Forms.Cursor cCurrent = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			if (_alInputs != null)
			{
				// Iterates over a copy, because DeleteAnalysisInputInfo removes items from
				// _alInputs.
				foreach (AnalysisInputInfo aiInfo in new ArrayList(_alInputs))
				{
					DeleteAnalysisInputInfo(aiInfo);
				}

				frm_Progress frm = new frm_Progress(ailInputs.Count);
				int iCount = 1;

				foreach (AnalysisInput analysisInput in ailInputs)
				{
					AnalysisInputInfo aiInfo = new AnalysisInputInfo(analysisInput);
					AddAnalysisInputInfo(aiInfo);
					SaveAnalysisInputInfo(aiInfo, aiInfo.aiInput);
					CalculateAnalysisInputInfo(aiInfo);
					frm.UpdateProgress("Loading Input: " + analysisInput.sName, iCount++);
				}

				frm.Dispose();
			}

			System.Windows.Forms.Cursor.Current = cCurrent;
		}

		#region Event Handling Code

		private void usrc_AnalyserSheet_Resize(object sender, System.EventArgs e)
		{
			try
			{
				LayoutCharts();
			}
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception caught");
            }
		}

		/// <summary>
		/// Dispatches on which button was clicked, compared by reference.
		/// </summary>
		private void tlbrInputCommands_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try
			{
				if (object.ReferenceEquals(e.Button, tlbbNewInput))
				{
					// Post-increment, so the first click suggests "Input 1 - <query>".
					int iCurrentInputNumber = _iInputNumber++;
					frm_NameInput frm = new frm_NameInput("Please enter a name for this New Input. This name should uniquely identify the Input.");
					frm.sName = string.Format("Input {0} - {1}", iCurrentInputNumber, _sQueryName);

					if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						// Resets the form so GetInput returns default values for the new input.
						_aAnalyser.acInputForm.ResetInputForm();

						try
						{
							AnalysisInput aiNewInput = _aAnalyser.acInputForm.GetInput(); 
							aiNewInput.sName = frm.sName;

							AnalysisInputInfo aiInputInfo = new AnalysisInputInfo(aiNewInput);
							AddAnalysisInputInfo(aiInputInfo);
						}
						catch	(Exception inputException)
						{
							System.Windows.Forms.MessageBox.Show(string.Format(
								"Could not create a New Input. The following error occurred:\n\nException:\n{0}",
								inputException.Message), "New Input Failed", System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Warning);
							// Gives the number back so the next default name reuses it.
							_iInputNumber--;
						}
					}

					CheckDisplayStatus();
				}
				else if (object.ReferenceEquals(e.Button, tlbbDeleteInput))
				{
					if (_aiSelected != null)
						if(System.Windows.Forms.MessageBox.Show("Are you sure you wish to delete this Input from the Query?", 
							"Delete Confirmation", System.Windows.Forms.MessageBoxButtons.YesNo, 
							System.Windows.Forms.MessageBoxIcon.Question) ==
							System.Windows.Forms.DialogResult.Yes)
						DeleteAnalysisInputInfo(_aiSelected);
						
					CheckDisplayStatus();
				}
				else if (object.ReferenceEquals(e.Button, tlbbCopyInput))
				{
					if (_aiSelected != null)
					{
						// Copies the input by loading the selected one into the form and reading
						// it back, which yields a new AnalysisInput object.
						_aAnalyser.acInputForm.FillInputForm(_aiSelected.aiInput);
						AnalysisInputInfo aiInputInfo = 
							new AnalysisInputInfo(_aAnalyser.acInputForm.GetInput());

						frm_NameInput frm = new frm_NameInput("Enter the name of the copied Input.");
						frm.sName = string.Format("Copy of {0}", _aiSelected.aiInput.sName);

						if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							aiInputInfo.aiInput.sName = frm.sName;
							AddAnalysisInputInfo(aiInputInfo);
						}
					}
					CheckDisplayStatus();
				}
				else if (object.ReferenceEquals(e.Button, tlbbRenameInput))
				{
					if (_aiSelected != null)
					{
						frm_NameInput frm = new frm_NameInput("Enter the new name for this Input.");
						frm.sName = _aiSelected.aiInput.sName;

						if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							RenameAnalysisInputInfo(_aiSelected, frm.sName);
						}
					}
				}
			}
			catch (Exception ex)
			{
                _logger.Error(ex, "Exception caught");
            }
		}

		/// <summary>
		/// Also called directly with null arguments to reload the current combo selection.
		/// </summary>
		private void cmbSelectedInput_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				AnalysisInputInfo aiInputInfo = (AnalysisInputInfo) cmbSelectedInput.SelectedItem;
				LoadAnalysisInputInfo(aiInputInfo);
			}
			catch (Exception ex)
			{
                _logger.Error(ex, "Exception caught");
            }
		}

		/// <summary>
		/// Reads the form. If that fails, the selected input's stored values are written back into
		/// the form. Otherwise the form's values are saved into the selected input and it is
		/// recalculated.
		/// </summary>
		private void btnCalculate_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor cCurrent = System.Windows.Forms.Cursor.Current;
			
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				AnalysisInput aiInput = null;
				try
				{
					aiInput = _aAnalyser.acInputForm.GetInput();
				}
				catch (Exception inputException)
				{
					System.Windows.Forms.MessageBox.Show(string.Format(
						"Could not get the current Input. The following error occurred:\n\nException:\n{0}", inputException.Message), 
						"Input Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					_aAnalyser.acInputForm.FillInputForm(_aiSelected.aiInput);
				}
				
				if (aiInput != null)
				{
							SaveAnalysisInputInfo(_aiSelected, aiInput);
							CalculateAnalysisInputInfo(_aiSelected);												
				}
				System.Windows.Forms.Cursor.Current = cCurrent;
			}
			catch (Exception ex)
			{
                _logger.Error(ex, "Exception caught");
				System.Windows.Forms.Cursor.Current = cCurrent;
			}
		}

		#endregion

		/// <summary>
		/// After the flag flips, it already matches the box state, so setting Checked to that same
		/// value does not raise this event again. Reloading the selection then reapplies MarkSeries
		/// with the new flag.
		/// </summary>
		private void chkHighlight_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				bHighlight = !bHighlight;
				chkHighlight.Checked = bHighlight;
				cmbSelectedInput_SelectedIndexChanged(null, null);
			}
			catch (Exception ex)
			{
                _logger.Error(ex, "Exception caught");
            }
		}
	}
}
