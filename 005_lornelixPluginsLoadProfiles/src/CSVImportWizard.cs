/*
 * Reads a CSV file into a table, shows it in a read-only grid and lets the user choose the date,
 * time and load columns plus the load units. On Import it turns each data row into a timestamp and
 * value pair and either saves a new load profile or adds the rows to an existing one. For an
 * existing profile, manageConflicteddata first compares the file's time range with the stored
 * readings and lets the user decide, through a SeriesSelector, which side wins where they overlap.
 * ImportedData, the header checkbox and lpi are shared by all of these steps, and the conflict
 * step may remove rows from ImportedData before ImportSeries reads it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using LorneLix.Data;

namespace lornelix.Plugins.LoadProfiles
{
	/// <summary>
	/// Summary description for CSVImportWizard.
	/// </summary>
	public class CSVImportWizard : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblSelectTimestamp;
		private System.Windows.Forms.Label lblTimestampDate;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbDate;
		private System.Windows.Forms.ComboBox cmbTime;
		private System.Windows.Forms.ComboBox cmbSeries;
		private System.Windows.Forms.Button btnSaveProfile;
		/// <summary>
		/// Raw CSV contents. Its column names fill all three field combos in the same order, so a
		/// combo's SelectedIndex doubles as a column index into each row.
		/// </summary>
		private System.Data.DataTable ImportedData;
		private System.Windows.Forms.Button btnCancel;
		private DataGrid dgSeries;
		private System.Windows.Forms.ComboBox cmbLoadUnits;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private CheckBox chkHeader;

		/// <summary>
		/// For a new load, its UnitsUsed and LData are filled here before saving; for an existing
		/// one, its LoadId keys every data-access call.
		/// </summary>
		private LoadProfileInput lpi;
		private bool newLoad;

		/// <summary>
		/// The file is read before any control uses ImportedData, and a read error passes out of
		/// the constructor, so the form is never shown.
		/// </summary>
		public CSVImportWizard(String FileName,LoadProfileInput load,bool newLoad)
		{
			
			InitializeComponent();
			
			try
			{
				ImportedData = CSVImportedLoad.readCSVFile(FileName);
			}
			catch (Exception)
			{
				throw;
			}

			this.lblSelectTimestamp.Text = "The Wizard has scanned the CSV file you provided, and has extablished there are " + 
				ImportedData.Columns.Count.ToString() + 
				" fields per row. Here's how the file looks:";

			for(int i=0;i<ImportedData.Columns.Count;i++)
			{
				this.cmbDate.Items.Add(ImportedData.Columns[i].ColumnName);
				this.cmbTime.Items.Add(ImportedData.Columns[i].ColumnName);
				this.cmbSeries.Items.Add(ImportedData.Columns[i].ColumnName);
			}

			// Starts on the first unit so that SelectedIndex+1 is at least 1 when saving.
			this.cmbLoadUnits.SelectedIndex = 0;

			this.dgSeries.DataSource = this.ImportedData;
			lpi = load;
			this.newLoad = newLoad;

			// An existing profile's stored units then replace this default.
			if (!newLoad)
				this.displayExistingLoad();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.cmbTime = new System.Windows.Forms.ComboBox();
			this.cmbDate = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblTimestampDate = new System.Windows.Forms.Label();
			this.lblSelectTimestamp = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSaveProfile = new System.Windows.Forms.Button();
			this.cmbSeries = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.dgSeries = new System.Windows.Forms.DataGrid();
			this.cmbLoadUnits = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.chkHeader = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.dgSeries)).BeginInit();
			this.SuspendLayout();
			// 
			// cmbTime
			// 
			this.cmbTime.Location = new System.Drawing.Point(88, 288);
			this.cmbTime.Name = "cmbTime";
			this.cmbTime.Size = new System.Drawing.Size(208, 21);
			this.cmbTime.TabIndex = 3;
			// 
			// cmbDate
			// 
			this.cmbDate.Location = new System.Drawing.Point(88, 256);
			this.cmbDate.Name = "cmbDate";
			this.cmbDate.Size = new System.Drawing.Size(208, 21);
			this.cmbDate.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 288);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Time Field:";
			// 
			// lblTimestampDate
			// 
			this.lblTimestampDate.Location = new System.Drawing.Point(24, 256);
			this.lblTimestampDate.Name = "lblTimestampDate";
			this.lblTimestampDate.Size = new System.Drawing.Size(64, 24);
			this.lblTimestampDate.TabIndex = 1;
			this.lblTimestampDate.Text = "Date Field:";
			// 
			// lblSelectTimestamp
			// 
			this.lblSelectTimestamp.Location = new System.Drawing.Point(8, 8);
			this.lblSelectTimestamp.Name = "lblSelectTimestamp";
			this.lblSelectTimestamp.Size = new System.Drawing.Size(624, 56);
			this.lblSelectTimestamp.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnCancel.Location = new System.Drawing.Point(504, 344);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 32);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			// 
			// btnSaveProfile
			// 
			this.btnSaveProfile.Location = new System.Drawing.Point(400, 344);
			this.btnSaveProfile.Name = "btnSaveProfile";
			this.btnSaveProfile.Size = new System.Drawing.Size(96, 32);
			this.btnSaveProfile.TabIndex = 6;
			this.btnSaveProfile.Text = "Import";
			this.btnSaveProfile.Click += new System.EventHandler(this.btnSaveProfile_Click);
			// 
			// cmbSeries
			// 
			this.cmbSeries.Location = new System.Drawing.Point(88, 320);
			this.cmbSeries.Name = "cmbSeries";
			this.cmbSeries.Size = new System.Drawing.Size(208, 21);
			this.cmbSeries.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 320);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "Load Field:";
			// 
			// dgSeries
			// 
			this.dgSeries.CaptionVisible = false;
			this.dgSeries.DataMember = "";
			this.dgSeries.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgSeries.Location = new System.Drawing.Point(96, 64);
			this.dgSeries.Name = "dgSeries";
			this.dgSeries.ReadOnly = true;
			this.dgSeries.Size = new System.Drawing.Size(448, 152);
			this.dgSeries.TabIndex = 8;
			this.dgSeries.TabStop = false;
			// 
			// cmbLoadUnits
			// 
			this.cmbLoadUnits.ItemHeight = 13;
			this.cmbLoadUnits.Items.AddRange(new object[] {
																										"Average KW",
																										"Total KWh",
																										"Average MW",
																										"Total MWh"});
			this.cmbLoadUnits.Location = new System.Drawing.Point(160, 352);
			this.cmbLoadUnits.Name = "cmbLoadUnits";
			this.cmbLoadUnits.Size = new System.Drawing.Size(136, 21);
			this.cmbLoadUnits.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 352);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 24);
			this.label2.TabIndex = 8;
			this.label2.Text = "The load is specified in";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(304, 288);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(336, 23);
			this.label4.TabIndex = 17;
			this.label4.Text = "(if this is the same field as for time, please indicate that this is so)";
			// 
			// chkHeader
			// 
			this.chkHeader.Checked = true;
			this.chkHeader.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkHeader.Location = new System.Drawing.Point(144, 224);
			this.chkHeader.Name = "chkHeader";
			this.chkHeader.Size = new System.Drawing.Size(368, 24);
			this.chkHeader.TabIndex = 1;
			this.chkHeader.Text = "There is a header row in the file. Please exclude this when importing.";
			// 
			// CSVImportWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(626, 398);
			this.ControlBox = false;
			this.Controls.Add(this.chkHeader);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lblSelectTimestamp);
			this.Controls.Add(this.dgSeries);
			this.Controls.Add(this.lblTimestampDate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cmbDate);
			this.Controls.Add(this.cmbTime);
			this.Controls.Add(this.cmbSeries);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnSaveProfile);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cmbLoadUnits);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "CSVImportWizard";
			this.Text = "pelriTro myLoads - CSV Import Wizard";
			((System.ComponentModel.ISupportInitialize)(this.dgSeries)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// If any selection is missing, or the load column matches a timestamp column, nothing
		/// happens and the form stays open with no message.
		/// </summary>
		private void btnSaveProfile_Click(object sender, System.EventArgs e)
		{
			// The load column must be chosen and differ from both timestamp columns, and both
			// timestamp columns must be chosen.
			if (cmbSeries.SelectedIndex != -1 && 
				cmbSeries.SelectedIndex != cmbDate.SelectedIndex && 
				cmbSeries.SelectedIndex != cmbTime.SelectedIndex && 
				cmbDate.SelectedIndex != -1 && 
				cmbTime.SelectedIndex != -1)
			{
				// Stays -1 unless a save or append runs; only a result of 0 from the append shows
				// the completion message.
				int res = -1;

				if (newLoad)
				{	
					// The combo index maps to a stored code one higher; for example, Total KWh at
					// index 1 is saved as 2.
					this.lpi.LoadDetails.UnitsUsed = this.cmbLoadUnits.SelectedIndex+1;
					this.lpi.LData = ImportSeries(true);
					// A timestamp off the half hour aborts the import (null), and no load is saved.
					if (this.lpi.LData != null)
						res = LoadProfileManager.saveLoadProfile(this.lpi);

				}
				else
				{
					bool processData = true;

					if (!newLoad)
						processData = manageConflicteddata();

					Cursor.Current = Cursors.WaitCursor;
					// Cancel in the SeriesSelector imports nothing.
					LoadData newData = processData ? this.ImportSeries(false) : null;
					if (newData != null)
						res = pelriTroDataAccess.addtoCSVImports(lpi.LoadDetails.LoadId,newData);
					Cursor.Current = Cursors.Arrow;
					if (res == 0)
						MessageBox.Show("Saving Load Profile is Complete. The Wizard will now close.");
				}
				// Closes the wizard whatever the save outcome, once the selections were valid.
				this.Dispose();
			}
		}

		/// <summary>
		/// Inclusive test against the stored profile's first and last timestamps, so a time in a
		/// gap between stored readings still counts as inside.
		/// </summary>
		private bool datesConflict(DateTime dt)
		{
			
			DateTime max = pelriTroDataAccess.getMaxTimestamp(lpi.LoadDetails.LoadId);
			DateTime min = pelriTroDataAccess.getMinTimestamp(lpi.LoadDetails.LoadId);

			if (dt <= max && dt >= min)
				return true;

			return false;
	
		}
		
		private void saveNewLoadProfile()
		{
			
		}

		#region Data Functions

		/// <summary>
		/// Starts after the header row when the box is ticked and stops the whole import at the
		/// first timestamp off the half hour.
		/// </summary>
		private LoadData ImportSeries(bool newLoad)
		{
			LoadData seriesData = new LoadData();
			
			int firstDataRow = 0;

			if (this.chkHeader.Checked == true)//do not inlude headers when importing
				firstDataRow = 1;

			for (int i=firstDataRow;i<ImportedData.Rows.Count;i++)
			{
				DataRow newRow = seriesData.Tables[0].NewRow();
				DateTime dtVal = createDateTime(i);
				// A row at 10:15 rejects the whole file, while 10:00 and 10:30 pass; seconds are
				// not checked.
				if (!(dtVal.Minute == 0 || dtVal.Minute == 30))
				{
					MessageBox.Show("The Wizard has detected your data is not on half hour alotments. Please make sure your load has timestamps which are a mix of on the half hour (x:30) or on the hour (x:00).","Data not in half hour alotments",MessageBoxButtons.OK);
					return null;
				}

				newRow[0] = dtVal;
				try
				{
					newRow[1] = Convert.ToDouble(ImportedData.Rows[i][cmbSeries.SelectedIndex]);
				}
				catch (Exception)
				{
					// A cell that cannot be converted, such as blank text, is stored as 0 rather
					// than stopping the import.
					newRow[1] = 0;
				}
				
				seriesData.Tables[0].Rows.Add(newRow);
			}
			return seriesData;
		}

		private void displayExistingLoad()
		{
			// Inverse of the save mapping (code 2 gives index 1), and locked so that added rows
			// use the profile's existing units.
			cmbLoadUnits.SelectedIndex = lpi.LoadDetails.UnitsUsed - 1;
			cmbLoadUnits.Enabled =false;
			lblSelectTimestamp.Text = "You are adding to the Load Profile " + lpi.LoadDetails.LoadId +
									" The Wizard has scanned the CSV file you provided, and has extablished there are " + 
				ImportedData.Columns.Count.ToString() + 
				" fields, please select the fields which are related to timestamps, and then use the section below to select series you wish to save it will be added to the Load Profile.";
	
		}

		/// <summary>
		/// With one column chosen for both, that cell must hold the full date and time. Otherwise
		/// the day comes from the date cell and the hour and minute from the time cell, with
		/// seconds dropped, so 14:30:45 becomes 14:30:00.
		/// </summary>
		private DateTime createDateTime(int row)
		{
			DateTime dt,tm,tstmp;
			dt = new DateTime();
			tm = new DateTime();
			tstmp = new DateTime();

			if (cmbDate.SelectedIndex == cmbTime.SelectedIndex)
			{
				dt = Convert.ToDateTime(ImportedData.Rows[row][cmbDate.SelectedIndex]);
				tstmp = dt;
			}
			else
			{
				dt = Convert.ToDateTime(ImportedData.Rows[row][cmbDate.SelectedIndex]);
				tm = Convert.ToDateTime(ImportedData.Rows[row][cmbTime.SelectedIndex]);

				dt.AddMinutes(15);

				tstmp = new DateTime(dt.Year,dt.Month,dt.Day,tm.Hour,tm.Minute,0,0);
				DateTime dt2 = DateTime.ParseExact(tstmp.ToString("dd/MM/yyyy HH:mm"), "dd/MM/yyyy HH:mm", null);
				Console.WriteLine(dt2);
			}
			return tstmp;
		}

		/// <summary>
		/// Treats the first data row as the earliest reading and the last row as the latest, so the
		/// file is expected in time order. Returns false only when an overlap was found and the user
		/// cancelled the SeriesSelector; otherwise (no overlap, or a series was chosen) true.
		/// </summary>
		private bool manageConflicteddata()
		{
			int firstDataRow = 0;

			if (this.chkHeader.Checked == true)//do not inlude headers when importing
				firstDataRow = 1;

			// The file's first and last data rows are treated as its earliest and latest readings.
			DateTime minImportedDate = this.createDateTime(firstDataRow);
			DateTime maxImportedDate = this.createDateTime(ImportedData.Rows.Count-1);
			DateTime minLoadDate,maxLoadDate;

			DataTable clData = this.createNewConflictingDataTable();
			clData.TableName = "ConflictingData";

			// A file that starts before and ends after the stored readings conflicts with all of them.
			if (this.datesConflict(minImportedDate) || (minImportedDate < pelriTroDataAccess.getMinTimestamp(lpi.LoadDetails.LoadId) &&
				maxImportedDate > pelriTroDataAccess.getMaxTimestamp(lpi.LoadDetails.LoadId)))
			{
				//need to fill up my load profile object with the dates which I need to check against
				LoadProfileInput lpInput = LoadProfileManager.fillLoadData(lpi.LoadDetails.LoadId,minImportedDate,maxImportedDate,false);
				// a file that falls in a gap between stored readings conflicts with none of them
				if (lpInput.LData.Tables[0].Rows.Count == 0)
					return true;
				// Here the first stored row is read as the earliest and the last as the latest.
				minLoadDate = Convert.ToDateTime(lpInput.LData.Tables[0].Rows[0][0]);
				maxLoadDate = Convert.ToDateTime(lpInput.LData.Tables[0].Rows[lpInput.LData.Tables[0].Rows.Count-1][0]);

				//the conflicting readings go to a separate table for the SeriesSelector; the imported data keeps
				//every row, so the readings outside the stored range are added as well

				for (int i = firstDataRow;i<ImportedData.Rows.Count;i++)
				{
					// Only imported rows inside the stored readings' span are copied, with the
					// time as dd/MM/yyyy HH:mm text.
					if (this.createDateTime(i) >= minLoadDate && this.createDateTime(i) <= maxLoadDate)
					{
						DataRow newRow = clData.NewRow();
						DateTime curDate = this.createDateTime(i);
						newRow[0] = curDate.ToString("dd/MM/yyyy HH:mm");
						newRow[1] = ImportedData.Rows[i][cmbSeries.SelectedIndex];
						clData.Rows.Add(newRow);
					}
				}
				if (this.chkHeader.Checked == true)//do not inlude headers when importing
				{
					// Done before the dialog so that deleteImportedData, which starts at row 0,
					// sees no header.
					ImportedData.Rows.RemoveAt(0);
					// the header row is gone, so ImportSeries must not skip the first row again
					this.chkHeader.Checked = false;
				}

				// Shows the overlapping imported readings next to the stored ones.
				SeriesSelector ss = new SeriesSelector(lpi.LoadDetails.LoadId,clData,minImportedDate,maxImportedDate,false,lpInput.LData.Tables[0]);
				ss.ShowDialog();
				if (ss.DialogResult != DialogResult.Cancel)
				{
					// Choice 2 deletes the stored readings in the file's range so the file's
					// values replace them; any other choice drops the imported rows inside the
					// stored range and keeps the stored values.
					if (ss.seriesChoice == 2)
						pelriTroDataAccess.deleteSelectedCSVValues(lpi.LoadDetails.LoadId,minImportedDate,maxImportedDate);
					else
						this.deleteImportedData();
						
					return true;
				}
				return false;
			}
			else if (this.datesConflict(maxImportedDate))
			{
				//need to fill up my load profile object with the dates which I need to check against
				LoadProfileInput lpInput = LoadProfileManager.fillLoadData(lpi.LoadDetails.LoadId,minImportedDate,maxImportedDate,true);
				// Reached when the file starts before the stored readings and ends inside them.
				// This branch treats the returned table as newest first, taking the earliest time
				// from its last row and the latest from its first.
				minLoadDate = Convert.ToDateTime(lpInput.LData.Tables[0].Rows[lpInput.LData.Tables[0].Rows.Count-1][0]);
				maxLoadDate = Convert.ToDateTime(lpInput.LData.Tables[0].Rows[0][0]);
				

				//the conflicting readings go to a separate table for the SeriesSelector; the imported data keeps
				//every row, so the readings outside the stored range are added as well

				for (int i = firstDataRow;i<ImportedData.Rows.Count;i++)
				{
					if (this.createDateTime(i) >= minLoadDate && this.createDateTime(i) <= maxLoadDate)
					{
						DataRow newRow = clData.NewRow();
						DateTime curDate = this.createDateTime(i);
						// Stored as a DateTime here, but the untyped column holds it as text.
						newRow[0] = curDate;
						newRow[1] = ImportedData.Rows[i][cmbSeries.SelectedIndex];
						clData.Rows.Add(newRow);
					}
				}
				if (this.chkHeader.Checked == true)//do not inlude headers when importing
				{
					ImportedData.Rows.RemoveAt(0);
					// the header row is gone, so ImportSeries must not skip the first row again
					this.chkHeader.Checked = false;
				}

				// Passes the range latest first with the flag set, the reverse of the first
				// branch; the delete below uses the same order.
				SeriesSelector ss = new SeriesSelector(lpi.LoadDetails.LoadId,clData,maxImportedDate,minImportedDate,true,lpInput.LData.Tables[0]);
				ss.ShowDialog();
				if (ss.DialogResult != DialogResult.Cancel)
				{
					if (ss.seriesChoice == 2)
						pelriTroDataAccess.deleteSelectedCSVValues(lpi.LoadDetails.LoadId,maxImportedDate,minImportedDate);
					else
						this.deleteImportedData();
						
					return true;
				}
				return false;


			}

			// No overlap, so nothing needs resolving and the import goes ahead.
			return true;
		}

		/// <summary>
		/// Neither column is given a type, so both default to string.
		/// </summary>
		public DataTable createNewConflictingDataTable()
		{
			DataTable dt = new DataTable();
			DataColumn tstmp = new DataColumn("Date/Time");
			DataColumn loadvalue = new DataColumn("LoadValues");
			dt.Columns.Add(tstmp);
			dt.Columns.Add(loadvalue);
			return dt;
		}

		/// <summary>
		/// Removes every imported row whose time lies within the stored first and last timestamps,
		/// so the stored values are kept.
		/// </summary>
		private void deleteImportedData()
		{
			DateTime minLoadDate = pelriTroDataAccess.getMinTimestamp(lpi.LoadDetails.LoadId);
			DateTime maxLoadDate = pelriTroDataAccess.getMaxTimestamp(lpi.LoadDetails.LoadId);

			for (int i = 0;i<ImportedData.Rows.Count;i++)
			{
				DateTime curDate = this.createDateTime(i);
				if (curDate >= minLoadDate && curDate <= maxLoadDate)
				{
					ImportedData.Rows.RemoveAt(i);
					// Steps back because removal shifts the next row into index i; for example, if
					// row 1 of rows 0 to 2 is removed, the old row 2 is checked next as row 1.
					i--;
						
				}
			}
		}

		#endregion
	}
}
