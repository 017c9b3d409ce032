/*
 * A Windows Forms control that presents a load-trends query as a clickable sentence. Each fragment
 * is either fixed text or a link to a list box or date picker. The constructor builds the pickers
 * and list boxes in code, adds the fragments in sentence order and binds the lists to enum maps.
 * It then sets defaults through ResetInputForm. When no loads are listed, the sentence is replaced
 * by one error fragment. GetInput and FillInputForm convert between the selected controls and an
 * LTInput.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using lornelix.Plugins;
using lornelix.Plugins.Analysis.Calculators;
using lornelix.Plugins.LoadProfiles;

namespace lornelix.Plugins.Analysis.LoadTrends

{
	/// <summary>
	/// Summary description for LoadTrendsControl.
	/// </summary>
	public class LoadTrendsControl : AnalyserControl
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Fixed words of the sentence. dataFrag is shown only for the raw period.
		/// </summary>
		private StringQueryFragment s1Frag, s2Frag, s3Frag, s4Frag, dataFrag; // used for the main bit of the query

		/// <summary>
		/// Link fragments, each tied to one of the list boxes below.
		/// </summary>
		private ControlQueryFragment periodFrag, statFrag, loadFrag;
		private lornelix.Plugins.Analysis.DateTimePickerQueryFragment startFrag, endFrag;

		private System.Windows.Forms.ListBox periodListBox, statListBox, loadListBox;
		private System.Windows.Forms.DateTimePicker startDateTimePicker, endDateTimePicker;
		private QueryTextBox theQueryTextBox;

		/// <summary>
		/// goodFrags is the full sentence and errorFrags holds only the no-loads message.
		/// setTheQueryTextBoxContents switches between them.
		/// </summary>
		private FragmentList goodFrags, errorFrags; // used to display errors

		private StringQueryFragment errorFrag;

		public LoadTrendsControl()
			: base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Hide();
			// These pickers and list boxes are not built by InitializeComponent. They must exist
			// before the fragments below wrap them.
			this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.loadListBox = new System.Windows.Forms.ListBox();
			this.statListBox = new System.Windows.Forms.ListBox();
			this.periodListBox = new System.Windows.Forms.ListBox();

			this.endDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
			this.endDateTimePicker.Format = DateTimePickerFormat.Custom;
			this.endDateTimePicker.Name = "endDateTimePicker";
			this.endDateTimePicker.Size = new System.Drawing.Size(136, 20);
			this.endDateTimePicker.TabIndex = 19;
			//
			// startDateTimePicker
			//
			this.startDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
			this.startDateTimePicker.Format = DateTimePickerFormat.Custom;
			this.startDateTimePicker.Name = "startDateTimePicker";
			this.startDateTimePicker.Size = new System.Drawing.Size(136, 20);
			this.startDateTimePicker.TabIndex = 18;
			//
			// loadListBox
			//
			this.loadListBox.Name = "loadListBox";
			this.loadListBox.Size = new System.Drawing.Size(120, 60);
			this.loadListBox.TabIndex = 16;
			//
			// statListBox
			//
			this.statListBox.Name = "statListBox";
			this.statListBox.Size = new System.Drawing.Size(120, 100);
			this.statListBox.TabIndex = 15;
			//
			// periodListBox
			//
			this.periodListBox.Name = "periodListBox";
			this.periodListBox.Size = new System.Drawing.Size(120, 100);
			this.periodListBox.TabIndex = 14;

			using (theQueryTextBox.SuspendRefresh())		// just stop the darned thing shifting everytime we change the contents
			{
				s1Frag = new StringQueryFragment("Show me the");
				theQueryTextBox.AddFragment(s1Frag);

				periodFrag = new ListBoxQueryFragment(periodListBox);
				theQueryTextBox.AddFragment(periodFrag);

				statFrag = new ListBoxQueryFragment(statListBox);
				statFrag.Visible = false;
				theQueryTextBox.AddFragment(statFrag);

				dataFrag = new StringQueryFragment("data");
				theQueryTextBox.AddFragment(dataFrag);

				s2Frag = new StringQueryFragment("for");
				theQueryTextBox.AddFragment(s2Frag);

				loadFrag = new ListBoxQueryFragment(loadListBox);
				theQueryTextBox.AddFragment(loadFrag);

				s3Frag = new StringQueryFragment("between");
				theQueryTextBox.AddFragment(s3Frag);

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
			// Captured after every fragment has been added, so the whole sentence can be restored
			// later.
			goodFrags = theQueryTextBox.Fragments;

			errorFrags = new FragmentList();
			errorFrag = new StringQueryFragment("Please define one or more loads using the Tools menu.");
			errorFrags.Add(errorFrag);

			// With ValueMember "Value", SelectedValue returns the enum itself, which GetInput and
			// FillInputForm cast directly.
			periodListBox.DataSource = AnalysisPeriodMapper.EnumMapList.Values;
			periodListBox.ValueMember = "Value";
			periodListBox.DisplayMember = "Adjective";

			statListBox.DataSource = StatisticMapper.EnumMapList.Values;
			statListBox.ValueMember = "Value";
			statListBox.DisplayMember = "Plural";

			// Only DisplayMember is set here. GetInput casts SelectedItem to Load, so the items
			// must be Load objects.
			loadListBox.DisplayMember = "LoadId";

			// The period handler is attached after the lists are bound. ResetInputForm then picks
			// the defaults.
			periodListBox.SelectedIndexChanged += new System.EventHandler(periodListBox_SelectedIndexChanged);

			ResetInputForm();
		}

		public override void FillInputForm(AnalysisInput ai)
		{
			// Any input other than an LTInput throws on this cast.
			LTInput ltin = (LTInput)ai;

			// Period is set before statistic because a change of period can run the handler, which
			// forces TOTAL for RAW. The saved statistic is then applied after it.
			periodListBox.SelectedValue = ltin.Period;
			statListBox.SelectedValue = ltin.Statistic;
			loadListBox.SelectedItem = ltin.Load;
			startDateTimePicker.Value = ltin.StartDate;
			endDateTimePicker.Value = ltin.EndDate;
		}

		public override void ResetInputForm()
		{
			// Restores the sentence fragments, or the error text when no loads are listed, before
			// defaults are picked.
			setTheQueryTextBoxContents();
			periodListBox.SelectedValue = AnalysisPeriodType.RAW;
			statListBox.SelectedValue = StatisticType.TOTAL;
			if (loadListBox.Items.Count > 0)
			{
				// The first load is selected only when one exists. With none, the error sentence
				// is shown instead.
				loadListBox.SelectedIndex = 0;
			}

			DateTime today = DateTime.Today;

			// The default range runs from midnight today to midnight tomorrow, one day.
			startDateTimePicker.Value = today;
			endDateTimePicker.Value = today.AddDays(1);
		}

		public override AnalysisInput GetInput()
		{
			DateTime sd = startDateTimePicker.Value;
			DateTime ed = endDateTimePicker.Value;

			// correct obvious user errors
			if (sd > ed)
			{ // swap them around
				DateTime swapDate = sd;
				sd = ed;
				ed = swapDate;
			}

			// SelectedItem is cast to Load and the list values are cast to their enums.
			Load l = (Load)loadListBox.SelectedItem;
			AnalysisPeriodType p = (AnalysisPeriodType)periodListBox.SelectedValue;
			StatisticType s = (StatisticType)statListBox.SelectedValue;
			string setName = l.LoadId + "-" + p.ToString() + "-" + "-" + s.ToString() + "-" + sd.ToString() + "-" + ed.ToString();

			return new LTInput(sd, ed, l, p, s);
		}

		/// <summary>
		///Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.theQueryTextBox = new lornelix.Plugins.Analysis.QueryTextBox();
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
			this.theQueryTextBox.Size = new System.Drawing.Size(432, 160);
			this.theQueryTextBox.TabIndex = 0;
			this.theQueryTextBox.Text = "";
			this.theQueryTextBox.QueryLinkClicked += new QueryLinkClickedEventHandler(this.theQueryTextBox_QueryLinkClicked);
			//
			// LoadTrendsControl
			//
			this.Controls.Add(this.theQueryTextBox);
			this.Name = "LoadTrendsControl";
			this.Size = new System.Drawing.Size(432, 160);
			this.ResumeLayout(false);

		}
		#endregion

		private void setTheQueryTextBoxContents()
		{
			// With no loads the sentence is replaced by the single error fragment.
			if (loadListBox.Items.Count == 0)
				theQueryTextBox.Fragments = errorFrags;
			else
				theQueryTextBox.Fragments = goodFrags;
		}

		#region UI Event Handling
		private void periodListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedValue is the bound enum value, as set up by ValueMember in the constructor.
			AnalysisPeriodType p = (AnalysisPeriodType)periodListBox.SelectedValue;

			// For RAW the sentence shows the word "data" and hides the statistic, resetting it to
			// TOTAL. Other periods show the statistic link in place of "data".
			if (p == AnalysisPeriodType.RAW)
			{
				statFrag.Visible = false;
				statListBox.SelectedValue = StatisticType.TOTAL;
				dataFrag.Visible = true;
			}
			else
			{
				statFrag.Visible = true;
				dataFrag.Visible = false;
			}
		}
		private void theQueryTextBox_QueryLinkClicked(object sender, QueryLinkClickedEventArgs e)
		{
			// Clicking a link opens that fragment's popup at the click position.
			e.Fragment.Popup(e.Location);
		}
		#endregion
	}
}
