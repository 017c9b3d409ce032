/*
 * Presents the data-trends query as a sentence of plain text and clickable fragments in a
 * QueryTextBox. The sentence reads "Show me the" period, data type and statistic, "in" region,
 * "between" start "and" end. Each clickable fragment wraps a list box or date picker made in the
 * constructor after InitializeComponent. DataTrendsControl_Load then builds the sentence, binds
 * the lists to the mapper tables and the region mapping, and resets the defaults. GetInput reads
 * the selections back as a DTInput for DataTrendsAnalyser, and FillInputForm writes one back into
 * the controls. The statistic fragment is hidden while the period is RAW, matching the analyser,
 * which skips aggregation for RAW.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis.DataTrends {
    public class DataTrendsControl : AnalyserControl
    {
	    private System.ComponentModel.IContainer components;

	    /// <summary>
	    /// The fragments appear in the sentence in the order DataTrendsControl_Load adds them, not
	    /// the order of these fields.
	    /// </summary>
	    private StringQueryFragment s1Frag;
	    private ControlQueryFragment periodFrag;
	    private ControlQueryFragment statFrag;
	    private ControlQueryFragment dtypeFrag;
	    private StringQueryFragment s2Frag;
	    private ControlQueryFragment regionFrag;
	    private StringQueryFragment s3Frag;
	    private DateTimePickerQueryFragment startFrag;
	    private StringQueryFragment s4Frag;
	    private DateTimePickerQueryFragment endFrag;

	    /// <summary>
	    /// These editors are never added to Controls; they are reached only through the fragments
	    /// that wrap them.
	    /// </summary>
	    private System.Windows.Forms.ListBox periodListBox;
	    private System.Windows.Forms.ListBox statListBox;
	    private System.Windows.Forms.ListBox dtypeListBox;
	    private System.Windows.Forms.ListBox regionListBox;
	    private System.Windows.Forms.DateTimePicker startDateTimePicker;
	    private QueryTextBox theQueryTextBox;
	    private System.Windows.Forms.DateTimePicker endDateTimePicker;


	    public DataTrendsControl()
	    {
		    InitializeComponent();

		    // Create Controls AFTER InitializeComponent
		    endDateTimePicker = new System.Windows.Forms.DateTimePicker();

		    startDateTimePicker = new System.Windows.Forms.DateTimePicker();

		    regionListBox = new System.Windows.Forms.ListBox();

		    dtypeListBox = new System.Windows.Forms.ListBox();

		    statListBox = new System.Windows.Forms.ListBox();

		    periodListBox = new System.Windows.Forms.ListBox();

		    // endDateTimePicker
		    this.endDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
		    this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		    this.endDateTimePicker.Name = "endDateTimePicker";
		    this.endDateTimePicker.Size = new System.Drawing.Size(136, 20);
		    this.endDateTimePicker.TabIndex = 19;
		    // startDateTimePicker
		    this.startDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
		    this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		    this.startDateTimePicker.Name = "startDateTimePicker";
		    this.startDateTimePicker.Size = new System.Drawing.Size(136, 20);
		    this.startDateTimePicker.TabIndex = 18;
		    // regionListBox
		    this.regionListBox.Name = "regionListBox";
		    this.regionListBox.TabIndex = 17;
		    // dtypeListBox
		    this.dtypeListBox.Name = "dtypeListBox";
		    this.dtypeListBox.Size = new System.Drawing.Size(200, 100);
		    this.dtypeListBox.TabIndex = 16;
		    // statListBox
		    this.statListBox.Name = "statListBox";
		    this.statListBox.Size = new System.Drawing.Size(120, 100);
		    this.statListBox.TabIndex = 15;
		    // periodListBox
		    this.periodListBox.Name = "periodListBox";
		    this.periodListBox.Size = new System.Drawing.Size(120, 100);
		    this.periodListBox.TabIndex = 14;
		    // The lists are bound and the form reset in the constructor, as the sheet resets the form before it is shown.
		    DataTrendsControl_Load(this, EventArgs.Empty);

	    }

	    public override void FillInputForm(AnalysisInput ai)
	    {
		    DTInput dti = (DTInput)ai;
		    // SelectedValue is matched against each list's "Value" member, so the enum values and
		    // region name in dti select the matching entries.
		    periodListBox.SelectedValue = dti.Period;
		    statListBox.SelectedValue = dti.Statistic;
		    dtypeListBox.SelectedValue = dti.DataType;
		    regionListBox.SelectedValue = dti.Region;
		    startDateTimePicker.Value = dti.StartDate;
		    endDateTimePicker.Value = dti.EndDate;
	    }

	    public override void ResetInputForm()
	    {
		    // This matches the Load handler's starting state, where the statistic fragment is
		    // hidden, and it fires periodListBox_SelectedIndexChanged whenever the period actually
		    // changes.
		    periodListBox.SelectedValue = AnalysisPeriodType.RAW;
		    statListBox.SelectedValue = StatisticType.TOTAL;
		    dtypeListBox.SelectedValue = DataTrendsType.PRICE;
		    // This expects the region mapping to have at least one region.
		    regionListBox.SelectedIndex = 0;
		    DateTime today = System.DateTime.Today;
		    startDateTimePicker.Value = today;
		    // The default range runs from midnight today to midnight tomorrow, 24 hours, so the
		    // analyser labels the axis with date and time.
		    endDateTimePicker.Value = today.AddDays(1);
	    }

	    public override AnalysisInput GetInput()
	    {
		    DateTime start = startDateTimePicker.Value;
		    DateTime end = endDateTimePicker.Value;

		    // A reversed range is put in order: a start of 18:00 and an end of 06:00 the same day
		    // become 06:00 to 18:00.
		    if(start > end)
		    {
			DateTime temp = start;
			start = end;
			end = temp;
		    }

		    // The casts assume every list has a selection; a list with nothing selected yields
		    // null, which throws when unboxed to an enum.
		    string region = (string)regionListBox.SelectedValue;
		    DataTrendsType datatrendstype = (DataTrendsType)dtypeListBox.SelectedValue;
		    AnalysisPeriodType period = (AnalysisPeriodType)periodListBox.SelectedValue;
		    StatisticType statistictype = (StatisticType)statListBox.SelectedValue;
		    return new DTInput(start, end, region, datatrendstype, period, statistictype);
	    }

	    protected override void Dispose(bool disposing)
	    {
		    if( disposing )
		    {
			    if(components != null)
				    components.Dispose();
		    }
		    base.Dispose(disposing);
	    }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
		    this.theQueryTextBox = new QueryTextBox();
		    ((System.ComponentModel.ISupportInitialize)(rm)).BeginInit();
		    this.SuspendLayout();
		    // theQueryTextBox
		    this.theQueryTextBox.BackColor = System.Drawing.SystemColors.Control;
		    this.theQueryTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
		    this.theQueryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.theQueryTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.theQueryTextBox.LinkColor = System.Drawing.Color.Blue;
		    this.theQueryTextBox.LinkFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.theQueryTextBox.Location = new System.Drawing.Point(0, 0);
		    this.theQueryTextBox.Name = "theQueryTextBox";
		    this.theQueryTextBox.ReadOnly = true;
		    this.theQueryTextBox.Size = new System.Drawing.Size(432, 160);
		    this.theQueryTextBox.TabIndex = 0;
		    this.theQueryTextBox.Text = "";
		    this.theQueryTextBox.QueryLinkClicked += new QueryLinkClickedEventHandler(this.theQueryTextBox_QueryLinkClicked);
		    // DataTrendsControl
		    this.Controls.Add(this.theQueryTextBox);
		    this.Name = "DataTrendsControl";
		    this.Size = new System.Drawing.Size(432, 160);
		    ((System.ComponentModel.ISupportInitialize)(rm)).EndInit();
		    this.ResumeLayout(false);

        }
        #endregion

	    /// <summary>
	    /// Under RAW no calculator runs, so the statistic is hidden and forced back to TOTAL; this
	    /// way a hidden statistic never carries a stale choice into DTInput.
	    /// </summary>
	    private void periodListBox_SelectedIndexChanged(object sender, System.EventArgs e)
	    {
		AnalysisPeriodType period = (AnalysisPeriodType)periodListBox.SelectedValue;
		if(period == AnalysisPeriodType.RAW)
		{
			statFrag.Visible=false;
			statListBox.SelectedValue = StatisticType.TOTAL;
		}
		else
		{
			statFrag.Visible=true;
		}
	    }

	    private void theQueryTextBox_QueryLinkClicked(object sender, QueryLinkClickedEventArgs e)
	    {
		// A clicked link pops up the editor of the fragment it belongs to, at the click location.
		e.Fragment.Popup(e.Location);
	    }

	    private void DataTrendsControl_Load(object sender, System.EventArgs e)
	    {

		    // All fragments are added inside the block, before the object returned by
		    // SuspendRefresh is disposed.
		    using(theQueryTextBox.SuspendRefresh())
		    {
				    s1Frag = new StringQueryFragment("Show me the");
				    theQueryTextBox.AddFragment(s1Frag);

				    periodFrag = new ListBoxQueryFragment(periodListBox);
				    theQueryTextBox.AddFragment(periodFrag);

				    dtypeFrag = new ListBoxQueryFragment(dtypeListBox);
				    theQueryTextBox.AddFragment(dtypeFrag);

				    statFrag = new ListBoxQueryFragment(statListBox);
					    // The statistic starts hidden because the form's default period is RAW.
					    statFrag.Visible=false;
				    theQueryTextBox.AddFragment(statFrag);

				    s2Frag = new StringQueryFragment("in");
				    theQueryTextBox.AddFragment(s2Frag);

				    regionFrag = new ListBoxQueryFragment(regionListBox);
				    theQueryTextBox.AddFragment(regionFrag);

				    s3Frag = new StringQueryFragment("between");
				    theQueryTextBox.AddFragment(s3Frag);

				    // Each picker is unchecked while its fragment is built and checked again right
				    // after.
				    startDateTimePicker.Checked = false;
				    startFrag = new DateTimePickerQueryFragment(startDateTimePicker);
				    startDateTimePicker.Checked = true;
				    theQueryTextBox.AddFragment(startFrag);

				    s4Frag = new StringQueryFragment("and");
				    theQueryTextBox.AddFragment(s4Frag);

				    endDateTimePicker.Checked = false;
				    endFrag = new DateTimePickerQueryFragment(endDateTimePicker);
				    endDateTimePicker.Checked = true;
				    theQueryTextBox.AddFragment(endFrag);
		    }

		    	periodListBox.DataSource = AnalysisPeriodMapper.EnumMapList.Values;
			periodListBox.ValueMember = "Value";
			periodListBox.DisplayMember = "Adjective";

			statListBox.DataSource = StatisticMapper.EnumMapList.Values;
			statListBox.ValueMember = "Value";
			statListBox.DisplayMember = "Plural";

			dtypeListBox.DataSource = DataTrendsMapper.EnumMapList.Values;
			dtypeListBox.ValueMember = "Value";
			dtypeListBox.DisplayMember = "Singular";

			regionListBox.DataSource = rm.Region;
			regionListBox.ValueMember = "Name";
			regionListBox.DisplayMember = "DisplayName";

			// The handler is attached after the period list is bound, so binding does not run it;
			// the ResetInputForm call that follows can.
			periodListBox.SelectedIndexChanged += new EventHandler(this.periodListBox_SelectedIndexChanged);

			ResetInputForm();
	    }
    }
}
