/*
 * Presents the analysis question as a sentence of text and clickable fragments: a trading period
 * picker, a region list, and a choice to include or disregard high sensitivities. Clicking a
 * fragment link pops up its editor. GetInput turns the current choices into a PVInput whose window
 * runs two days back from the chosen period. FillInputForm restores choices from a PVInput, and
 * ResetInputForm sets the defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis.PredispatchVariance
{
	public class PVControl : AnalyserControl
	{
		private System.ComponentModel.IContainer components;
		private StringQueryFragment sFrag1;
		private StringQueryFragment sFrag2;
		private StringQueryFragment sFrag3;
		private StringQueryFragment sFrag4;

		private DateTimePickerQueryFragment periodFrag;
		private ListBoxQueryFragment regionFrag;
		private ListBoxQueryFragment highSensitivitiesFrag;

		private DateTimePicker periodDateTimePicker;
		private ListBox regionListBox;
		private ListBox highSensitivitiesListBox;
		private QueryTextBox theQueryTextBox;

		/// <summary>
		/// InitializeComponent must run first, because it creates theQueryTextBox that the
		/// fragments are added to.
		/// </summary>
		public PVControl()
		{
			InitializeComponent();

			regionListBox = new ListBox();
			highSensitivitiesListBox = new ListBox();

			periodDateTimePicker = new DateTimePicker();
			periodDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
			periodDateTimePicker.Format = DateTimePickerFormat.Custom;
			periodDateTimePicker.Location = new Point(192, 32);
			periodDateTimePicker.Name = "startDateTimePicker";
			periodDateTimePicker.Size = new Size(144, 20);

			sFrag1 = new StringQueryFragment("How has the Predispatch Price for trading period");
			sFrag2 = new StringQueryFragment("in");
			sFrag3 = new StringQueryFragment("varied over successive predispatch runs?");
			sFrag4 = new StringQueryFragment("non-standard predispatch sensitivities (+-500 and beyond).");

			regionFrag = new ListBoxQueryFragment(regionListBox);
			highSensitivitiesFrag = new ListBoxQueryFragment(highSensitivitiesListBox);

			periodFrag = new DateTimePickerQueryFragment(periodDateTimePicker);

			// The fragments are added in this order to form the question sentence, so reordering
			// them changes the text shown.
			using (theQueryTextBox.SuspendRefresh())
			{
				theQueryTextBox.AddFragment(sFrag1);
				theQueryTextBox.AddFragment(periodFrag);
				theQueryTextBox.AddFragment(sFrag2);
				theQueryTextBox.AddFragment(regionFrag);
				theQueryTextBox.AddFragment(sFrag3);
				theQueryTextBox.AddFragment(highSensitivitiesFrag);
				theQueryTextBox.AddFragment(sFrag4);
			}

			// Name is the value that GetInput reads and FillInputForm sets, and DisplayName is the
			// text shown.
			regionListBox.DataSource = rm.Region;
			regionListBox.DisplayMember = "DisplayName";
			regionListBox.ValueMember = "Name";

			// These item texts must match the strings compared in GetInput and FillInputForm.
			highSensitivitiesListBox.Items.Add("Disregard");
			highSensitivitiesListBox.Items.Add("Include");

			// Must follow the list setup, since it selects index 0 in both lists.
			ResetInputForm();

		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.theQueryTextBox = new QueryTextBox();
			this.SuspendLayout();
			// 
			// theQueryTextBox
			// 
			this.theQueryTextBox.BackColor = SystemColors.Control;
			this.theQueryTextBox.BorderStyle = BorderStyle.None;
			this.theQueryTextBox.Dock = DockStyle.Fill;
			this.theQueryTextBox.Font = new Font("Microsoft Sans Serif", 12F);
			this.theQueryTextBox.LinkColor = Color.Blue;
			this.theQueryTextBox.LinkFont = new Font("Microsoft Sans Serif", 12F, FontStyle.Underline);
			this.theQueryTextBox.Location = new Point(0, 0);
			this.theQueryTextBox.Name = "theQueryTextBox";
			this.theQueryTextBox.ReadOnly = true;
			this.theQueryTextBox.Size = new Size(432, 160);
			this.theQueryTextBox.TabIndex = 0;
			this.theQueryTextBox.Text = "";
			this.theQueryTextBox.QueryLinkClicked += new QueryLinkClickedEventHandler(this.theQueryTextBox_QueryLinkClicked);
			// 
			// PriceDurationControl
			// 
			this.Controls.Add(this.theQueryTextBox);
			this.Name = "PriceDurationControl";
			this.Size = new Size(432, 160);
			this.ResumeLayout(false);
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Gets the input
		/// </summary>
		public override AnalysisInput GetInput()
		{
			// Seconds and milliseconds are dropped. A pick of 14:30:45 gives an end of exactly
			// 14:30.
			DateTime dtpePeriodEnd = new DateTime(periodDateTimePicker.Value.Year, periodDateTimePicker.Value.Month, periodDateTimePicker.Value.Day, periodDateTimePicker.Value.Hour, periodDateTimePicker.Value.Minute, 0, 0);
			// The start is two days before the end, so an end of 14:30 gives a start at 14:30 two
			// days earlier.
			DateTime dtpePeriodStart = dtpePeriodEnd.AddDays(-2);
			string strRegion = regionListBox.SelectedValue.ToString();
			bool bIncludeHighSensitivities = false;
			if (highSensitivitiesListBox.SelectedItem.ToString() == "Include")
				bIncludeHighSensitivities = true;
			return new PVInput(dtpePeriodStart, dtpePeriodEnd, strRegion, bIncludeHighSensitivities);
		}

		public override void FillInputForm(AnalysisInput ai)
		{
			PVInput pvi = (PVInput)ai;
			regionListBox.SelectedValue = pvi.Region;
			// Only EndDate is restored, and GetInput always recomputes the start as two days
			// earlier, so any other span is not kept.
			periodDateTimePicker.Value = pvi.EndDate;
			if (pvi.IncludeHighSensitivities)
				highSensitivitiesListBox.SelectedItem = "Include";
			else
				highSensitivitiesListBox.SelectedItem = "Disregard";
		}

		public override void ResetInputForm()
		{
			regionListBox.SelectedIndex = 0;
			highSensitivitiesListBox.SelectedIndex = 0;
			DateTime dtCurrent = DateTime.Now;
			// Rounds the current time down to the half hour: 14:47 gives 14:30 and 14:12 gives
			// 14:00.
			if (dtCurrent.Minute >= 30)
				periodDateTimePicker.Value = new DateTime(dtCurrent.Year, dtCurrent.Month, dtCurrent.Day, dtCurrent.Hour, 30, 0, 0);
			else
				periodDateTimePicker.Value = new DateTime(dtCurrent.Year, dtCurrent.Month, dtCurrent.Day, dtCurrent.Hour, 0, 0, 0);
		}

		private void theQueryTextBox_QueryLinkClicked(object sender, QueryLinkClickedEventArgs e)
		{
			e.Fragment.Popup(e.Location);
		}

	}
}
