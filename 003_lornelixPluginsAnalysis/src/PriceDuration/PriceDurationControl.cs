/*
 * Builds a fill-in-the-blank sentence that gathers the inputs for a price duration analysis and
 * turns them into a PDInput. The constructor creates list boxes, date pickers and numeric boxes
 * and wraps each in a query fragment. PriceDurationControl_Load then appends every fragment to the
 * query text box in reading order, binds the data type and region lists, and resets the form. Any
 * change in the data type, bound or grouping list reruns setFormVisibilities, which shows $ or MW
 * beside each specified value. GetInput reads the controls into a PDInput and FillInputForm writes
 * one back, using NaN for an open bound and a band count of 0 for dynamic grouping.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis.PriceDuration
{
	/// <summary>
	/// PriceDurationControl is the input form for the price duration analysis.
	/// </summary>
	public class PriceDurationControl : AnalyserControl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Fixed wording fragments. Their place in the sentence comes only from the order in which
		/// PriceDurationControl_Load adds them, not from their numbers.
		/// </summary>
		private StringQueryFragment sFrag1, sFrag2, sFrag3;
		/// <summary>
		/// Unit fragments around the lower bound value. The setLowerBound methods toggle them so
		/// that at most one of $ or MW shows.
		/// </summary>
		private StringQueryFragment lowOfFrag, lowDollarFrag, lowMWFrag;
		private StringQueryFragment sFrag4, sFrag5;
		private StringQueryFragment highOfFrag, highDollarFrag, highMWFrag;
		private StringQueryFragment sFrag6, sFrag7, sFrag8, sFrag9, sFrag10;
		private StringQueryFragment groupDollarFrag, groupMWFrag;
		private StringQueryFragment sFrag11;
		/// <summary>
		/// Each ListBoxQueryFragment wraps one of the list boxes below, and the value it shows is
		/// that box's selection.
		/// </summary>
		private ListBoxQueryFragment dtypeFrag;
		private ListBoxQueryFragment lowChoiceFrag, highChoiceFrag;
        private ListBoxQueryFragment regionFrag;
		private ListBoxQueryFragment groupChoiceFrag;
		private DateTimePickerQueryFragment startFrag, endFrag;
		private NumericUpDownQueryFragment lowFrag, highFrag;
		private QueryTextBox theQueryTextBox;
		private NumericUpDownQueryFragment groupFrag;
		/// <summary>
		/// These editing controls are created in the constructor rather than in InitializeComponent
		/// and are never added to this.Controls; they are reached only through the fragments that
		/// wrap them.
		/// </summary>
		private System.Windows.Forms.ListBox groupListBox;
		private System.Windows.Forms.NumericUpDown lowNumericUpDown;
		private System.Windows.Forms.NumericUpDown highNumericUpDown;
		private System.Windows.Forms.NumericUpDown groupNumericUpDown;
        private System.Windows.Forms.ListBox regionListBox;
        private System.Windows.Forms.ListBox upperListBox;
		private System.Windows.Forms.ListBox lowerListBox;
		private System.Windows.Forms.DateTimePicker endDateTimePicker;
		private System.Windows.Forms.DateTimePicker startDateTimePicker;
		private System.Windows.Forms.ListBox dtypeListBox;
		/// <summary>
		/// PriceDurationControl creates the input form for the price duration analysis.
		/// </summary>
		public PriceDurationControl() 
		{
			InitializeComponent();

			groupListBox = new ListBox();
            regionListBox = new ListBox();
			upperListBox = new ListBox();
			lowerListBox = new ListBox();
			endDateTimePicker = new DateTimePicker();
			startDateTimePicker = new DateTimePicker();
			dtypeListBox = new ListBox();
			lowNumericUpDown = new NumericUpDown();
			highNumericUpDown = new NumericUpDown();
			groupNumericUpDown = new NumericUpDown();

			// In each choice list, index 0 is the open option ("lowest possible", "highest
			// possible", "fixed set") and index 1 is the option that uses the number. LowerBound,
			// UpperBound, BandSize, NumBands, FillInputForm and setFormVisibilities all test these
			// indices, so the item order must not change.
			lowerListBox.Size = new System.Drawing.Size(120, 60);
			lowerListBox.Items.AddRange(new object[] {"lowest possible", "specified"});
			lowerListBox.SelectedIndexChanged += new System.EventHandler(this.lowerListBox_SelectedIndexChanged);
			upperListBox.Size = new System.Drawing.Size(120, 60);
			upperListBox.Items.AddRange(new object[] {"highest possible", "specified"});
			upperListBox.SelectedIndexChanged += new System.EventHandler(this.upperListBox_SelectedIndexChanged);
			groupListBox.Size = new System.Drawing.Size(80, 60);
			groupListBox.Items.AddRange(new object[] {"fixed set", "dynamic"});
			groupListBox.SelectedIndexChanged += new System.EventHandler(this.groupListBox_SelectedIndexChanged);
			dtypeListBox.Size = new System.Drawing.Size(200, 100);
			// The data type list gets its items from data binding in PriceDurationControl_Load,
			// not from Items.AddRange.
			dtypeListBox.SelectedIndexChanged += new System.EventHandler(this.dtypeListBox_SelectedIndexChanged);
			// Day, abbreviated month, year and a 12-hour time with AM/PM. Both pickers use the
			// same format so the two dates read alike in the sentence.
			endDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
			endDateTimePicker.Format = DateTimePickerFormat.Custom;
			endDateTimePicker.Location = new System.Drawing.Point(368, 32);
			endDateTimePicker.Name = "endDateTimePicker";
			endDateTimePicker.Size = new System.Drawing.Size(144, 20);
			startDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
			startDateTimePicker.Format = DateTimePickerFormat.Custom;
			startDateTimePicker.Location = new System.Drawing.Point(192, 32);
			startDateTimePicker.Name = "startDateTimePicker";
			startDateTimePicker.Size = new System.Drawing.Size(144, 20);
			lowNumericUpDown.DecimalPlaces = 0;
			lowNumericUpDown.Increment = new decimal(new int[] {1,0,0,0});
			// The decimal bits are lo, mid, hi and flags, and a flags word with only the sign bit
			// set makes this -5000. Both bound boxes therefore accept -5000 to 10000 in steps of
			// 1.
			lowNumericUpDown.Minimum = new decimal(new int[] {5000,0,0,-2147483648});
			lowNumericUpDown.Maximum = new decimal(new int[] {10000,0,0,0});
			lowNumericUpDown.Name = "lowNumericUpDown";
			lowNumericUpDown.Size = new System.Drawing.Size(50, 20);
			lowNumericUpDown.TextAlign = HorizontalAlignment.Right;
			highNumericUpDown.DecimalPlaces = 0;
			highNumericUpDown.Increment = new decimal(new int[] {1,0,0,0});
			highNumericUpDown.Minimum = new decimal(new int[] {5000,0,0,-2147483648});
			highNumericUpDown.Maximum = new decimal(new int[] {10000,0,0,0});
			highNumericUpDown.Name = "lowNumericUpDown";
			highNumericUpDown.Size = new System.Drawing.Size(50, 20);
			highNumericUpDown.TextAlign = HorizontalAlignment.Right;
			groupNumericUpDown.DecimalPlaces = 0;
			groupNumericUpDown.Increment = new decimal(new int[] {1,0,0,0});
			// The band value cannot go below 1 (a band size of 0 never ends the bands) or above
			// 1000; FillInputForm casts NumBands straight into this control, so a saved value
			// outside that range is rejected by NumericUpDown.
			groupNumericUpDown.Minimum = new decimal(new int[] {1,0,0,0});
			groupNumericUpDown.Maximum = new decimal(new int[] {1000,0,0,0});
			groupNumericUpDown.Name = "lowNumericUpDown";
			groupNumericUpDown.Size = new System.Drawing.Size(50, 20);
			groupNumericUpDown.TextAlign = HorizontalAlignment.Right;

			///////////////////////////////////////////////////////////////////
			// Create QueryFragments
			///////////////////////////////////////////////////////////////////
			sFrag1 = new StringQueryFragment("Show me the number of hours that the");
			sFrag2 = new StringQueryFragment("has fallen within the");
			sFrag3 = new StringQueryFragment("lower bound");
			lowOfFrag = new StringQueryFragment("of");
			lowDollarFrag = new StringQueryFragment("$");
			lowMWFrag = new StringQueryFragment("MW");
			sFrag4 = new StringQueryFragment("and");
			sFrag5 = new StringQueryFragment("upper bound");
			highOfFrag = new StringQueryFragment("of");
			highDollarFrag = new StringQueryFragment("$");
			highMWFrag = new StringQueryFragment("MW");
			sFrag6 = new StringQueryFragment("in");
			sFrag7 = new StringQueryFragment("between");
			sFrag8 = new StringQueryFragment("and");
			sFrag9 = new StringQueryFragment(". Group the data into a");
			sFrag10 = new StringQueryFragment("of");
			groupDollarFrag = new StringQueryFragment("$");
			groupMWFrag = new StringQueryFragment("MW");
			sFrag11 = new StringQueryFragment("bands.");
            // These fragment constructors receive the controls created above, so the controls must
            // exist before this point.
            dtypeFrag = new ListBoxQueryFragment(dtypeListBox);
            regionFrag = new ListBoxQueryFragment(regionListBox);
			lowChoiceFrag = new ListBoxQueryFragment(lowerListBox);
            highChoiceFrag = new ListBoxQueryFragment(upperListBox);
			groupChoiceFrag = new ListBoxQueryFragment(groupListBox);
			startFrag = new DateTimePickerQueryFragment(startDateTimePicker);
			endFrag = new DateTimePickerQueryFragment(endDateTimePicker);
			lowFrag = new NumericUpDownQueryFragment(lowNumericUpDown);
			highFrag = new NumericUpDownQueryFragment(highNumericUpDown);
			groupFrag = new NumericUpDownQueryFragment(groupNumericUpDown);
			// The lists are bound and the form reset in the constructor, as the sheet resets the form before it is shown.
			PriceDurationControl_Load(this, EventArgs.Empty);
		}

		/// <summary>
		/// GetInput generates a input parameter object to pass to the price duration 
		/// analysis algorithm.
		/// </summary>
		/// <returns>A new PDInput object loaded with the current form settings.</returns>
		public override AnalysisInput GetInput()
		{
			// swap dates if necessary
			DateTime start = startDateTimePicker.Value;
			DateTime end = endDateTimePicker.Value;
			if (start > end)
			{
				DateTime temp = start;
				start = end;
				end = temp;
			}

			// SelectedValue is the bound item's Name member (ValueMember "Name"), while the list
			// shows DisplayName.
			string region = regionListBox.SelectedValue.ToString();
			// SelectedValue is the Value member of the bound map entry, and it is unboxed straight
			// to AnalysisDataType.
			AnalysisDataType dtype = (AnalysisDataType) dtypeListBox.SelectedValue;
			// Exactly one of BandSize and NumBands carries the number. For example, "fixed set"
			// with 10 gives BandSize NaN and NumBands 10, while "dynamic" with 25 gives BandSize
			// 25 and NumBands 0.
			return new PDInput(start, end, region, dtype,
				this.LowerBound(), this.UpperBound(), this.BandSize(), this.NumBands());
		}

		/// <summary>
		/// FillInputForm fill the form with values from a PDInput object.  PDInput object is 
		/// usually loaded from an XML document, but from time to time may be generated from another
		/// analysis.
		/// </summary>
		/// <param name="ai">An PDInput object filled with analysis parameters.</param>
		public override void FillInputForm(AnalysisInput ai)
		{
			// The cast throws InvalidCastException if the input is another AnalysisInput type.
			PDInput pdi = (PDInput)ai;

			// The data type is set first. The selection changes below each run
			// setFormVisibilities, which casts the selected data type whenever a bound or grouping
			// option is specified.
			dtypeListBox.SelectedValue = pdi.DataType;
			// A NaN bound selects "lowest possible" and puts 0 in the hidden box. Any other value
			// selects "specified" and must lie within -5000 to 10000, or the Value setter throws
			// ArgumentOutOfRangeException.
			lowerListBox.SelectedIndex = (double.IsNaN(pdi.LowerBound)) ? 0 : 1;
			lowNumericUpDown.Value = (double.IsNaN(pdi.LowerBound)) ? 0 : (decimal)pdi.LowerBound;
			upperListBox.SelectedIndex = (double.IsNaN(pdi.UpperBound)) ? 0 : 1;
			highNumericUpDown.Value = (double.IsNaN(pdi.UpperBound)) ? 0 : (decimal)pdi.UpperBound;
			regionListBox.SelectedValue = pdi.Region;
			startDateTimePicker.Value = pdi.StartDate;
			endDateTimePicker.Value = pdi.EndDate;
			// A band count of 0 means the dynamic option; the box then shows the input's band size.
			if (pdi.NumBands == 0)
			{
				groupListBox.SelectedIndex = 1;
				groupNumericUpDown.Value = (decimal)pdi.BandSize;
			}
			else
			{
				groupListBox.SelectedIndex = 0;
				groupNumericUpDown.Value = (decimal)pdi.NumBands;
			}
		}

		/// <summary>
		/// ResetInputForm sets all query fragments to deafult values.
		/// </summary>
		public override void ResetInputForm()
		{
			// reset all of the form controls
			dtypeListBox.SelectedIndex = 0;
			lowerListBox.SelectedIndex = 1;
			lowNumericUpDown.Value = 0;
			upperListBox.SelectedIndex = 1;
			highNumericUpDown.Value = 10000;
            regionListBox.SelectedIndex = 0;
			DateTime today = DateTime.Today;
			startDateTimePicker.Value = today;
			// The default period is one day, from midnight today to midnight tomorrow.
			endDateTimePicker.Value = today.AddDays(1);
			groupListBox.SelectedIndex = 0;
			groupNumericUpDown.Value = 10;
			lowNumericUpDown.Value = 0;
			highNumericUpDown.Value = 100;
			// This call is made explicitly because setting SelectedIndex raises
			// SelectedIndexChanged only when the index actually changes.
			this.setFormVisibilities();
		}

		// LowerBound returns the current settings of the lower boundary input
		// entry, or double.NaN if the "lowest possible" option is selected.
		private double LowerBound()
		{
			// NaN rather than a number marks an open bound. FillInputForm maps NaN back to index
			// 0.
			if (lowerListBox.SelectedIndex == 0)
				return double.NaN;
			return (double)lowNumericUpDown.Value;
		}

		// UpperBound returns the current settings of the upper boundary input
		// entry, or double.NaN if the "highest possible" option is selected.
		private double UpperBound()
		{
			if (upperListBox.SelectedIndex == 0)
				return double.NaN;
			return (double)highNumericUpDown.Value;
		}

		// BandSize returns the current settings of the band size input
		// entry, or double.NaN if the "fixed set" band option is selected.
		private double BandSize()
		{
			if (groupListBox.SelectedIndex == 0)
				return double.NaN;
			return (double)groupNumericUpDown.Value;
		}

		// NumBands returns the current setting of the number of bands input,
		// or 0 if the "dynamic" option is selected.
		private int NumBands()
		{
			// The decimal value is truncated to int. With DecimalPlaces 0 and Increment 1 it is
			// normally already whole.
			if (groupListBox.SelectedIndex == 0)
				return (int)groupNumericUpDown.Value;
			return 0;
		}

		// Clean up any resources being used.
		protected override void
			Dispose(bool disposing)
		{
			// Only managed components are released, and only when called from Dispose rather than
			// from a finalizer.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Only the query text box is built here. It fills the whole control, and its link clicks
		/// go to theQueryTextBox_QueryLinkClicked.
		/// </summary>
		private void 
			InitializeComponent()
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
			this.theQueryTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.theQueryTextBox.LinkColor = System.Drawing.Color.Blue;
			this.theQueryTextBox.LinkFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Underline);
			this.theQueryTextBox.Location = new System.Drawing.Point(0, 0);
			this.theQueryTextBox.Name = "theQueryTextBox";
			this.theQueryTextBox.ReadOnly = true;
			this.theQueryTextBox.Size = new System.Drawing.Size(432, 160);
			this.theQueryTextBox.TabIndex = 0;
			this.theQueryTextBox.Text = "";
			this.theQueryTextBox.QueryLinkClicked += new QueryLinkClickedEventHandler(this.theQueryTextBox_QueryLinkClicked);
			// 
			// PriceDurationControl
			// 
			this.Controls.Add(this.theQueryTextBox);
			this.Name = "PriceDurationControl";
			this.Size = new System.Drawing.Size(432, 160);
			((System.ComponentModel.ISupportInitialize)(this.rm)).EndInit();
			this.ResumeLayout(false);

		}

		private void dtypeListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.setFormVisibilities();
		}
		
		private void lowerListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.setFormVisibilities();
		}

		private void upperListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.setFormVisibilities();
		}

		// setFormVisibilites changes the visibilities of the various lower- and upper-
		// boundary input entry controls to match the chosen analysis data type.
		private void setFormVisibilities()
		{
			// Each of the three parts follows the same pattern: with the number option selected,
			// price types show $ and demand or supply types show MW; otherwise both units are
			// hidden. A data type not listed in a switch leaves that part's fragments as they
			// were.
			if (lowerListBox.SelectedIndex == 1) {
				AnalysisDataType dt = (AnalysisDataType) dtypeListBox.SelectedValue;
				switch (dt) {
					case AnalysisDataType.DEMAND :
					case AnalysisDataType.SUPPLY :
					case AnalysisDataType.PD_DEMAND :
					case AnalysisDataType.PD_SUPPLY :
						this.setLowerBoundToEnergy();
						break;
					case AnalysisDataType.PRICE :
                    case AnalysisDataType.PD_PRICE :
						this.setLowerBoundToPrice();
						break;
				}
			}
			else {
				this.setLowerBoundInvisible();
			}

			if (upperListBox.SelectedIndex == 1) {
				AnalysisDataType dt = (AnalysisDataType) dtypeListBox.SelectedValue;
				switch (dt) {
					case AnalysisDataType.DEMAND :
					case AnalysisDataType.SUPPLY :
					case AnalysisDataType.PD_DEMAND :
					case AnalysisDataType.PD_SUPPLY :
						this.setUpperBoundToEnergy();
						break;
					case AnalysisDataType.PRICE :
                    case AnalysisDataType.PD_PRICE :
						this.setUpperBoundToPrice();
						break;
				}
			}
			else {
				this.setUpperBoundInvisible();
			}

			// Only the units are toggled here. groupFrag and the word "of" stay visible in both
			// grouping modes, so the band number is always shown.
			if (groupListBox.SelectedIndex == 1) {
				AnalysisDataType dt = (AnalysisDataType) dtypeListBox.SelectedValue;
				switch (dt) {
					case AnalysisDataType.DEMAND :
					case AnalysisDataType.SUPPLY :
					case AnalysisDataType.PD_DEMAND :
					case AnalysisDataType.PD_SUPPLY :
						this.setGroupToEnergy();
						break;
					case AnalysisDataType.PRICE :
                    case AnalysisDataType.PD_PRICE :
						this.setGroupToPrice();
						break;
				}
			}
			else {
				this.setGroupInvisible();
			}

			return;
		}
		
		/// <summary>
		/// The number fragment is shown along with "of" and $; MW is hidden. Because $ is added
		/// before the value and MW after it, this gives "of $ 5".
		/// </summary>
		private void setLowerBoundToPrice()
		{
			this.lowOfFrag.Visible = true;
			this.lowDollarFrag.Visible = true;
			this.lowMWFrag.Visible = false;
			this.lowFrag.Visible = true;
			return;
		}
		
		private void setLowerBoundToEnergy()
		{
			this.lowOfFrag.Visible = true;
			this.lowDollarFrag.Visible = false;
			this.lowMWFrag.Visible = true;
			this.lowFrag.Visible = true;
			return;
		}

		/// <summary>
		/// Hiding the value as well as its units leaves the sentence reading "lowest possible lower
		/// bound and ...".
		/// </summary>
		private void setLowerBoundInvisible()
		{
			this.lowOfFrag.Visible = false;
			this.lowDollarFrag.Visible = false;
			this.lowMWFrag.Visible = false;
			this.lowFrag.Visible = false;
			return;
		}
		
		private void setUpperBoundToPrice()
		{
			this.highOfFrag.Visible = true;
			this.highDollarFrag.Visible = true;
			this.highMWFrag.Visible = false;
			this.highFrag.Visible = true;
			return;
		}
		
		private void setUpperBoundToEnergy()
		{
			this.highOfFrag.Visible = true;
			this.highDollarFrag.Visible = false;
			this.highMWFrag.Visible = true;
			this.highFrag.Visible = true;
			return;
		}

		private void setUpperBoundInvisible()
		{
			this.highOfFrag.Visible = false;
			this.highDollarFrag.Visible = false;
			this.highMWFrag.Visible = false;
			this.highFrag.Visible = false;
			return;
		}
		
		private void groupListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.setFormVisibilities();
		}

		private void setGroupToPrice()
		{
			this.groupDollarFrag.Visible = true;
			this.groupMWFrag.Visible = false;
			return;
		}
		
		private void setGroupToEnergy()
		{
			this.groupDollarFrag.Visible = false;
			this.groupMWFrag.Visible = true;
			return;
		}

		private void setGroupInvisible()
		{
			this.groupDollarFrag.Visible = false;
			this.groupMWFrag.Visible = false;
			return;
		}
		
		private void theQueryTextBox_QueryLinkClicked(object sender, QueryLinkClickedEventArgs e)
		{
			// The click is handed back to the fragment that was clicked, with the click location,
			// so each fragment type decides how to respond.
			e.Fragment.Popup(e.Location);
		}

		private void PriceDurationControl_Load(object sender, System.EventArgs e)
		{
			// add fragments to the text box - this should be done here instead of
			// in the constructor, since we have to wait for the text box to be
			// instantiated by System.Windows.Forms.
			using (theQueryTextBox.SuspendRefresh())
			{
				// The order of these calls is the reading order of the sentence, with each $
				// fragment just before its value and each MW fragment just after it.
				this.theQueryTextBox.AddFragment(this.sFrag1);
				this.theQueryTextBox.AddFragment(this.dtypeFrag);
				this.theQueryTextBox.AddFragment(this.sFrag2);
				this.theQueryTextBox.AddFragment(this.lowChoiceFrag);
				this.theQueryTextBox.AddFragment(this.sFrag3);
				this.theQueryTextBox.AddFragment(this.lowOfFrag);
				this.theQueryTextBox.AddFragment(this.lowDollarFrag);
				this.theQueryTextBox.AddFragment(this.lowFrag);
				this.theQueryTextBox.AddFragment(this.lowMWFrag);
				this.theQueryTextBox.AddFragment(this.sFrag4);				
				this.theQueryTextBox.AddFragment(this.highChoiceFrag);
				this.theQueryTextBox.AddFragment(this.sFrag5);
				this.theQueryTextBox.AddFragment(this.highOfFrag);
				this.theQueryTextBox.AddFragment(this.highDollarFrag);
				this.theQueryTextBox.AddFragment(this.highFrag);
				this.theQueryTextBox.AddFragment(this.highMWFrag);
				this.theQueryTextBox.AddFragment(this.sFrag6);
                this.theQueryTextBox.AddFragment(this.regionFrag);
				this.theQueryTextBox.AddFragment(this.sFrag7);
				this.theQueryTextBox.AddFragment(this.startFrag);
				this.theQueryTextBox.AddFragment(this.sFrag8);
				this.theQueryTextBox.AddFragment(this.endFrag);
				this.theQueryTextBox.AddFragment(this.sFrag9);
				this.theQueryTextBox.AddFragment(this.groupChoiceFrag);
				this.theQueryTextBox.AddFragment(this.sFrag10);
				this.theQueryTextBox.AddFragment(this.groupDollarFrag);
				this.theQueryTextBox.AddFragment(this.groupFrag);
				this.theQueryTextBox.AddFragment(this.groupMWFrag);
				this.theQueryTextBox.AddFragment(this.sFrag11);
			}

			// populate list boxes
            this.dtypeListBox.DataSource = AnalysisDataMapper.EnumMapList.Values;
            this.dtypeListBox.ValueMember = "Value";
            this.dtypeListBox.DisplayMember = "Singular";
            // The region list shows DisplayName and yields Name as its SelectedValue.
            // ResetInputForm then picks index 0, so rm.Region must hold at least one entry.
            this.regionListBox.DataSource = rm.Region;
            this.regionListBox.DisplayMember = "DisplayName";
            this.regionListBox.ValueMember = "Name";
            
			// finish off user interface with a "reset"
			this.ResetInputForm();
		}
	} // class PriceDurationControl
} // namespace lornelix.Plugins.Analysis.PriceDuration
