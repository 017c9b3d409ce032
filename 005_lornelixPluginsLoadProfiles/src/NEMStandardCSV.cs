using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace lornelix.Plugins.LoadProfiles
{
	/// <summary>
	/// Summary description for NEMStandardCSV.
	/// </summary>
	public class NEMStandardCSV : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGrid dgNEMSeries;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label lblInfomation;
		private System.Data.DataSet CSVData;
		private System.Windows.Forms.ComboBox cmbSeries;
		private LoadProfileInput load;
		private bool newLoad;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// newl selects the reader overload. The overload that takes lpi is given the existing
		/// load, and the message below tells the user only series in that load's units are listed.
		/// Read exceptions are rethrown so the caller can report them.
		/// </summary>
		public NEMStandardCSV(LoadProfileInput lpi, bool newl)
		{
			//
			// Required for Windows Form Designer support
			//
			newLoad = newl;
			InitializeComponent();
			if(newl)
			{
				try
				{
					CSVData = CSVImportedLoad.readNEM12CSVFile(lpi.CSVFilename);
				}
				catch(Exception)
				{
					throw;
				}
				
				// A null result means the file was not recognised as NEM12. The combo is disabled
				// so no series can be picked.
				if(CSVData == null)
				{
					lblInfomation.Text = "The file you have supplied is not in the NEM12 format," +
						" please close the wizard, select another file and try again.";
					cmbSeries.Enabled = false;
				}
				else
				{
					// One table is "Meta_Data" and every other table is a series, so 3 tables
					// means 2 series.
					lblInfomation.Text = "The CSV Wizard has scanned your file and has discovered " +
						"that there are " + (CSVData.Tables.Count - 1).ToString() + " 30 minute interval " +
						"series in the file. Please select the series you wish to save. The Wizard has" +
						" obtained all the other required infomation to save you load from the file.";
				}
				
			}
			else
			{
				try
				{
					CSVData = CSVImportedLoad.readNEM12CSVFile(lpi.CSVFilename, lpi);
				}
				catch(Exception)
				{
					throw;
				}
				if(CSVData != null)
					lblInfomation.Text = "The CSV Wizard has scanned your file and has discovered " +
						"that there are " + (CSVData.Tables.Count - 1).ToString() + " 30 minute interval " +
						"series in the file, which contain readings in the same unit of measurement" +
						" of the load you wish to add to. Please select the series you wish to save." +
						" The Wizard has" +
						" obtained all the other required infomation to save you load from the file.";
				if(CSVData == null)
				{
					lblInfomation.Text = "The file you have supplied is not in the NEM12 format," +
						" please close the wizard, select another file and try again.";
					cmbSeries.Enabled = false;
				}
			}

			if(CSVData != null)
			{
				// Adds one item per Meta_Data row, in row order, so item index equals row index.
				// Every later lookup by SelectedIndex relies on this. Column 0 holds the series
				// table name, 1 the name, 2 the units and 3 the interval in minutes.
				for(int i = 0; i < CSVData.Tables["Meta_Data"].Rows.Count; i++)
					cmbSeries.Items.Add("Name: " + CSVData.Tables["Meta_Data"].Rows[i][1] + 
						", " + CSVData.Tables["Meta_Data"].Rows[i][2] + " Units at " + 
						CSVData.Tables["Meta_Data"].Rows[i][3] + " Minute Intervals");
			}

			load = lpi;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmbSeries = new System.Windows.Forms.ComboBox();
			this.dgNEMSeries = new System.Windows.Forms.DataGrid();
			this.btnSave = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lblInfomation = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dgNEMSeries)).BeginInit();
			this.SuspendLayout();
			// 
			// cmbSeries
			// 
			this.cmbSeries.Location = new System.Drawing.Point(24, 136);
			this.cmbSeries.Name = "cmbSeries";
			this.cmbSeries.Size = new System.Drawing.Size(176, 21);
			this.cmbSeries.TabIndex = 0;
			this.cmbSeries.SelectedIndexChanged += new System.EventHandler(this.cmbSeries_SelectedIndexChanged);
			// 
			// dgNEMSeries
			// 
			this.dgNEMSeries.DataMember = "";
			this.dgNEMSeries.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgNEMSeries.Location = new System.Drawing.Point(24, 168);
			this.dgNEMSeries.Name = "dgNEMSeries";
			this.dgNEMSeries.ReadOnly = true;
			this.dgNEMSeries.Size = new System.Drawing.Size(280, 240);
			this.dgNEMSeries.TabIndex = 1;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(216, 128);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(80, 32);
			this.btnSave.TabIndex = 2;
			this.btnSave.Text = "Save Series";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 112);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Series";
			// 
			// lblInfomation
			// 
			this.lblInfomation.Location = new System.Drawing.Point(24, 8);
			this.lblInfomation.Name = "lblInfomation";
			this.lblInfomation.Size = new System.Drawing.Size(280, 96);
			this.lblInfomation.TabIndex = 6;
			// 
			// NEMStandardCSV
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 438);
			this.Controls.Add(this.lblInfomation);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.dgNEMSeries);
			this.Controls.Add(this.cmbSeries);
			this.Name = "NEMStandardCSV";
			this.Text = "NEM12 Standard CSV Import Wizard";
			((System.ComponentModel.ISupportInitialize)(this.dgNEMSeries)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void cmbSeries_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string meta = CSVData.Tables["Meta_Data"].Rows[cmbSeries.SelectedIndex][0].ToString();

			//Change the displayed data grid
			dgNEMSeries.DataSource = CSVData.Tables[meta];
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// ret stays -1 unless a save call runs, and only 0 is reported as success. The form
			// closes in every case, even with no series selected.
			int ret = -1;
			if(cmbSeries.SelectedIndex != -1)
			{
				if(newLoad)
				{
					load.LData = ImportSeries();
					load.LoadDetails.UnitsUsed = getUnits();
					ret = LoadProfileManager.saveLoadProfile(load);
				}
				else
				{
					// Rows are added only when this returns true: false means an overlap was found
					// and the choice was cancelled, and then nothing is saved.
					bool resolvedconflicts = manageConflicteddata();
					if(resolvedconflicts)
					{
						Cursor.Current = Cursors.WaitCursor;
						// Must run after conflict handling, because keeping the old series removes
						// the overlapping rows from the selected series table.
						LoadData ld = ImportSeries();
						if(ld != null)
						{
							ret = pelriTroDataAccess.addtoCSVImports(load.LoadDetails.LoadId, ld);
						}	
						Cursor.Current = Cursors.Arrow;
					}
				}
			
			
			}
			if(ret == 0)
				MessageBox.Show("Saving Load Profile is Complete. The Wizard will now close.");
			else
				MessageBox.Show("Your Load Profile has not been saved. The Wizard will now close");
			Dispose ();
		}

		/// <summary>
		/// Copies only columns 0 and 1, the timestamp and the value, of the selected series. Other
		/// columns are not carried over.
		/// </summary>
		private LoadData ImportSeries()
		{
			
			LoadData seriesData = new LoadData();
			
			string meta = CSVData.Tables["Meta_Data"].Rows[cmbSeries.SelectedIndex][0].ToString();

			
			for(int i = 0; i < CSVData.Tables[meta].Rows.Count; i++)
			{	
				DataRow dr = seriesData.Tables[0].NewRow();
				// The reader keeps the time as text in the current culture; LoadData's own locale is
				// en-US, so the text is turned back into a time here.
				dr[0] = Convert.ToDateTime(CSVData.Tables[meta].Rows[i][0]);
				dr[1] = CSVData.Tables[meta].Rows[i][1];
				seriesData.Tables[0].Rows.Add(dr);
			}

			return seriesData;
		}



		/// <summary>
		/// Unit text is matched case-insensitively: KWH gives 1, KW 2, MWH 3, MW 4, and anything
		/// else 0. For example "kWh" gives 1.
		/// </summary>
		public int getUnits()
		{
			string units = Convert.ToString(CSVData.Tables["Meta_Data"].Rows[cmbSeries.SelectedIndex][2]).ToUpper();
			switch(units)
			{
				case "KWH":
					return 1;
				case "KW":
					return 2;
				case "MWH":
					return 3;
				case "MW":
					return 4;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Rows[0] and the last row are taken as the earliest and latest timestamps, so the series
		/// must be in time order. An empty series throws on Rows[0]. Returns false only when an
		/// overlap was found and the SeriesSelector was cancelled; otherwise true.
		/// </summary>
		private bool manageConflicteddata()
		{
			string meta = CSVData.Tables["Meta_Data"].Rows[cmbSeries.SelectedIndex][0].ToString();
			DateTime newearliest = Convert.ToDateTime(CSVData.Tables[meta].Rows[0][0]);
			DateTime newlatest = Convert.ToDateTime(CSVData.Tables[meta].Rows[CSVData.Tables[meta].Rows.Count - 1][0]);
			
			DateTime oldlatest, oldearliest;
			DataTable newTable = createNewConflictingDataTable();
			

			// The stored values for the imported span are loaded to show beside the new ones.
			// A series that starts before and ends after the stored readings conflicts with all of them.
			if(datesConflict(newearliest) || (newearliest < pelriTroDataAccess.getMinTimestamp(load.LoadDetails.LoadId) &&
				newlatest > pelriTroDataAccess.getMaxTimestamp(load.LoadDetails.LoadId)))
			{
				
				LoadProfileInput lpi = LoadProfileManager.fillLoadData(load.LoadDetails.LoadId, newearliest, newlatest, false);
				// a series that falls in a gap between stored readings conflicts with none of them
				if(lpi.LData.Tables[0].Rows.Count == 0)
					return true;
				oldearliest = Convert.ToDateTime(lpi.LData.Tables[0].Rows[0][0]);
				oldlatest = Convert.ToDateTime(lpi.LData.Tables[0].Rows[lpi.LData.Tables[0].Rows.Count - 1][0]);
				
				//The values inside the conflicting time-frame go to a separate table for the SeriesSelector;
				//the series keeps every row, so the values outside it are added as well
				for(int i = 0; i < CSVData.Tables[meta].Rows.Count; i++)
				{
					
					if(Convert.ToDateTime(CSVData.Tables[meta].Rows[i][0]) >= oldearliest &&
						Convert.ToDateTime(CSVData.Tables[meta].Rows[i][0]) <= oldlatest)
					{
						DataRow dr = newTable.NewRow();
						// newTable columns are untyped and hold strings, so the timestamp is
						// stored as text in dd/MM/yyyy HH:mm.
						dr[0] = Convert.ToDateTime(CSVData.Tables[meta].Rows[i][0]).ToString("dd/MM/yyyy HH:mm");
						dr[1] = CSVData.Tables[meta].Rows[i][1];
						newTable.Rows.Add(dr);
					}
				}
				
				SeriesSelector ss = new SeriesSelector(load.LoadDetails.LoadId, 
					newTable, 
					newearliest, 
					newlatest,
					false,
					lpi.LData.Tables[0]);
				
				ss.ShowDialog();
				if(ss.DialogResult != DialogResult.Cancel)
				{
					// A value of 2 means the new series was chosen, so stored values in the
					// imported span are deleted to be replaced. Any other value drops the
					// overlapping imported rows, keeping stored values.
					if(ss.seriesChoice == 2)
					{
						pelriTroDataAccess.deleteSelectedCSVValues(load.LoadDetails.LoadId, newearliest, newlatest);
					}
					else
					{
						deleteImportedData();
					}
					return true;
				}
				return false;
			}
			else if(datesConflict(newlatest))
			{
				
				// Reached when only the last imported timestamp is in the stored range. The flag
				// is true here, and later calls take newlatest before newearliest.
				LoadProfileInput lpi = LoadProfileManager.fillLoadData(load.LoadDetails.LoadId, newearliest, newlatest, true);
				oldlatest = Convert.ToDateTime(lpi.LData.Tables[0].Rows[lpi.LData.Tables[0].Rows.Count - 1][0]);
				oldearliest = Convert.ToDateTime(lpi.LData.Tables[0].Rows[0][0]);

				for(int i = 0; i < CSVData.Tables[meta].Rows.Count; i++)
				{
					if(Convert.ToDateTime(CSVData.Tables[meta].Rows[i][0]) >= oldlatest &&
						Convert.ToDateTime(CSVData.Tables[meta].Rows[i][0]) <= oldearliest)
					{
						DataRow dr = newTable.NewRow();
						dr[0] = Convert.ToDateTime(CSVData.Tables[meta].Rows[i][0]).ToString("dd/MM/yyyy HH:mm");
						dr[1] = CSVData.Tables[meta].Rows[i][1];
						newTable.Rows.Add(dr);
					}
				}
				
				SeriesSelector ss = new SeriesSelector(load.LoadDetails.LoadId, 
					newTable, 
					newlatest, 
					newearliest,
					true,
					lpi.LData.Tables[0]);
				ss.ShowDialog();
				if(ss.DialogResult != DialogResult.Cancel)
				{
					if(ss.seriesChoice == 2)
					{
						pelriTroDataAccess.deleteSelectedCSVValues(load.LoadDetails.LoadId, newlatest, newearliest);
					}
					else
					{
						deleteImportedData();
					}
					return true;
				}
				return false;
			}
			
			return true;
		
	}


		public DataTable createNewConflictingDataTable()
		{
			DataTable Table = new DataTable();

			DataColumn col0 = new DataColumn("Date/Time");
			DataColumn col1 = new DataColumn("LoadValues");
			
			Table.Columns.Add(col0);
			Table.Columns.Add(col1);
			

			return Table;
			
		}

		/// <summary>
		/// Removes every imported row whose time lies in the stored min..max range, bounds
		/// included, so only timestamps outside it get added.
		/// </summary>
		private void deleteImportedData()
		{
			string meta = CSVData.Tables["Meta_Data"].Rows[cmbSeries.SelectedIndex][0].ToString();
			DateTime mindate = pelriTroDataAccess.getMinTimestamp(load.LoadDetails.LoadId);
			DateTime maxdate = pelriTroDataAccess.getMaxTimestamp(load.LoadDetails.LoadId);
			for(int i = 0; i < CSVData.Tables[meta].Rows.Count; i++)
			{
				DateTime time = Convert.ToDateTime(CSVData.Tables[meta].Rows[i][0]);
				if(time >= mindate && time <= maxdate)
				{
					CSVData.Tables[meta].Rows.RemoveAt(i);
					i--;
				}
			}

		}
					

		/// <summary>
		/// Both bounds are inclusive, so a timestamp equal to the stored min or max counts as a
		/// conflict.
		/// </summary>
		private Boolean datesConflict(DateTime dt)
		{
			DateTime max = pelriTroDataAccess.getMaxTimestamp(load.LoadDetails.LoadId);
			DateTime min = pelriTroDataAccess.getMinTimestamp(load.LoadDetails.LoadId);
			
			if((dt <= max) && (dt >= min))
				return true;

			return false;
		}
	}
}
