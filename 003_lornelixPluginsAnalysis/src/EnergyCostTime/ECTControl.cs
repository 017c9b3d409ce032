/*
 * Builds the energy cost query as a sentence of text fragments mixed with editor widgets, and
 * turns the user's choices into an ECTInput. The widgets are made in the constructor but are not
 * added to this control's Controls. Each is wrapped in a query fragment and reached through
 * theQueryTextBox, which pops up a fragment when its link is clicked. On Load the fragments are
 * added in reading order, the good and error fragment lists are built, the list boxes are bound,
 * and ResetInputForm applies the defaults. FillInputForm copies a saved ECTInput into the widgets,
 * and GetInput reads them back, loads the profile data and sets the validity flag.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using lornelix.Plugins.LoadProfiles;

namespace lornelix.Plugins.Analysis.EnergyCostTime
{
	/// <summary>
	/// Summary description for Control.
	/// </summary>
	public class ECTControl : lornelix.Plugins.Analysis.AnalyserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DateTimePicker endDateTimePicker;
		private System.Windows.Forms.DateTimePicker startDateTimePicker;
		private System.Windows.Forms.ListBox loadListBox;
		private System.Windows.Forms.NumericUpDown curtailNumericUpDown;
		private System.Windows.Forms.ListBox periodListBox;
		private System.Windows.Forms.NumericUpDown flatLoadNumericUpDown;

		/// <summary>
		/// Fixed wording of the query sentence; their reading order is set by the AddFragment calls
		/// in ECTControl_Load.
		/// </summary>
		private StringQueryFragment sFrag1;
		private StringQueryFragment sFrag2;
		private StringQueryFragment sFrag3;
		private StringQueryFragment sFrag4;
		private StringQueryFragment sFrag5;
		private StringQueryFragment sFrag6;
		private StringQueryFragment sFrag7;
		private StringQueryFragment sFrag8;
		private ListBoxQueryFragment loadFrag;
		private DateTimePickerQueryFragment startFrag;
		private DateTimePickerQueryFragment endFrag;
		private NumericUpDownQueryFragment curtailFrag;
		private QueryTextBox theQueryTextBox; // Holds the items that make a query
		private ListBoxQueryFragment periodFrag;
		private NumericUpDownQueryFragment flatLoadFrag;


		/// <summary>
		/// These are the query fragments... they describe what this analyser can do.
		/// </summary>
		private FragmentList goodFrags;
		/// <summary>
		/// Holds the one fragment shown in place of the sentence when no loads exist; built in
		/// ECTControl_Load next to goodFrags.
		/// </summary>
		private FragmentList errorFrags;
		private StringQueryFragment errorFrag;
		

		public				ECTControl()
		{
			// required for windows form designer
			InitializeComponent();

			this.Hide();

			// initialize non-windows-form components
			endDateTimePicker = new System.Windows.Forms.DateTimePicker();
			startDateTimePicker = new System.Windows.Forms.DateTimePicker();
			loadListBox = new System.Windows.Forms.ListBox();
			periodListBox = new System.Windows.Forms.ListBox();
			curtailNumericUpDown = new System.Windows.Forms.NumericUpDown();
			flatLoadNumericUpDown = new System.Windows.Forms.NumericUpDown();


			//
			// endDateTimePicker
			// 
			this.endDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
			this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.endDateTimePicker.Location = new System.Drawing.Point(368, 32);
			this.endDateTimePicker.Name = "endDateTimePicker";
			this.endDateTimePicker.Size = new System.Drawing.Size(144, 20);
			this.endDateTimePicker.TabIndex = 34;
			// 
			// startDateTimePicker
			// 
			this.startDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
			this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.startDateTimePicker.Location = new System.Drawing.Point(192, 32);
			this.startDateTimePicker.Name = "startDateTimePicker";
			this.startDateTimePicker.Size = new System.Drawing.Size(144, 20);
			this.startDateTimePicker.TabIndex = 33;
			//
			// loadListBox
			// 
			this.loadListBox.Name = "loadListBox";
			this.loadListBox.Size = new System.Drawing.Size(120, 60);
			this.loadListBox.TabIndex = 32;
			// 
			// periodListBox
			// 
			this.periodListBox.Name = "periodListBox";
			this.periodListBox.Size = new System.Drawing.Size(120, 100);
			this.periodListBox.TabIndex = 31;
			// 
			// curtailNumericUpDown
			// 
			this.curtailNumericUpDown.DecimalPlaces = 1;
			// The decimal bits {5,0,0,65536} mean 5 with a scale of 1 (65536 sets scale bits 16 to
			// 23 to 1), so each step is 0.5; Minimum and Maximum keep the NumericUpDown defaults
			// of 0 and 100.
			this.curtailNumericUpDown.Increment = new System.Decimal(new int[] {
																				   5,
																				   0,
																				   0,
																				   65536});
			this.curtailNumericUpDown.Location = new System.Drawing.Point(176, 64);
			this.curtailNumericUpDown.Name = "curtailNumericUpDown";
			this.curtailNumericUpDown.Size = new System.Drawing.Size(60, 20);
			this.curtailNumericUpDown.TabIndex = 40;
			this.curtailNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// flatLoadNumericUpDown
			// 
			this.flatLoadNumericUpDown.DecimalPlaces = 1;
			this.flatLoadNumericUpDown.Increment = new System.Decimal(new int[] {
																					5,
																					0,
																					0,
																					65536});
			// All 96 magnitude bits set with scale 0 and a positive sign give decimal.MaxValue, so
			// the flat load has no practical upper limit but cannot go below 0.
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
			this.flatLoadNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.flatLoadNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;		
			//
			// The string fragments used to build our analyser's UI
			//
			sFrag1 = new StringQueryFragment("Show me what");
			sFrag2 = new StringQueryFragment("I would have paid for energy on");
			sFrag3 = new StringQueryFragment("between");
			sFrag4 = new StringQueryFragment("and");
			sFrag5 = new StringQueryFragment("if I had been able to curtail load for");
			sFrag6 = new StringQueryFragment("hours each");
			sFrag7 = new StringQueryFragment("Compare actual load profile against a flat load of");
			sFrag8 = new StringQueryFragment("MW.");
			// Each widget fragment wraps one editor, so reading a fragment's value means reading
			// the wrapped control.
			loadFrag = new ListBoxQueryFragment(loadListBox);
			startFrag = new DateTimePickerQueryFragment(startDateTimePicker);
			endFrag = new DateTimePickerQueryFragment(endDateTimePicker);
			curtailFrag = new NumericUpDownQueryFragment(curtailNumericUpDown);
			periodFrag = new ListBoxQueryFragment(periodListBox);
			flatLoadFrag = new NumericUpDownQueryFragment(flatLoadNumericUpDown);
		}

		/// <summary>
		/// Throws InvalidCastException if ai is not an ECTInput, and a null Load fails when
		/// LoadDetails is read.
		/// </summary>
		public override void FillInputForm(AnalysisInput ai)
		{
			ECTInput eai = (ECTInput)ai;

			// need to convert ECTInput values to UI
			for (int i = 0; i < loadListBox.Items.Count; i++)
			{
				// Matches on the LoadId of each listed load; if several match, the last one wins,
				// and if none match the selection is left unchanged.
				if (eai.Load.LoadDetails.LoadId == ((LoadProfileInput)loadListBox.Items[i]).LoadDetails.LoadId) 
				{
					loadListBox.SelectedIndex = i;
				}
			}
			// DateTimePicker.Value throws ArgumentOutOfRangeException for dates outside MinDate
			// and MaxDate.
			startDateTimePicker.Value = eai.StartDate;
			endDateTimePicker.Value = eai.EndDate;
			// Matches against the "Value" member bound in ECTControl_Load, so eai.Period must be
			// an AnalysisPeriodType held in the period list.
			periodListBox.SelectedValue = eai.Period;
			// NumericUpDown.Value throws when outside Minimum to Maximum; for example, a
			// curtailment of 150 exceeds the default maximum of 100.
			curtailNumericUpDown.Value = (decimal)eai.Curtailment;
			flatLoadNumericUpDown.Value = (decimal)eai.FlatLoad;

		}

		public override void ResetInputForm()
		{
			//	look for load type = CSV load, if not, then just use today, tomorrow

			System.DateTime dateTime = System.DateTime.Today;
			
			// Picks the error or the normal sentence first, because it depends only on whether any
			// loads are listed.
			setTheQueryTextBoxContents();
			
			// Select the first load, if we can
			if (loadListBox.Items.Count > 0)
			{
				loadListBox.SelectedIndex = 0;

				if (((LoadProfileInput)loadListBox.SelectedItem).LoadDetails.loadType == LoadDetailsInput.TypeOfLoads.CSVImport)
				{
					// For CSV loads the default window comes from the stored data rather than from
					// today.
					DateTime minDT = pelriTroDataAccess.getMinTimestamp(((LoadProfileInput)loadListBox.SelectedItem).LoadDetails.LoadId);
					DateTime maxDT = pelriTroDataAccess.getMaxTimestamp(((LoadProfileInput)loadListBox.SelectedItem).LoadDetails.LoadId);

					// Only spans longer than one day are cut down to the last day. For data ending
					// at time T and spanning 9 days, start becomes T minus 1 day and end stays T.
					// A span of 1 day or less is used whole.
					if ((maxDT.Subtract(minDT)) > (new TimeSpan(1, 0, 0, 0, 0)))
					{
						minDT = maxDT.AddDays(-1);
					}
					startDateTimePicker.Value = minDT;
					endDateTimePicker.Value = maxDT;
				}
				else
				{
					startDateTimePicker.Value = dateTime;
					endDateTimePicker.Value = dateTime.AddDays(1);
				}
			}
			else
			{
				startDateTimePicker.Value = dateTime;
				endDateTimePicker.Value = dateTime.AddDays(1);
			}
			
			//
			// One of the inputs should be the peak load (i.e. when I want to draw the 
			// flat curve at)

			LoadProfileInput lpip = null;
			if (loadListBox.SelectedItem != null)
			{
				// Profile data is fetched for the dates just chosen, so the date defaults must be
				// set before this call.
				lpip = LoadProfileManager.fillLoadData(((LoadProfileInput)loadListBox.SelectedItem).LoadDetails.LoadId, startDateTimePicker.Value, endDateTimePicker.Value, true);
			}
			
			if (lpip != null)
			{
				// The base component becomes the default flat load, and 100 is used when it is
				// negative or no data was returned. This overwrites any capacity that
				// loadListBox_SelectedIndexChanged wrote when the selection was set above.
				if (lpip.SimpleBaseComponent >= 0)
					flatLoadNumericUpDown.Value = (decimal)lpip.SimpleBaseComponent;
				else 
					flatLoadNumericUpDown.Value = 100;
			}
			else
			{
				flatLoadNumericUpDown.Value = 100;
			}
			//
			// Set period to 'day', curtail by one hour
			//
			periodListBox.SelectedValue = AnalysisPeriodType.DAY;
			curtailNumericUpDown.Value = 1;
		}

		/// <summary>
		/// Needs a selected load and period; with no selected load the LoadProfileInput cast
		/// succeeds on null, but reading LoadDetails throws.
		/// </summary>
		public override AnalysisInput GetInput()
		{
			AnalysisPeriodType period = (AnalysisPeriodType)periodListBox.SelectedValue;
			double curtail = (double)curtailNumericUpDown.Value;
			double flatLoad = (double)flatLoadNumericUpDown.Value;
			DateTime startDate = startDateTimePicker.Value; 
			DateTime endDate = endDateTimePicker.Value;
			LoadProfileInput load = null;
			if (((LoadProfileInput)loadListBox.SelectedItem).LoadDetails.loadType == LoadDetailsInput.TypeOfLoads.CSVImport)
			{
				// CSV data is fetched only when the stored data covers the chosen range. Otherwise
				// the user is told the available range and gets an invalid input with a null load.
				if(LoadProfileManager.dateRangeCorrect(((LoadProfileInput)loadListBox.SelectedItem).LoadDetails.LoadId, startDate, endDate))
				{

					load = LoadProfileManager.fillLoadData(((LoadProfileInput)loadListBox.SelectedItem).LoadDetails.LoadId, startDate, endDate, true, ((LoadProfileInput)loadListBox.SelectedItem).LoadDetails.UnitsUsed);
					// Setting a primary key on the first column allows keyed lookups of rows by
					// timestamp in the analysis; a null load is marked invalid below.
					if (load != null)
						load.LData.Tables[0].PrimaryKey = new DataColumn[] {load.LData.Tables[0].Columns[0] };
				}
				else
				{
					// Both timestamps are read again here to show the full range the load actually
					// has.
					System.Windows.Forms.MessageBox.Show("You have Selected a CSV Load which does not have data for the date range selected. the CSV Load you have selected has a date range between " + pelriTroDataAccess.getMinTimestamp(((LoadProfileInput)loadListBox.SelectedItem).LoadDetails.LoadId).ToString() + " and " + pelriTroDataAccess.getMaxTimestamp(((LoadProfileInput)loadListBox.SelectedItem).LoadDetails.LoadId).ToString() + ". Please change the dates on the Analysis query and try again", "Date Ranges Do Not Match", System.Windows.Forms.MessageBoxButtons.OK);
					return new ECTInput(startDate, endDate, load, curtail, flatLoad, period, false);
				}
			}
			else
			{
				// Other load types are filled by id alone; the chosen dates are not passed and
				// travel only in the ECTInput.
				load = LoadProfileManager.fillLoadData(((LoadProfileInput)loadListBox.SelectedItem).LoadDetails.LoadId);
			}

			// Validity is decided only by whether profile data was obtained; the dates and amounts
			// are passed on unchecked.
			if (load  == null)
			{
				return new ECTInput(startDate, endDate, load, curtail, flatLoad, period, false);
			}
			else
			{
				return new ECTInput(startDate, endDate, load, curtail, flatLoad, period, true);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// take care of native components
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.theQueryTextBox = new QueryTextBox();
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
			this.theQueryTextBox.Size = new System.Drawing.Size(544, 104);
			this.theQueryTextBox.TabIndex = 0;
			this.theQueryTextBox.Text = "";
			this.theQueryTextBox.QueryLinkClicked += new QueryLinkClickedEventHandler(this.theQueryTextBox_QueryLinkClicked);
			// 
			// ECTControl
			// 
			this.Controls.Add(this.theQueryTextBox);
			this.Name = "ECTControl";
			this.Size = new System.Drawing.Size(544, 104);
			this.Load += new System.EventHandler(this.ECTControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.rm)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// This function sets theQueryTextBox's contents to the fragments
		/// describing what this analyser can do.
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
		/// Clicking a linked fragment opens that fragment's popup at the click point so its editor
		/// can change the value.
		/// </summary>
		private void theQueryTextBox_QueryLinkClicked(object sender, QueryLinkClickedEventArgs e)
		{
			// Display the popup menu.
			e.Fragment.Popup(e.Location);
		}


		/// <summary>
		/// Set the flat load based upon the load selected
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void loadListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The load is built from the list position, not from the selected LoadId, and its
			// capacity becomes the flat load.
			Load tempLoad = LoadProfilesData.buildLoad(loadListBox.SelectedIndex);
			if (tempLoad != null)
			{
				flatLoadNumericUpDown.Value = (decimal) tempLoad.Capacity;
			}
			
		}

		private void Loads_Changed(LoadListEventArgs e)
		{
			// Binding an empty list first makes the list box re-read currentLoads even if it is
			// the same object as before.
			loadListBox.DataSource = new ArrayList();
			loadListBox.DataSource = LoadProfileManager.currentLoads;

			// Re-checks the fragment set, since the change may have emptied the load list or
			// filled an empty one.
			setTheQueryTextBoxContents();
		}
		private void ECTControl_Load(object sender, EventArgs e)
		{
			// Compose the query from text fragments and user interface widgets.
			using (theQueryTextBox.SuspendRefresh())
			{
				// Order here is the order the sentence reads: load, start, end, curtail hours,
				// period, then the flat load.
				theQueryTextBox.AddFragment(sFrag1);
				theQueryTextBox.AddFragment(sFrag2);
				theQueryTextBox.AddFragment(loadFrag);
				theQueryTextBox.AddFragment(sFrag3);
				theQueryTextBox.AddFragment(startFrag);
				theQueryTextBox.AddFragment(sFrag4);
				theQueryTextBox.AddFragment(endFrag);
				theQueryTextBox.AddFragment(sFrag5);
				theQueryTextBox.AddFragment(curtailFrag);
				theQueryTextBox.AddFragment(sFrag6);
				theQueryTextBox.AddFragment(periodFrag);
				theQueryTextBox.AddFragment(sFrag7);
				theQueryTextBox.AddFragment(flatLoadFrag);
				theQueryTextBox.AddFragment(sFrag8);
				
			}	// Resume drawing on theQueryTextBox (we're done
				// adding fragments to it).

			// Remember our "good" (no user-initiated error) fragments.
			goodFrags = theQueryTextBox.Fragments;

			// Create our "bad" fragments.
			errorFrags = new FragmentList() ;
			errorFrag = new StringQueryFragment("Please define one or more loads using the Tools menu.");
			errorFrags.Add(errorFrag);

			// Initialize controls.
			loadListBox.DisplayMember = "LoadId";

			// With ValueMember "Value", SelectedValue is the AnalysisPeriodType that GetInput
			// casts and FillInputForm sets.
			periodListBox.DataSource = AnalysisPeriodMapper.EnumMapList.Values;
			periodListBox.ValueMember = "Value";
			periodListBox.DisplayMember = "Singular";

			// Attached before the data source is bound, so the binding's first selection already
			// updates the flat load; ResetInputForm then overwrites it.
			loadListBox.SelectedIndexChanged += new EventHandler(loadListBox_SelectedIndexChanged);

			loadListBox.DataSource = LoadProfileManager.readAllLoadDetails();
			// Later changes to the load list rebind the list box through Loads_Changed.
			LoadProfileManager.Changed += new LoadListChangedEventHandler(Loads_Changed);

			// Set the initial state of the dialog.
			ResetInputForm();

		}
	}
}
