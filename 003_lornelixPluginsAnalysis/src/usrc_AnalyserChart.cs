using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Steema.TeeChart.Styles;

namespace lornelix.Plugins.Analysis
{
    /// <summary>
    /// Chart control that can show its series either as a chart or as a table.
    /// </summary>
    public partial class usrc_AnalyserChart : System.Windows.Forms.UserControl
    {
        #region Vars
        private readonly Serilog.ILogger _logger = Serilog.Log.ForContext<usrc_AnalyserChart>();
        private ToolBarButton btnTableView = new ToolBarButton();
        private ToolBarButton btnChartView = new ToolBarButton();

        /// <summary>
        /// Remembers the last listed series so that RefreshSeriesList can reselect the same Series
        /// object after the combobox is rebuilt.
        /// </summary>
        private Series _seSelected;
        #endregion Vars

        #region CONSTRUCTOR
        public usrc_AnalyserChart()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            // Only the Commander's buttons 8 to 11 are kept, followed by the two view buttons.
            // This gives the new order 0 Close, 1 Export, 2 Copy, 3 Print Preview, 4 Table, 5
            // Chart. The lines below rely on these indices, so reordering this array breaks them.
            this.chtcommToolbar.Buttons = new System.Windows.Forms.ToolBarButton[] {
                                                                                         this.chtcommToolbar.Buttons[8], 	// Close
                                                                                         this.chtcommToolbar.Buttons[9], 	// Export
                                                                                         this.chtcommToolbar.Buttons[10],	// Copy To Clipboard
                                                                                         this.chtcommToolbar.Buttons[11],	// Print Preview
                                                                                         this.btnTableView,
                                                                                         this.btnChartView
                                                                                         
                                                                                     };
            this.chtcommToolbar.Buttons[2].ToolTipText = "Copy to clipboard";		// Change this button ToolTipText.

            this.btnChartView.ToolTipText = "View the Data in Chart Form";
            this.btnTableView.ToolTipText = "View the Data in Tabulated Form";

            // The two images are appended to the Commander's own list. ImageIndex 10 and 11 below
            // only point at them if that list held exactly ten images before these calls.
            this.chtcommToolbar.ImageList.Images.Add(this.imglButtons.Images[0]);
			this.chtcommToolbar.ImageList.Images.Add(this.imglButtons.Images[1]);

            this.chtcommToolbar.Buttons[4].ImageIndex = 10;	// View Data in Tabulated Form
			this.chtcommToolbar.Buttons[5].ImageIndex = 11;	// View Chart


			// Chart view starts pushed because the designer shows chtMain and hides pnlTableView.
			this.btnTableView.Pushed = false;
			this.btnChartView.Pushed = true;
			
			// Create the additional info lines in the Chart
			this.chtMain.SubHeader.Text = string.Format("Created by {0} on {1}.", SystemInformation.UserName, DateTime.Now.ToString("ddd, dd/MM/yyyy HH:mm") + " (PC Time)" );
			this.chtMain.SubHeader.Font.Italic = true;
			this.chtMain.SubHeader.Font.Size = 10;
			this.chtMain.SubHeader.Color = Color.FromArgb(169, 169, 169);			
			this.chtMain.SubHeader.Visible = true;
		
		}
        #endregion CONSTRUCTOR

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    // components owns chartEditor and imglButtons.
                    components.Dispose();
                }				
            }
            base.Dispose( disposing );
        }
        #region Event Handlers
        /// <summary>
        /// Re-populates the combobox with the series currently displayed on the Chart.  This is called after
        /// a Chart Import.
        /// </summary>
        public void RefreshSeriesList()
        {
            // Reset combobox items
            this.cmbSeriesSelect.Items.Clear();
            foreach( Series s in this.chtMain.Series )
            {
                this.cmbSeriesSelect.Items.Add(s);
            }

            // If the previous series is no longer on the chart, or none was chosen yet,
            // SelectedItem stays null and the first series is used instead.
            this.cmbSeriesSelect.SelectedItem = this._seSelected;
            if (this.cmbSeriesSelect.SelectedItem == null)
            {
                if (this.cmbSeriesSelect.Items.Count > 0 )
                {
                    this.cmbSeriesSelect.SelectedIndex = 0;
                    // The handler never reads sender or e, so passing null is accepted.
                    cmbSeriesSelect_SelectedIndexChanged(null, null);
                }
                else
                    this.dgridDataTable.DataSource = null;
            }

        }

        private void cmbSeriesSelect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Any failure, including an empty selection, is only logged and the grid keeps
            // whatever it showed before.
            try
            {
                // Grab the currently selected Series
                this._seSelected = (Series)this.cmbSeriesSelect.SelectedItem;

                // check to see if the series got a datasource set for it - if not, grab the 
                // underlying dataset, or do the standard XvalueYvalue stuff
                if (_seSelected.DataSource != null )
                {
                    // A bound series shows its own source, and the return skips the value-list
                    // conversion.
                    dgridDataTable.DataSource = _seSelected.DataSource;
                    return;
                }

                // Grab both XValues and Yvalues
                ValueList XVals = this._seSelected.XValues;
                ValueList YVals = this._seSelected.YValues;

                // Catches the count mismatch thrown by ConvertValueListsToDataTable, which leaves
                // the grid unchanged.
                try
                {
                    // Convert both valuelists into a datatable dataset interconvert the value lists into 
                    // a tablestorage locally
                    DataTable dt = ConvertValueListsToDataTable(XVals, YVals);

                    // DataSource the Grid with the dataset
                    dgridDataTable.DataSource = dt;
                }
                catch (ArgumentException ex)
                {
                    _logger.Error( ex, "Exception caught");
                }
            }
            catch (Exception ex)
            {
                _logger.Error( ex, "Exception caught");
            }
        }

        private void chtcommCommander_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            try
            {
                if (e.Button == this.btnTableView)
                {
                    // The list is rebuilt before the table is shown so it includes series added
                    // since the last visit.
                    this.RefreshSeriesList();
                    this.pnlTableView.Visible = true;
                    this.chtMain.Visible = false;
                    this.btnTableView.Pushed = true;
                    this.btnChartView.Pushed = false;
                }
                else if (e.Button == this.btnChartView)
                {
                    // Both views fill the same area, so exactly one is visible and the pushed
                    // states mirror that.
                    this.pnlTableView.Visible = false;
                    this.chtMain.Visible = true;
                    this.btnTableView.Pushed = false;
                    this.btnChartView.Pushed = true;
                }

            }
            catch (Exception ex)
            {
                _logger.Error( ex, "Exception caught");
            }
        }


		private void editChart_Button_Click(object sender, EventArgs e)
		{
            try
            {
                this.chtMain.ShowEditor();   
            }
			catch (Exception ex)
			{
                _logger.Error( ex, "Exception caught");
			}
		}
        public void EnableDisplayButtons(bool enable)
        {
            // This disables the whole toolbar, including the view toggles.
            this.chtcommToolbar.Enabled = enable;
        }
        #endregion Event Handlers

        #region Private functions
        private DataTable ConvertValueListsToDataTable(ValueList XVals, ValueList YVals)
        {
            // Create a new datatabel
            DataTable ReturnTable = new DataTable();

            // Add each of the columns required
            ReturnTable.Columns.Add(new DataColumn("XValue"));
            // These column names must match the MappingName of the grid column styles.
            ReturnTable.Columns.Add(new DataColumn("YValue"));

            // make sure we have the right number of valuesin both valueslist - otherwise we mess up.
            if (XVals.Count == YVals.Count)
            {
                // For example, 3 X values and 3 Y values give 3 rows. Empty lists give a table
                // with columns and no rows.
                for (int i = 0; i < XVals.Count; i++)
                {
                    // add a row for each XVal/Yval pair
                    ReturnTable.Rows.Add(new object[] { XVals[i], YVals[i]});
                }
                return ReturnTable;
            }

            throw new ArgumentException("The argument YVals was not the same size as the argument XVals, could not convert to DataTable.");
        }

        #endregion Private functions

    }
}
