/*
 * Builds the efficiency query as a sentence in a QueryTextBox: a start and an end picker, a list
 * of loads and two numeric band sizes, in dollars and in MW. Two fragment lists are kept, the full
 * sentence and a one-line error message, and setTheQueryTextBoxContents switches between them
 * depending on whether any loads exist. It does so on every reset and on every
 * LoadProfilesData.Changed event. GetInput reads the controls into an EfficiencyInput, which is
 * marked valid only when a Load was built from the selected list index.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using lornelix.Plugins.LoadProfiles;

namespace lornelix.Plugins.Analysis.Efficiency {
        public class EfficiencyControl : AnalyserControl
    {
        private System.ComponentModel.IContainer components;
	private QueryTextBox theQueryTextBox;
	private System.Windows.Forms.DateTimePicker endDateTimePicker;
	private System.Windows.Forms.DateTimePicker startDateTimePicker;
	private System.Windows.Forms.ListBox loadListBox;

	private StringQueryFragment sFrag1;
	private DateTimePickerQueryFragment startFrag;
	private StringQueryFragment sFrag2;
	private DateTimePickerQueryFragment endFrag;
	private StringQueryFragment sFrag3;
	private ListBoxQueryFragment loadFrag;
	private System.Windows.Forms.NumericUpDown dollarBandNumericUpDown;
	private System.Windows.Forms.NumericUpDown mwBandNumericUpDown;
	private StringQueryFragment sFrag4;
	private StringQueryFragment sFrag5;
	private StringQueryFragment sFrag6;
	private NumericUpDownQueryFragment dollarBandSizeFrag;
	private NumericUpDownQueryFragment mwBandSizeFrag;

	private StringQueryFragment errorFrag;
	private FragmentList errorFrags;
	private FragmentList goodFrags;


	public EfficiencyControl()  //Constructor
	{
	        // This call is required by the Windows.Forms Designer.
		InitializeComponent();
		// The control stays hidden until something shows it.
		this.Hide();

		// Create Controls AFTER InitializeComponent
		endDateTimePicker = new System.Windows.Forms.DateTimePicker();

		startDateTimePicker = new System.Windows.Forms.DateTimePicker();

		loadListBox = new System.Windows.Forms.ListBox();

	    dollarBandNumericUpDown = new System.Windows.Forms.NumericUpDown();

	    mwBandNumericUpDown = new System.Windows.Forms.NumericUpDown();

		endDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
        endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        endDateTimePicker.Location = new System.Drawing.Point(56, 32);
        endDateTimePicker.Name = "endDateTimePicker";        
        endDateTimePicker.TabIndex = 17;
		endDateTimePicker.Size = new System.Drawing.Size(136, 20);

        startDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
        startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        startDateTimePicker.Location = new System.Drawing.Point(56, 8);
        startDateTimePicker.Name = "startDateTimePicker";        
        startDateTimePicker.TabIndex = 16;
		startDateTimePicker.Size = new System.Drawing.Size(136, 20);

        loadListBox.Location = new System.Drawing.Point(192, 56);
        loadListBox.Name = "loadListBox";
        loadListBox.Size = new System.Drawing.Size(120, 60);
        loadListBox.TabIndex = 15;

        // dollarBandNumericUpDown
        this.dollarBandNumericUpDown.DecimalPlaces = 2;
        // An arrow click changes the dollar band by 10, and the value is shown with two decimal
        // places.
        this.dollarBandNumericUpDown.Increment = new Decimal(new int[] {
        10,
        0,
        0,
        0});
        this.dollarBandNumericUpDown.Name = "dollarBandNumericUpDown";
        this.dollarBandNumericUpDown.Size = new System.Drawing.Size(80, 20);       
        this.dollarBandNumericUpDown.TextAlign = HorizontalAlignment.Right;        
        this.dollarBandNumericUpDown.Minimum = new decimal(new int[] {
               -1,
               -1,
               -1,
               -2147483648});
        this.dollarBandNumericUpDown.Maximum = new decimal(new int[] {
               -1,
               -1,
               -1,
               0});

        // mwBandNumericUpDown
        this.mwBandNumericUpDown.DecimalPlaces = 1;
        // The MW band also steps by 10 but shows one decimal place.
        this.mwBandNumericUpDown.Increment = new Decimal(new int[] {
        10,
        0,
        0,
        0});
        this.mwBandNumericUpDown.Name = "mwBandNumericUpDown";
        this.mwBandNumericUpDown.Size = new System.Drawing.Size(80, 20);        
        this.mwBandNumericUpDown.TextAlign = HorizontalAlignment.Right;        
        this.mwBandNumericUpDown.Minimum = new decimal(new int[] {
               -1,
               -1,
               -1,
               -2147483648});
        this.mwBandNumericUpDown.Maximum = new decimal(new int[] {
               -1,
               -1,
               -1,
               0});

		// Fragments are added inside the block, before the object returned by SuspendRefresh is
		// disposed.
		using(theQueryTextBox.SuspendRefresh()) {
	            // Add QueryFragments
		    sFrag1 = new StringQueryFragment("Between");
		    theQueryTextBox.AddFragment(sFrag1);

		    startFrag = new DateTimePickerQueryFragment(startDateTimePicker);
		    theQueryTextBox.AddFragment(startFrag);

		    sFrag2 = new StringQueryFragment("and");
		    theQueryTextBox.AddFragment(sFrag2);

		    endFrag = new DateTimePickerQueryFragment(endDateTimePicker);
		    theQueryTextBox.AddFragment(endFrag);

		    sFrag3 = new StringQueryFragment("show me the economic efficiency of my energy usage on");
		    theQueryTextBox.AddFragment(sFrag3);

		    loadFrag = new ListBoxQueryFragment(loadListBox);
		    theQueryTextBox.AddFragment(loadFrag);

		    sFrag4 = new StringQueryFragment("Use $");
		    theQueryTextBox.AddFragment(sFrag4);

		    dollarBandSizeFrag = new NumericUpDownQueryFragment(dollarBandNumericUpDown);
		    theQueryTextBox.AddFragment(dollarBandSizeFrag);

            sFrag5 = new StringQueryFragment("and");
		    theQueryTextBox.AddFragment(sFrag5);

		    mwBandSizeFrag = new NumericUpDownQueryFragment(mwBandNumericUpDown);
		    theQueryTextBox.AddFragment(mwBandSizeFrag);

            sFrag6 = new StringQueryFragment("MW bands.");
		    theQueryTextBox.AddFragment(sFrag6);
		}
		// The full fragment list is kept here so it can be put back after the error list has
		// replaced it.
		goodFrags = theQueryTextBox.Fragments;

		// Error Fragments
		errorFrag = new StringQueryFragment("Please define one or more loads by using the Tools menu.");

		errorFrags = new FragmentList();
		errorFrags.Add(errorFrag);
		
		// The list shows the Load_Name column of the table of available loads.
		loadListBox.DataSource = LoadProfilesData.getAvailableLoads();
		//Load the selected load name
		loadListBox.DisplayMember = "Load_Name";
		
		DataTable dt = new DataTable("Load_Details");		
		dt = LoadProfilesData.getAvailableLoads();

		// Any later change to the load list rebinds this list and re-chooses between the sentence
		// and the error message.
		LoadProfilesData.Changed += new LoadListChangedEventHandler(Loads_Changed);

		// Reset runs last, because it needs the bound list and both fragment lists to exist.
		ResetInputForm();
	}

	public override void FillInputForm(AnalysisInput ai)
	{
		EfficiencyInput ei = (EfficiencyInput)ai;
		startDateTimePicker.Value = ei.StartDate;
		endDateTimePicker.Value = ei.EndDate;
		// The load held in ei is not read back; when the list has any loads, the first one is
		// selected.
		if(loadListBox.Items.Count>0) {loadListBox.SelectedIndex=0;}
		dollarBandNumericUpDown.Value = (decimal)ei.DollarBandSize;
		mwBandNumericUpDown.Value = (decimal)ei.MWBandSize;
	}

	public override void ResetInputForm()
	{
		// The sentence is chosen before the defaults are set, so an empty load list shows only the
		// error message.
		setTheQueryTextBoxContents();

		DateTime today = System.DateTime.Today;
		startDateTimePicker.Value = today;
		endDateTimePicker.Value = today.AddDays(1);
		if(loadListBox.Items.Count>0) {loadListBox.SelectedIndex=0;}
		// The defaults are a 10-dollar band and a 100 MW band, over the range from midnight today
		// to midnight tomorrow.
		dollarBandNumericUpDown.Value = 10;
		mwBandNumericUpDown.Value = 100;
	}

	public override AnalysisInput GetInput()
	{
		DateTime start = startDateTimePicker.Value;
		DateTime end = endDateTimePicker.Value;

		// The Load is built from the selected index; with an empty list that index is -1.
		Load load = LoadProfilesData.buildLoad(loadListBox.SelectedIndex);	
		string loadId = load != null ? load.LoadId : null;
		double dollarBandSize = (double)dollarBandNumericUpDown.Value;
		double mwBandSize = (double)mwBandNumericUpDown.Value;
		
		// Validity follows the Load alone: a null Load gives false and any other gives true, and
		// the dates and band sizes are not checked.
		if(load == null) 
		{
			return new EfficiencyInput(start, end, load, dollarBandSize, mwBandSize, false); 
		} 
		else 
		{
			return new EfficiencyInput(start, end, load, dollarBandSize, mwBandSize, true); 
		}
	}

	protected override void Dispose(bool disposing)  //Dispose of Form's Resources
	{
		if (disposing)
		{
		    if(components != null) {components.Dispose();}
		}
	        base.Dispose(disposing);
	}

	/// <summary>
	/// The whole fragment list is swapped rather than individual fragments being hidden.
	/// </summary>
	private void setTheQueryTextBoxContents()
	{
		if(loadListBox.Items.Count==0)
		{
		    theQueryTextBox.Fragments = errorFrags;
		}
		else
		{
		    theQueryTextBox.Fragments = goodFrags;
		}
	}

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
	        this.theQueryTextBox.Size = new System.Drawing.Size(560, 88);
	        this.theQueryTextBox.TabIndex = 19;
	        this.theQueryTextBox.Text = "";
	        this.theQueryTextBox.QueryLinkClicked += new QueryLinkClickedEventHandler(this.theQueryTextBox_QueryLinkClicked);
	        // EfficiencyControl
	        this.Controls.Add(this.theQueryTextBox);
	        this.Name = "EfficiencyControl";
	        this.Size = new System.Drawing.Size(560, 88);
	        ((System.ComponentModel.ISupportInitialize)(rm)).EndInit();
	        this.ResumeLayout(false);

	}

	private void theQueryTextBox_QueryLinkClicked(object sender, QueryLinkClickedEventArgs e)
	{
            e.Fragment.Popup(e.Location);
	}

	private void Loads_Changed(LoadListEventArgs e)
	{
	    	// Clearing DataSource before assigning the new table makes the list rebind from
	    	// scratch.
	    	loadListBox.DataSource = null;
		loadListBox.DataSource = LoadProfilesData.Loads.LoadDetails;
		loadListBox.DisplayMember = "Load_Name";
	    // The sentence is re-chosen, so removing the last load shows the error message, and adding
	    // one brings the query back.
	    setTheQueryTextBoxContents();
	}
    }
}
