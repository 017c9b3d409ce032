namespace lornelix.Plugins.Analysis.WidgetCost
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;

	using lornelix.Plugins.LoadProfiles;

	/// <summary>
	/// This class is a UserControl that a user can manipulate to both get and view input
	/// to the WCAnalyser.
	/// </summary>
	public class WidgetCostControl : AnalyserControl
	{
		private DataView loadView;

		#region winforms members
		private System.ComponentModel.IContainer components;
		private ListBox widgetListBox;
		private DateTimePicker endDateTimePicker;
		private DateTimePicker startDateTimePicker;
		private ListBox loadListBox;
		// now the bits for the query thing
		private StringQueryFragment sFrag1;
		private StringQueryFragment sFrag2;
		private StringQueryFragment sFrag3;
		private StringQueryFragment sFrag4;
		private StringQueryFragment sFrag5;
		private StringQueryFragment sFrag6;
		private StringQueryFragment sFrag7;
		private StringQueryFragment widgetStringFrag;
		private NumericUpDownQueryFragment numWidgetsFrag;
		private NumericUpDown widgetsNumericUpDown;
		private ListBoxQueryFragment widgetFrag;
		private ListBoxQueryFragment loadFrag;
		private DateTimePickerQueryFragment startFrag;
		private DateTimePickerQueryFragment endFrag;
		private QueryTextBox theQueryTextBox;
		private FragmentList goodFrags;
		private FragmentList errorFrags;
		private StringQueryFragment errorFrag;

		#region void InitializeComponent()
		private void InitializeComponent()
		{
			theQueryTextBox = new QueryTextBox();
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
			this.theQueryTextBox.Size = new System.Drawing.Size(432, 88);
			this.theQueryTextBox.TabIndex = 44;
			this.theQueryTextBox.Text = "";
			this.theQueryTextBox.QueryLinkClicked += new QueryLinkClickedEventHandler(this.theQueryTextBox_QueryLinkClicked);
			// 
			// WidgetCostControl
			// 
			this.Controls.Add(this.theQueryTextBox);
			this.Name = "WidgetCostControl";
			this.Size = new System.Drawing.Size(432, 88);
			((System.ComponentModel.ISupportInitialize)(this.rm)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		public WidgetCostControl()
		{
			// This call is required by the Win Form Designer.
			InitializeComponent();
			// Starts hidden, so whatever hosts the control must show it.
			this.Hide();

			// stop the compiler from warning me
			widgetListBox = new ListBox();
			endDateTimePicker = new DateTimePicker();
			startDateTimePicker = new DateTimePicker();
			loadListBox = new ListBox();
			widgetsNumericUpDown = new NumericUpDown();

			// we need to reset the list box colours after the designer has finished with them
			this.widgetListBox.BackColor = SystemColors.Window;
			// 
			// widgetListBox
			// 
			this.widgetListBox.Name = "widgetListBox";
			this.widgetListBox.Size = new System.Drawing.Size(100, 50);
			// 
			// endDateTimePicker
			// 
			this.endDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
			this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.endDateTimePicker.Location = new System.Drawing.Point(248, 32);
			this.endDateTimePicker.Name = "endDateTimePicker";
			this.endDateTimePicker.Size = new System.Drawing.Size(144, 20);
			// 
			// startDateTimePicker
			// 
			this.startDateTimePicker.CustomFormat = "dd MMM yyyy hh:mm tt";
			this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.startDateTimePicker.Location = new System.Drawing.Point(56, 32);
			this.startDateTimePicker.Name = "startDateTimePicker";
			this.startDateTimePicker.Size = new System.Drawing.Size(144, 20);

			// end of changes after InitializeComponent()

			this.loadListBox.Name = "loadListBox";
			this.loadListBox.Size = new System.Drawing.Size(104, 50);
			// 
			// widgetsNumericUpDown
			// 
			this.widgetsNumericUpDown.Location = new System.Drawing.Point(88, 8);
			// This 999 limit is raised to int.MaxValue further down, so a maximum set here has no
			// lasting effect.
			this.widgetsNumericUpDown.Maximum = new decimal(new int[] {
																		  999,
																		  0,
																		  0,
																		  0});
			this.widgetsNumericUpDown.Name = "widgetsNumericUpDown";
			this.widgetsNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.widgetsNumericUpDown.Size = new System.Drawing.Size(80, 20);
			sFrag1 = new StringQueryFragment("If we produced");
			sFrag2 = new StringQueryFragment("units of");
			sFrag3 = new StringQueryFragment("on");
			sFrag4 = new StringQueryFragment("between");
			sFrag5 = new StringQueryFragment("and");
			sFrag6 = new StringQueryFragment("please calculate the cumulative cost per");
			sFrag7 = new StringQueryFragment(".");
			// Starts empty. widgetFrag_TextChanged copies the selected unit type into it so the
			// end of the sentence names the same unit.
			widgetStringFrag = new StringQueryFragment("");
			numWidgetsFrag = new NumericUpDownQueryFragment(this.widgetsNumericUpDown);
			widgetFrag = new ListBoxQueryFragment(this.widgetListBox);
			loadFrag = new ListBoxQueryFragment(this.loadListBox);
			startFrag = new DateTimePickerQueryFragment(this.startDateTimePicker);
			endFrag = new DateTimePickerQueryFragment(this.endDateTimePicker);
			// watch for widget frag changes
			this.widgetFrag.TextChanged += new QueryFragmentTextChangedEventHandler(widgetFrag_TextChanged);

			// add the widget string to the query box (so we can keep it updated - we can't change the list ourselves)
			// we need to suspend refreshing of the text box when we reset so the selected values are not reset
			using (theQueryTextBox.SuspendRefresh())
			{
				theQueryTextBox.AddFragment(sFrag1);
				theQueryTextBox.AddFragment(numWidgetsFrag);
				theQueryTextBox.AddFragment(sFrag2);
				theQueryTextBox.AddFragment(widgetFrag);
				theQueryTextBox.AddFragment(sFrag3);
				theQueryTextBox.AddFragment(loadFrag);
				theQueryTextBox.AddFragment(sFrag4);
				theQueryTextBox.AddFragment(startFrag);
				theQueryTextBox.AddFragment(sFrag5);
				theQueryTextBox.AddFragment(endFrag);
				theQueryTextBox.AddFragment(sFrag6);
				theQueryTextBox.AddFragment(widgetStringFrag);
				theQueryTextBox.AddFragment(sFrag7);
			}
			// Keeps the normal fragment list so it can be swapped with errorFrags when no loads or
			// units are defined.
			goodFrags = theQueryTextBox.Fragments;

			// create the error QueryFragments
			errorFrags = new FragmentList();
			errorFrag = new StringQueryFragment("Please define one or more loads and production units by using the Tools and Configuration menus.");
			errorFrags.Add(errorFrag);

			// create the data view
			loadView = new DataView(ProductionDataAccess.Data.Production);
			// register for changes to the data
			ProductionDataAccess.Data.Production.ProductionRowChanged += new ProductionData.ProductionRowChangeEventHandler(Production_ProductionRowChanged);

			// set up the widgets list box
			this.widgetListBox.DataSource = ProductionDataAccess.Data.Widget;
			ProductionDataAccess.Data.Widget.WidgetRowChanged += new ProductionData.WidgetRowChangeEventHandler(Widget_WidgetRowChanged);
			this.widgetListBox.ValueMember = "Name";
			this.widgetListBox.DisplayMember = "Name";

			// set up the loads list box
			this.loadListBox.DataSource = this.loadView;
			this.loadListBox.ValueMember = "Load";
			this.loadListBox.DisplayMember = "Load";

			// the widgets num up down control maximum is 999, so adjust it to int max
			this.widgetsNumericUpDown.Maximum = new Decimal(int.MaxValue);

			// wire it up to the load data view (filter)
			this.widgetListBox.SelectedIndexChanged += new EventHandler(widgetListBox_SelectedIndexChanged);

			// reset the input!
			ResetInputForm();
		}

		#region AnalyserControl members
		public override void FillInputForm(AnalysisInput ai)
		{
			WCInput wi = (WCInput)ai;
			// A count below the control's Minimum or above its Maximum throws
			// ArgumentOutOfRangeException.
			this.widgetsNumericUpDown.Value = wi.NumWidgets;
			this.widgetListBox.SelectedItem = wi.WidgetType;
			this.loadListBox.SelectedItem = wi.Load;
			this.startDateTimePicker.Value = wi.StartDate;
			this.endDateTimePicker.Value = wi.EndDate;
		}

		public override void ResetInputForm()
		{
			setTheQueryTextBoxContents();
			this.widgetsNumericUpDown.Value = 5;
			this.startDateTimePicker.Value = DateTime.Today;
			this.endDateTimePicker.Value = DateTime.Today.AddDays(1);
			if (this.widgetListBox.Items.Count > 0)
				this.widgetListBox.SelectedIndex = 0;
		}

		public override AnalysisInput GetInput()
		{
			DateTime startDate = startDateTimePicker.Value;
			DateTime endDate = endDateTimePicker.Value;
			string widgetType = null;
			lornelix.Plugins.LoadProfiles.Load l = null;
			try
			{
				// If nothing is selected, SelectedValue is null and ToString throws. The catch
				// turns that into a prompt to the user and a null return.
				widgetType = widgetListBox.SelectedValue.ToString();
				string loadId = loadListBox.SelectedValue.ToString();
				// The load is built from the listed load of that name; one not found gives a null
				// Load.
				l = LoadProfilesData.buildLoad(LoadProfilesData.Loads.LoadDetails.Rows.IndexOf(LoadProfilesData.Loads.LoadDetails.FindByLoad_Name(loadId)));
            }
			catch (Exception)
			{
				MessageBox.Show(this.FindForm(), "Please select values for the type of widget and the plant." + Environment.NewLine + "If no widgets or plants have been defined, please define them by going to Configuration->Analysis on the menu.");
				return null;
			}
            int numWidgets = (int)widgetsNumericUpDown.Value;
			return new WCInput(startDate,endDate,l,numWidgets,widgetType);
        }
        #endregion

        #region void Dispose(bool disposing)
        protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
#endregion

#region private methods
		private void setTheQueryTextBoxContents()
		{
		}

		private void widgetListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// While the list is rebound nothing is selected, so there is no unit to filter by.
			if (this.widgetListBox.SelectedValue == null)
				return;

			// stop updating the load list box or else it overwrites the selected values in it
			loadListBox.BindingContext[loadView].SuspendBinding();

			string widgetType = this.widgetListBox.SelectedValue.ToString();
			// Single quotes are doubled so that unit names containing an apostrophe still form a
			// valid RowFilter expression.
			loadView.RowFilter = "Widget = '" + widgetType.Replace("'", "''") + "'";

			loadListBox.BindingContext[loadView].ResumeBinding();

			if (this.loadListBox.Items.Count > 0)
				this.loadListBox.SelectedIndex = 0;
		}

		private void widgetFrag_TextChanged(object sender, QueryFragmentTextChangedEventArgs e)
		{
			widgetStringFrag.Text = widgetFrag.Text;
		}

		private void theQueryTextBox_QueryLinkClicked(object sender, QueryLinkClickedEventArgs e)
		{
			e.Fragment.Popup(e.Location);
		}

		private void Widget_WidgetRowChanged(object sender, ProductionData.WidgetRowChangeEvent e)
		{
			// if the widgets change, refresh our widget query frag
			setTheQueryTextBoxContents();
		}

		private void Production_ProductionRowChanged(object sender, ProductionData.ProductionRowChangeEvent e)
		{
			// Setting DataSource to null and back forces the lists to rebind after a production
			// row changes. The member names are set again after rebinding.
			loadListBox.DataSource = null;
			loadListBox.DataSource = loadView;
			loadListBox.DisplayMember = "Load";
			loadListBox.ValueMember = "Load";
			widgetListBox.DataSource = null;
			widgetListBox.DataSource = ProductionDataAccess.Data.Widget;
			widgetListBox.ValueMember = "Name";
			widgetListBox.DisplayMember = "Name";

			setTheQueryTextBoxContents();
		}
	}
#endregion
}
