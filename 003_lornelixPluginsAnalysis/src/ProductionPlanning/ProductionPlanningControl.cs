/*
 * Turns the production planning question into a clickable sentence built from text and list
 * fragments, and turns the user's picks back into a PPInput. The constructor creates the list
 * boxes, wraps each one in a fragment and adds the fragments to theQueryTextBox in reading order.
 * A one-minute timer keeps the remaining-time fragment current. GetInput reads the selected values
 * into a PPInput covering now up to the remaining forecast time, and FillInputForm pushes a saved
 * PPInput back into the same controls. InitializeComponent must run before the constructor body,
 * because it creates theQueryTextBox and pdTimer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using lornelix.Plugins.LoadProfiles;
using System.Xml.Serialization;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;

namespace lornelix.Plugins.Analysis.ProductionPlanning
{
    /// <summary>
    /// A QueryAnalyserControl for ProductionPlanning.
    /// </summary>
    public class ProductionPlanningControl : AnalyserControl
    {
        #region Private members
        private IContainer components;
        private System.Windows.Forms.Timer pdTimer;

        private StringQueryFragment sFrag1;
        private StringQueryFragment sFrag2;
        private StringQueryFragment sFrag3;
        private StringQueryFragment sFrag4;
        private StringQueryFragment sFrag5;
        private StringQueryFragment sFrag6;
        private StringQueryFragment sFrag7;

        private StringQueryFragment timerFrag;

        private NumericUpDownQueryFragment numWidgetsFrag;
        private ListBoxQueryFragment widgetFrag;
        private ListBoxQueryFragment loadFrag;
        private QueryTextBox theQueryTextBox;
        private ListBoxQueryFragment contiguousFrag;
        private ListBoxQueryFragment pdSensitivityFrag;

        private FragmentList goodFrags;

        private FragmentList errorFrags;
        private StringQueryFragment errorFrag;

        private System.Windows.Forms.ListBox contiguousListBox;
        private System.Windows.Forms.ListBox widgetsListBox;
        private System.Windows.Forms.ListBox loadListBox;
        private System.Windows.Forms.NumericUpDown widgetsNumericUpDown;
        private System.Windows.Forms.ListBox pdSensitivityListBox;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public ProductionPlanningControl()
            : base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

            this.Hide();

            // initialise controls
            contiguousListBox = new ListBox();
            widgetsListBox = new ListBox();
            loadListBox = new ListBox();
            widgetsNumericUpDown = new NumericUpDown();
            pdSensitivityListBox = new ListBox();

            // Index 0 ("must") stands for a contiguous schedule and index 1 for a split one;
            // GetInput, FillInputForm and ResetInputForm all rely on this order.
            contiguousListBox.Items.AddRange(new object[] { "must", "need not" });
            contiguousListBox.Name = "contiguousListBox";
            contiguousListBox.Size = new System.Drawing.Size(120, 50);

            widgetsListBox.Name = "widgetsListBox";
            // Sized to show five rows at the list box's own item height.
            widgetsListBox.Size = new System.Drawing.Size(120, 5 * this.widgetsListBox.ItemHeight);

            loadListBox.Name = "loadListBox";
            loadListBox.Size = new System.Drawing.Size(120, 5 * this.loadListBox.ItemHeight);

            pdSensitivityListBox.Name = "pdSensitivityListBox";
            pdSensitivityListBox.Size = new System.Drawing.Size(500, 10 * this.pdSensitivityListBox.ItemHeight);

            widgetsNumericUpDown.Name = "widgetsNumericUpDown";
            widgetsNumericUpDown.Size = new System.Drawing.Size(56, 20);
            // A minimum of 1 means GetInput never builds an input for zero units.
            widgetsNumericUpDown.Minimum = 1;
            widgetsNumericUpDown.Increment = 1;
            widgetsNumericUpDown.TextAlign = HorizontalAlignment.Right;

            #region QueryFragments
            sFrag1 = new StringQueryFragment("Please tell me when would be the least-cost time in the next");
            sFrag2 = new StringQueryFragment("when I can schedule production of");
            sFrag3 = new StringQueryFragment("on");
            sFrag4 = new StringQueryFragment(". Production");
            sFrag5 = new StringQueryFragment("be scheduled as a single block.");
            sFrag6 = new StringQueryFragment("Assume the");
            sFrag7 = new StringQueryFragment("predispatch run.");

            // Starts empty and is filled with the remaining forecast time by ResetInputForm,
            // FillInputForm and each timer tick.
            timerFrag = new StringQueryFragment("");

            numWidgetsFrag = new NumericUpDownQueryFragment(widgetsNumericUpDown);
            widgetFrag = new ListBoxQueryFragment(widgetsListBox);
            loadFrag = new ListBoxQueryFragment(loadListBox);
            contiguousFrag = new ListBoxQueryFragment(contiguousListBox);
            pdSensitivityFrag = new ListBoxQueryFragment(pdSensitivityListBox);

            // The order of AddFragment calls is the word order of the displayed sentence, so
            // timerFrag must stay between sFrag1 and sFrag2 for the time to read inside the
            // question.
            using (theQueryTextBox.SuspendRefresh())
            {
                theQueryTextBox.AddFragment(sFrag1);
                theQueryTextBox.AddFragment(timerFrag);
                theQueryTextBox.AddFragment(sFrag2);
                theQueryTextBox.AddFragment(numWidgetsFrag);
                theQueryTextBox.AddFragment(widgetFrag);
                theQueryTextBox.AddFragment(sFrag3);
                theQueryTextBox.AddFragment(loadFrag);
                theQueryTextBox.AddFragment(sFrag4);
                theQueryTextBox.AddFragment(contiguousFrag);
                theQueryTextBox.AddFragment(sFrag5);
                theQueryTextBox.AddFragment(sFrag6);
                theQueryTextBox.AddFragment(pdSensitivityFrag);
                theQueryTextBox.AddFragment(sFrag7);
            }
            // Keeps the list of fragments that make up the working query sentence.
            goodFrags = theQueryTextBox.Fragments;

            errorFrags = new FragmentList();
            errorFrag = new StringQueryFragment("Please define one or more loads and production units by using the Tools and Configuration menus.");
            errorFrags.Add(errorFrag);
            #endregion

            // initialise the item list
            pdSensitivityListBox.DataSource = ProductionPlanningMapper.EnumMapList.Values;
            pdSensitivityListBox.ValueMember = "Value";
            pdSensitivityListBox.DisplayMember = "Singular";

            // load the timer
            pdTimer.Start();

            // prepopulate the lists with data and query fragments
            widgetsListBox.DataSource = ProductionDataAccess.Data.Widget;
            // Edits to widget rows call Widget_WidgetRowChanged.
            ProductionDataAccess.Data.Widget.WidgetRowChanged += new ProductionData.WidgetRowChangeEventHandler(Widget_WidgetRowChanged);
            // ValueMember "Name" makes SelectedValue the widget name string that GetInput stores
            // as the widget type and FillInputForm matches on.
            widgetsListBox.ValueMember = "Name";
            widgetsListBox.DisplayMember = "Name";

            loadListBox.DisplayMember = "LoadId";

            // initialise the queryfragments
            ResetInputForm();
        }

        #region Overrides
        /// <summary>
        /// Selects the saved widget type, count, load, scenario and contiguity, then recomputes the
        /// time label from the current clock rather than from the saved dates.
        /// </summary>
        public override void FillInputForm(AnalysisInput ai)
        {
            PPInput input = (PPInput)ai;
            // load the listboxes with saved data
            widgetsListBox.SelectedValue = input.WidgetType;
            widgetsNumericUpDown.Value = input.NumWidgets;
            loadListBox.SelectedItem = input.Load;
            pdSensitivityListBox.SelectedValue = input.PDScenario;

            contiguousListBox.SelectedIndex = (input.Contiguous ? 0 : 1);

            // reset time to use
            TimeSpan ts = NumPredispatchHours();
            this.timerFrag.Text = ts.Hours.ToString() + " hours and " + ts.Minutes.ToString() + " minutes";
        }

        public override void ResetInputForm()
        {
            // prepopulate the lists with data and query fragments
            setTheQueryTextBoxContents();

            // reset time to use
            TimeSpan ts = NumPredispatchHours();
            // Unlike FillInputForm, this uses FormatTimerString, which includes a days part when
            // the span is a day or longer.
            this.timerFrag.Text = FormatTimerString(ts);

            // Defaults to a contiguous schedule of five units.
            contiguousListBox.SelectedIndex = 0;
            widgetsNumericUpDown.Value = 5;
        }

        /// <summary>
        /// The planning window always starts at the moment of the call and ends after
        /// NumPredispatchHours, so the same selections give a different window each time.
        /// </summary>
        public override AnalysisInput GetInput()
        {
            // create a PPInput from the data in the controls on the form
            DateTime startTime = DateTime.Now;
            DateTime endTime = startTime + NumPredispatchHours();
            Load l = (Load)(loadListBox.SelectedItem);
            ProductionPlanningType predType = (ProductionPlanningType)pdSensitivityListBox.SelectedValue;
            int numWidgets = (int)widgetsNumericUpDown.Value;
            string widgetType = widgetsListBox.SelectedValue.ToString();
            // Index 0 is "must", meaning a contiguous block.
            bool contiguous = (contiguousListBox.SelectedIndex == 0 ? true : false);

            return new PPInput(startTime, endTime, numWidgets, widgetType, l, predType, contiguous);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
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

        #region Designer-generated stuff
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pdTimer = new System.Windows.Forms.Timer(this.components);
            this.theQueryTextBox = new QueryTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.rm)).BeginInit();
            this.SuspendLayout();
            // 
            // pdTimer
            // 
            this.pdTimer.Interval = 60000;
            this.pdTimer.Tick += new System.EventHandler(this.labelTimer_Tick);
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
            this.theQueryTextBox.Size = new System.Drawing.Size(432, 120);
            this.theQueryTextBox.TabIndex = 56;
            this.theQueryTextBox.Text = "";
            this.theQueryTextBox.QueryLinkClicked += new QueryLinkClickedEventHandler(this.theQueryTextBox_QueryLinkClicked);
            // 
            // ProductionPlanningControl
            // 
            this.Controls.Add(this.theQueryTextBox);
            this.Name = "ProductionPlanningControl";
            this.Size = new System.Drawing.Size(432, 120);
            ((System.ComponentModel.ISupportInitialize)(this.rm)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region UI stuff (timer ticks, query stuff)
        /// <summary>
        /// Refreshes the time label once per tick so the sentence tracks the shrinking forecast
        /// window.
        /// </summary>
        private void labelTimer_Tick(object sender, EventArgs e)
        {
            // test to see if it's time to move to the next predispatch cycle
            TimeSpan latestNumHours = NumPredispatchHours();
            timerFrag.Text = FormatTimerString(latestNumHours);
        }

        /// <summary>
        /// Returns 17 hours plus whatever remains of the 24 hours since the latest 11:00 run start,
        /// so the result always lies in the range (17, 41] hours.
        /// </summary>
        private TimeSpan NumPredispatchHours()
        {
            // A forecast run is taken to start at 11:00 and run 17 hours to the end of that trading
            // day at 04:00, then through the whole next trading day, so 41 hours in all. Before
            // 11:00 the run in force began yesterday at 11:00.
            TimeSpan pdLen = new TimeSpan(17, 0, 0);
            DateTime now = DateTime.Now;
            DateTime predispatch = new DateTime(now.Year, now.Month, now.Day, 11, 0, 0);

            // Before 11:00 the run in force started on the previous day, so the base moves back
            // one day.
            if (now.Hour < 11)
                predispatch = predispatch.AddDays(-1);

            TimeSpan have = now - predispatch;
            TimeSpan plannedTime = new TimeSpan(24, 0, 0);

            // At 14:30, have is 3:30, so the result is 17 + (24 − 3:30) = 37 hours 30 minutes; at
            // 09:00, have is 22 hours and the result is 19 hours.
            return pdLen.Add(plannedTime - have);
        }

        /// <summary>
        /// Builds text such as "1 day, 13 hours and 30 minutes" for 37:30, using singular words
        /// only when a count is exactly 1.
        /// </summary>
        private string FormatTimerString(TimeSpan ts)
        {
            string result;

            // get the right "x day, "
            switch (ts.Days)
            {
                // Spans under a day, such as 19:00, leave out the days part and give "19 hours and
                // 0 minutes".
                case 0:
                    result = "";
                    break;
                case 1:
                    result = "1 day, ";
                    break;
                default:
                    result = ts.Days.ToString() + " days, ";
                    break;
            }

            // sort out hours
            string hours = (ts.Hours == 1 ? "1 hour and " : ts.Hours.ToString() + " hours and ");

            // sort out minutes
            string minutes = (ts.Minutes == 1 ? "1 minute" : ts.Minutes.ToString() + " minutes");

            return result + hours + minutes;
        }

        private void setTheQueryTextBoxContents()
        {
        }

        /// <summary>
        /// Event handler for clicking on query text links
        /// </summary>
        private void theQueryTextBox_QueryLinkClicked(object sender, QueryLinkClickedEventArgs e)
        {
            // Opens the clicked fragment's chooser at the click position so the user can change
            // that part of the sentence.
            e.Fragment.Popup(e.Location);
        }
        #endregion

        #region Refreshing of data from Data access
        /// <summary>
        /// Fires on any change to a widget row and calls setTheQueryTextBoxContents.
        /// </summary>
        private void Widget_WidgetRowChanged(object sender, ProductionData.WidgetRowChangeEvent e)
        {
            this.setTheQueryTextBoxContents();
        }
        #endregion

    }
}
