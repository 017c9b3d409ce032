using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using lornelix.Plugins;
using lornelix.Plugins.LoadProfiles;

namespace lornelix.Plugins.Analysis.EnergyCostPrice
{
	/// <summary>
	/// This is an AnalyserControl that calculates the various statistics 
	/// about how much it would "cost" to have a set load over a certain load for a 
	/// time period.
	/// </summary>
	public class ECPControl : AnalyserControl
	{
		private System.ComponentModel.IContainer components = null;

		// these are all the drop down and edit boxes
		#region Forms
		private System.Windows.Forms.ListBox periodListBox;
		private System.Windows.Forms.DateTimePicker endDateTimePicker;
		private System.Windows.Forms.DateTimePicker startDateTimePicker;
		private System.Windows.Forms.ListBox loadListBox;
		private System.Windows.Forms.NumericUpDown priceNumericUpDown;
		private System.Windows.Forms.NumericUpDown flatLoadNumericUpDown;
		#endregion

		// these are the queryfragments for the querytextbox. they hide and show stuff 
		// based on what you select
		#region Fragments 
		private StringQueryFragment sFrag1;
		private StringQueryFragment sFrag3;
		private StringQueryFragment sFrag4;
		private StringQueryFragment sFrag5;
		private StringQueryFragment sFrag6;
		private StringQueryFragment sFrag7;
		private ListBoxQueryFragment periodFrag;
		private ListBoxQueryFragment loadFrag;
		private DateTimePickerQueryFragment startFrag;
		private DateTimePickerQueryFragment endFrag;
		private QueryTextBox theQueryTextBox;
		private NumericUpDownQueryFragment priceFrag;

		private FragmentList errorFrags;
		private FragmentList goodFrags;
		private StringQueryFragment errorFrag;
		#endregion

		public ECPControl()
		{
			InitializeComponent();
			// The hosted controls are created after InitializeComponent and are never added to
			// Controls; they exist only to back the query fragments, which show them as popups.
			Hide();

			/////Required to make the ECP AnalysisControl work with the New QueryTextBox
			this.periodListBox = new System.Windows.Forms.ListBox();
			this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.loadListBox = new System.Windows.Forms.ListBox();
			this.priceNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.flatLoadNumericUpDown = new System.Windows.Forms.NumericUpDown();

						// 
			// periodListBox
			// 
			this.periodListBox.Location = new System.Drawing.Point(40, 32);
			this.periodListBox.Name = "periodListBox";
			this.periodListBox.Size = new System.Drawing.Size(120, 100);
			this.periodListBox.TabIndex = 40;
			// 
			// endDateTimePicker
			// 
			this.endDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
			this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.endDateTimePicker.Location = new System.Drawing.Point(216, 56);
			this.endDateTimePicker.Name = "endDateTimePicker";
			this.endDateTimePicker.Size = new System.Drawing.Size(136, 20);
			this.endDateTimePicker.TabIndex = 35;
			// 
			// startDateTimePicker
			// 
			this.startDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
			this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.startDateTimePicker.Location = new System.Drawing.Point(56, 56);
			this.startDateTimePicker.Name = "startDateTimePicker";
			this.startDateTimePicker.Size = new System.Drawing.Size(136, 20);
			this.startDateTimePicker.TabIndex = 34;
			// 
			// loadListBox
			// 
			this.loadListBox.Location = new System.Drawing.Point(176, 32);
			this.loadListBox.Name = "loadListBox";
			this.loadListBox.Size = new System.Drawing.Size(120, 60);
			this.loadListBox.TabIndex = 33;
			// 
			// priceNumericUpDown
			// 
			this.priceNumericUpDown.DecimalPlaces = 2;
			// Decimal bit form {5,0,0,65536} is 5 with scale 1, so each spin step is 0.5.
			this.priceNumericUpDown.Increment = new System.Decimal(new int[] {
																				  5,
																				  0,
																				  0,
																				  65536});
			this.priceNumericUpDown.Location = new System.Drawing.Point(288, 80);
			this.priceNumericUpDown.Maximum = new System.Decimal(new int[] {
																			   10000,
																			   0,
																			   0,
																			   0});
			// The sign bit in the last int makes this minimum -2000, so negative prices can be
			// entered; the maximum above is 10000.
			this.priceNumericUpDown.Minimum = new System.Decimal(new int[] {
																			   2000,
																			   0,
																			   0,
																			   -2147483648});
			this.priceNumericUpDown.Name = "priceNumericUpDown";
			this.priceNumericUpDown.Size = new System.Drawing.Size(88, 20);
			this.priceNumericUpDown.TabIndex = 42;
			this.priceNumericUpDown.TextAlign = HorizontalAlignment.Right;
			// 
			// flatLoadNumericUpDown
			// 
			this.flatLoadNumericUpDown.DecimalPlaces = 2;
			this.flatLoadNumericUpDown.Increment = new System.Decimal(new int[] {
																					5,
																					0,
																					0,
																					65536});
			this.flatLoadNumericUpDown.Location = new System.Drawing.Point(288, 80);
			// All mantissa bits set with scale 0 gives decimal.MaxValue, so the flat load has no
			// practical upper bound but cannot go below zero.
			this.flatLoadNumericUpDown.Maximum = new System.Decimal(new int[] {
																				  -1,
																				  -1,
																				  -1,
																				  0});
			this.flatLoadNumericUpDown.Minimum = new System.Decimal(new int[] {
																				  0,
																				  0,
																				  0,
																				  0});
			this.flatLoadNumericUpDown.Name = "flatLoadNumericUpDown";
			this.flatLoadNumericUpDown.Size = new System.Drawing.Size(88, 20);
			this.flatLoadNumericUpDown.TabIndex = 42;
			this.flatLoadNumericUpDown.TextAlign = HorizontalAlignment.Right;
		}

		/// <summary>
		///		Fills the query boxes with the predefined query
		/// </summary>
		public override void FillInputForm(AnalysisInput ai)
		{
			ECPInput inp = (ECPInput) ai;
			// The match is by LoadId rather than by reference, because a stored input carries its
			// own LoadProfileInput copy; if no id matches, the current selection is left
			// unchanged.
			for (int i=0;i<loadListBox.Items.Count;i++)
			{
				if (inp.Load.LoadDetails.LoadId==((LoadProfileInput)loadListBox.Items[i]).LoadDetails.LoadId)
				{
					loadListBox.SelectedIndex=i;
				}
			}
			// SelectedValue works here because ValueMember is set to "Value" in ECPControl_Load.
			periodListBox.SelectedValue = inp.Period;
			startDateTimePicker.Value = inp.StartDate;
			endDateTimePicker.Value = inp.EndDate;
			// Assigning a Value outside Minimum/Maximum makes NumericUpDown throw, so a saved
			// threshold outside -2000..10000 fails here.
			priceNumericUpDown.Value = (decimal) inp.Threshold;
			flatLoadNumericUpDown.Value = (decimal) inp.FlatLoad;
		}
		/// <summary>
		///		Override of AnalysisControl which fills in the Query boxes with a default query.
		///		Most of this is based on the usual setting.
		/// </summary>
		public override void ResetInputForm()
		{
			// The query text box is pointed at the sentence, or at the error text when there are
			// no loads, before the defaults are set.
			setTheQueryTextBoxContents();
			DateTime today = DateTime.Today;

			// default to 24 hours on the first load
			if (loadListBox.Items.Count>0)
			{
				loadListBox.SelectedIndex = 0;
				// CSV loads only have data between their stored min and max timestamps, so the
				// default range is taken from the data rather than from today.
				if (((LoadProfileInput) loadListBox.SelectedItem).LoadDetails.loadType==LoadDetailsInput.TypeOfLoads.CSVImport)
				{
					//we have a csv load - get the date range from the pelritro table
					DateTime minTimestamp= pelriTroDataAccess.getMinTimestamp(((LoadProfileInput) loadListBox.SelectedItem).LoadDetails.LoadId);
					DateTime maxTimestamp= pelriTroDataAccess.getMaxTimestamp(((LoadProfileInput) loadListBox.SelectedItem).LoadDetails.LoadId);
					// A range longer than one day is cut to the last 24 hours before the max
					// timestamp, e.g. data from 1 to 10 March gives 9 March to 10 March.
					if (maxTimestamp.Subtract(minTimestamp)>new TimeSpan(1,0,0,0,0))
					{
						//date range is too long.  Limit to one day
						minTimestamp=maxTimestamp.AddDays(-1);

					}
					startDateTimePicker.Value = minTimestamp;
					endDateTimePicker.Value = maxTimestamp;
				}
				else
				{
					startDateTimePicker.Value = today;
					endDateTimePicker.Value = today.AddDays(1);
				}
			}
			else
			{
				startDateTimePicker.Value = today;
				endDateTimePicker.Value = today.AddDays(1);
			}
	
			// fill the Load Box with the simple base component of the load (i.e. what is it's normal running load)
			LoadProfileInput ld = null;
			if (loadListBox.SelectedItem != null)
			{
				// The base component is computed over the range just chosen, so the date pickers
				// must be set before this call.
				ld = LoadProfileManager.fillLoadData( ((LoadProfileInput) loadListBox.SelectedItem).LoadDetails.LoadId, startDateTimePicker.Value, endDateTimePicker.Value, true);
			}
			if (ld != null)
			{
				// A negative base component is treated as unusable and the flat load falls back to
				// 100.
				if (ld.SimpleBaseComponent >= 0)
				{					
					flatLoadNumericUpDown.Value = (decimal) ld.SimpleBaseComponent;
				}
				else
				{
					flatLoadNumericUpDown.Value = 100;
				}
			}
			else
			{
				flatLoadNumericUpDown.Value = 100;
			}

			// defaults to the first period
			periodListBox.SelectedIndex = 0;
			// default to 70
			priceNumericUpDown.Value = 70;

		}

		/// <summary>
		///		Makes an AnalysisInput out of the details in the screen
		/// </summary>
		/// <returns></returns>
		public override AnalysisInput GetInput()
		{
			DateTime startDate = startDateTimePicker.Value;
			DateTime endDate = endDateTimePicker.Value;
			// Throws if nothing is selected in the period list, since the null SelectedValue
			// cannot be unboxed to the enum.
			AnalysisPeriodType ptype = (AnalysisPeriodType) periodListBox.SelectedValue;
			double threshold = (double) priceNumericUpDown.Value;
			double flatLoad = (double) flatLoadNumericUpDown.Value;
			
			LoadProfileInput ld = null;
			// SelectedItem is cast without a null check, so GetInput needs at least one load in
			// the list.
			if (((LoadProfileInput) loadListBox.SelectedItem).LoadDetails.loadType==LoadDetailsInput.TypeOfLoads.CSVImport)
			{
				// the source data is csv so we need to check if the source data is big enough for the picked date range
				if (LoadProfileManager.dateRangeCorrect( ((LoadProfileInput) loadListBox.SelectedItem).LoadDetails.LoadId, startDate, endDate))
				{
					ld = LoadProfileManager.fillLoadData( ((LoadProfileInput) loadListBox.SelectedItem).LoadDetails.LoadId, startDate, endDate, true, ((LoadProfileInput) loadListBox.SelectedItem).LoadDetails.UnitsUsed);
					// The first column is made the primary key so rows can be looked up by
					// timestamp with Rows.Find; a null load is marked invalid below.
					if (ld != null)
						ld.LData.Tables[0].PrimaryKey = new DataColumn[]{ld.LData.Tables[0].Columns[0]};
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("You have Selected a CSV Load which does not have data for the date range selected. the CSV Load you have selected has a date range between "+pelriTroDataAccess.getMinTimestamp(((LoadProfileInput) loadListBox.SelectedItem).LoadDetails.LoadId).ToString()+" and "+pelriTroDataAccess.getMaxTimestamp(((LoadProfileInput) loadListBox.SelectedItem).LoadDetails.LoadId).ToString()+". Please change the dates on the Analysis query and try again","Date Ranges Do Not Match",MessageBoxButtons.OK);
					// An invalid input with a null load is returned rather than null, so callers
					// must check the valid flag before using Load.
					return new ECPInput(startDate, endDate, ld, threshold, flatLoad, ptype, false);
				}
			}
			else
			{
				// Non-CSV loads are filled without a date range or units.
				ld = LoadProfileManager.fillLoadData(((LoadProfileInput) loadListBox.SelectedItem).LoadDetails.LoadId);
			}
			
			if (ld!=null)
			{
				return new ECPInput(startDate, endDate, ld, threshold, flatLoad, ptype, true);
												
			}
			else
			{
				return new ECPInput(startDate, endDate, ld, threshold, flatLoad, ptype, false);
			}		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.theQueryTextBox = new lornelix.Plugins.Analysis.QueryTextBox();
			((System.ComponentModel.ISupportInitialize)(this.rm)).BeginInit();
			this.SuspendLayout();
			// 
			// theQueryTextBox
			// 
			this.theQueryTextBox.BackColor = System.Drawing.SystemColors.Control;
			this.theQueryTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.theQueryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.theQueryTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.theQueryTextBox.LinkColor = System.Drawing.Color.Blue;
			this.theQueryTextBox.LinkFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.theQueryTextBox.Location = new System.Drawing.Point(0, 0);
			this.theQueryTextBox.Name = "theQueryTextBox";
			this.theQueryTextBox.ReadOnly = true;
			this.theQueryTextBox.Size = new System.Drawing.Size(432, 112);
			this.theQueryTextBox.TabIndex = 43;
			this.theQueryTextBox.Text = "";
			this.theQueryTextBox.QueryLinkClicked += new lornelix.Plugins.Analysis.QueryLinkClickedEventHandler(this.theQueryTextBox_QueryLinkClicked);
			// 
			// ECPControl
			// 
			this.Controls.Add(this.theQueryTextBox);
			this.Name = "ECPControl";
			this.Size = new System.Drawing.Size(432, 112);
			this.Load += new System.EventHandler(this.ECPControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.rm)).EndInit();
			this.ResumeLayout(false);

		}


		/// <summary>
		/// Sets up the QueryTextBox, and defines the type of text-output that the Analyser will generate.
		/// </summary>
		private void setTheQueryTextBoxContents()
		{
			// With no loads the sentence is replaced by the single error fragment.
			if (loadListBox.Items.Count == 0)
				theQueryTextBox.Fragments = errorFrags;
			else
				theQueryTextBox.Fragments = goodFrags;
		}

		/// <summary>
		/// pops up the clicked query-fragment so its contents can be changed
		/// </summary>
		private void theQueryTextBox_QueryLinkClicked(object sender, QueryLinkClickedEventArgs e)
		{
			e.Fragment.Popup(e.Location);
		}


		/// <summary>
		/// When the loadList selection changes.  Re-populate the Peak-load spin-box
		/// </summary>
		private void loadListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The load is rebuilt from the list index, so LoadProfilesData must keep the same
			// order as the bound list.
			Load l = LoadProfilesData.buildLoad(loadListBox.SelectedIndex);
			if (l != null)
			{
				// Changing the load overwrites any flat load the user typed with the load's
				// capacity.
				flatLoadNumericUpDown.Value = (decimal)l.Capacity;
			}
		}


		/// <summary>
		///		Called when the Loads are changed on a different screen
		/// </summary>
		private void Loads_Changed(LoadListEventArgs e)
		{
			// Binding to an empty list first forces the ListBox to rebind even when currentLoads
			// is the same list instance.
			loadListBox.DataSource = new ArrayList();
			loadListBox.DataSource = LoadProfileManager.currentLoads;
			setTheQueryTextBoxContents();
		}

		private void ECPControl_Load(object sender, System.EventArgs e)
		{
			// create the QueryFragments. string query fragments contain bits of text, the listbox and date time picker 
			// fragments contain dropdown menus
			this.sFrag1 = new StringQueryFragment("Show me what the");
			this.sFrag3 = new StringQueryFragment("cost on");
			this.sFrag4 = new StringQueryFragment("would have been between");
			this.sFrag5 = new StringQueryFragment("and");
			this.sFrag6 = new StringQueryFragment("had I been able to curtail load for any price higher than");
			this.sFrag7 = new StringQueryFragment("$/MWh.");
			this.periodFrag = new ListBoxQueryFragment(this.periodListBox);
			this.loadFrag = new ListBoxQueryFragment(this.loadListBox);
			this.startFrag = new DateTimePickerQueryFragment(this.startDateTimePicker);
			this.endFrag = new DateTimePickerQueryFragment(this.endDateTimePicker);
			this.priceFrag = new NumericUpDownQueryFragment(this.priceNumericUpDown);

			// put the controls into the querytextbox with the text fragments between them
			using (this.theQueryTextBox.SuspendRefresh())
			{
				// The order of AddFragment calls is the order the sentence is read in.
				this.theQueryTextBox.AddFragment(this.sFrag1);
				this.theQueryTextBox.AddFragment(this.periodFrag);
				this.theQueryTextBox.AddFragment(this.sFrag3);
				this.theQueryTextBox.AddFragment(this.loadFrag);
				this.theQueryTextBox.AddFragment(this.sFrag4);
				this.theQueryTextBox.AddFragment(this.startFrag);
				this.theQueryTextBox.AddFragment(this.sFrag5);
				this.theQueryTextBox.AddFragment(this.endFrag);
				this.theQueryTextBox.AddFragment(this.sFrag6);
				this.theQueryTextBox.AddFragment(this.priceFrag);
				this.theQueryTextBox.AddFragment(this.sFrag7);
			}

			//This part of the code sets up the appearance and action of the 
			//QueryText box. We have to do this after the AddFragments from above
			//or the dropdown lists aren't populated. The user will get an error is this happens
			//and will not be able to run any calculations.

			//we can query if one or more loads exist, so defeine a variable which holds that
			//when the Load Manager changes event is called, we reset these fragments.
			goodFrags = this.theQueryTextBox.Fragments;

			errorFrags = new FragmentList();
			errorFrag = new StringQueryFragment("Please define one or more loads using the Tools menu.");
			errorFrags.Add(errorFrag);

			//now lets insert the values into the drop-down lists
			periodListBox.DataSource = AnalysisPeriodMapper.EnumMapList.Values;
			periodListBox.ValueMember = "Value";
			periodListBox.DisplayMember = "Adjective";

			//we need to populate and update the Load list whenever loads are changed, so we need this event
			loadListBox.SelectedIndexChanged += new System.EventHandler(this.loadListBox_SelectedIndexChanged);
			loadListBox.DataSource = LoadProfileManager.readAllLoadDetails();
			// A static event holds a reference to this control for as long as LoadProfileManager
			// lives; nothing here detaches it.
			LoadProfileManager.Changed+=new LoadListChangedEventHandler(this.Loads_Changed);

			//Finally, set the screen defaults.
			ResetInputForm();
		}
	}
}
