using System;
using System.Data;
using LorneLix.Data.DatabaseAccess;
using System.Collections;
using System.Collections.Generic;

namespace lornelix.Plugins.LoadProfiles
{
	/// <summary>
	/// Load profiles data access class.
	/// </summary>
	public class pelriTroDataAccess
	{
		/// <summary>
		/// Shared by every call and never recreated, so rows stored by the write methods stay in
		/// these tables for the life of the process (a failed write drops its rows again). Each
		/// UpdateData call is handed the whole shared table, not just the new row.
		/// </summary>
		private static readonly dsLoadProfiles currentProfiles = new dsLoadProfiles(); //to build the update rows on

        /// <summary>
		/// Initializes a new instance of the <see cref='lornelix.Plugins.LoadProfiles.pelriTroDataAccess'/> class.
		/// </summary>
        public pelriTroDataAccess()
        {
        }

		
		/// <summary>
		/// Writes a load to the database.
		/// </summary>
		/// <param name="lpi">LoadProfileInput object to write.</param>
		/// <returns>An integer indicating success or failure (0 on success).</returns>
		public static int writeLoadProfile(LoadProfileInput lpi)
		{
            int result = 0;

            DataRow aRow = currentProfiles.Tables["LoadDetails"].NewRow();
            aRow[0] = lpi.LoadDetails.LoadId;
            aRow[1] = lpi.LoadDetails.RegionId;
            aRow[2] = lpi.LoadDetails.ConnectionPointId;
            aRow[3] = lpi.LoadDetails.loadType;
            aRow[4] = lpi.LoadDetails.UnitsUsed;
            aRow[5] = lpi.LoadDetails.LoadNMI;

            string qString = "Insert_Load_Details";

            // The new row is added to the shared table before the update; if the update throws,
            // the catch drops it again so that later updates do not send it once more.
            currentProfiles.Tables["LoadDetails"].Rows.Add(aRow);
            try
            {
                // The details row is written first, before the branch that matches the load type
                // runs. An exception here or in a branch makes the method return 1.
                DataAccessManager.UpdateData(currentProfiles.Tables["LoadDetails"], qString);

                switch (lpi.LoadDetails.loadType)
                {
                    case (LoadDetailsInput.TypeOfLoads.Simple):
                        result = writeSimpleLoadTable(lpi);
                        break;
                    case (LoadDetailsInput.TypeOfLoads.CSVImport):
                        result = writeCSVImportedTable(lpi);
                        break;
                    case (LoadDetailsInput.TypeOfLoads.ExternalDB):
                        writeExternalDatabaseTable(lpi);
                        break;
                }

                // The Simple and CSVImport branches set result. For the other load types a 0 comes
                // back once the details insert has succeeded.
                return result;
            }
            catch
            (Exception)
            {
                currentProfiles.Tables["LoadDetails"].RejectChanges();
                return 1;
            }


		}
        
		/// <summary>
		/// Get a specific load profile
		/// </summary>
		/// <param name="LoadName">Load name to retrieve</param>
		/// <returns>LoadProfileInput with what was queried for (null on failure)</returns>
		public static LoadProfileInput getLoadProfile(string LoadName)
		{
			LoadProfileInput lpi = readLoadDetails(LoadName);
			// readLoadDetails never returns null. LoadId is filled only when
			// Get_Specific_Load_Detail finds a row, so this check is how a missing load becomes a
			// null return.
			if( lpi.LoadDetails.LoadId != null )
			{
				switch (lpi.LoadDetails.loadType) 
				{
					case (LoadDetailsInput.TypeOfLoads.Simple):
						DataTable dt = readSimpleLoadTable(lpi);
						// A Simple load with no user-defined row keeps the default base and peak
						// components.
						if (dt.Rows.Count > 0) 
						{
							lpi.SimpleBaseComponent = Convert.ToDouble(dt.Rows[0][1]);
							lpi.SimplePeakComponent = Convert.ToDouble(dt.Rows[0][2]);
						}
						break;
					case (LoadDetailsInput.TypeOfLoads.CSVImport):
						lpi.LData = readCSVImportTable(lpi);
						break;
					case (LoadDetailsInput.TypeOfLoads.ExternalDB):
						lpi.LData = readExternalDatabaseTable(lpi);
						break;
				}
			}
			else return null;

			return lpi;
		}

        /// <summary>
        /// Gets the details of a load (for UI as an object).
        /// </summary>
        /// <param name="LoadName">Name of the load.</param>
        /// <returns>LoadDetailsInput object (null if not found)</returns>
        public static LoadDetailsInput getLoadDetails(string LoadName)
        {
            var dt = new DataTable();
            var ldi = new LoadDetailsInput();
            var paramList = new Dictionary<string, object>();

            paramList.Add("Load_Name", LoadName);

            DataAccessManager.ReadData("Get_Specific_Load_Detail", dt, paramList);
            // An empty result means the load is unknown, and null is returned instead of a blank
            // object. LoadNMI is not filled by this method.
            if (dt.Rows.Count < 1)
                return null;

            ldi.LoadId = Convert.ToString(dt.Rows[0][0]);
            ldi.RegionId = Convert.ToString(dt.Rows[0][1]);
            ldi.ConnectionPointId = Convert.ToString(dt.Rows[0][2]);
            // The type column holds the integer value of TypeOfLoads.
            ldi.loadType = (LoadDetailsInput.TypeOfLoads)Convert.ToInt32(dt.Rows[0][3]);
            ldi.UnitsUsed = Convert.ToInt32(dt.Rows[0][4]);

            return ldi;

        }

        /// <summary>
        /// Gets the available loads(for UI as a DataTable).
        /// </summary>
        /// <returns>DataTable with load list.</returns>
        public static DataTable getAvailableLoads()
        {
            // Always returns an empty table with no columns.
            return new DataTable();
        }

        #region Private Functions

        /// <summary>
		/// Get all the Load_Details for a load.
		/// </summary>
		/// <param name="LoadName">Load to query</param>
		/// <returns>a LoadProfileInput holding the load details for the load</returns>
		private static LoadProfileInput readLoadDetails(string LoadName)
		{
            var result = new LoadProfileInput();

            string qString = "Get_Specific_Load_Detail";
            DataTable dt = new DataTable();

            Dictionary<string, object> paramList = new Dictionary<string, object>();
            paramList.Add("Load_Name", LoadName);

            DataAccessManager.ReadData(qString, dt, paramList);

            // When no row matches, the LoadProfileInput is returned with its details left at their
            // defaults, and callers test LoadId for that case.
            if (dt.Rows.Count > 0)
            {
                // Column positions follow the result of Get_Specific_Load_Detail: name, region,
                // connection point, type, units, NMI.
                result.LoadDetails.LoadId = Convert.ToString(dt.Rows[0][0]);
                result.LoadDetails.RegionId = Convert.ToString(dt.Rows[0][1]);
                result.LoadDetails.ConnectionPointId = Convert.ToString(dt.Rows[0][2]);
                result.LoadDetails.loadType = (LoadDetailsInput.TypeOfLoads)Convert.ToInt32(dt.Rows[0][3]);
                result.LoadDetails.UnitsUsed = Convert.ToInt32(dt.Rows[0][4]);
                result.LoadDetails.LoadNMI = Convert.ToString(dt.Rows[0][5]);
            }

            return result;

		}

		/// <summary>
		/// Read the simple load table.
		/// </summary>
		/// <param name="load">LoadProfileInput to query.</param>
		/// <returns>DataTable</returns>
        private static DataTable readSimpleLoadTable(LoadProfileInput load)
        {
            var dt = new DataTable();

            string qString = "Get_Specific_User_Defined_Details";

            Dictionary<string, object> paramList = new Dictionary<string, object>();
            paramList.Add("Load_Name", load.LoadDetails.LoadId);

            DataAccessManager.ReadData(qString, dt, paramList);

            return dt;

        }

		/// <summary>
		/// Read the CSV imported table.
		/// </summary>
		/// <param name="load">LoadProfileInput to query.</param>
		/// <returns>LoadData</returns>
		private static LoadData readCSVImportTable(LoadProfileInput load)
		{
            var dt = new LoadData();

            string qString = "Get_Specific_CSVImport";

            Dictionary<string, object> paramList = new Dictionary<string, object>();
            paramList.Add("Load_Name", load.LoadDetails.LoadId);

            // Rows go straight into the first table of the LoadData, which the caller reads back
            // as lpi.LData.
            DataAccessManager.ReadData(qString, dt.Tables[0], paramList);

            return dt;
		}

        /// <summary>
        /// Read the CSV imported table for a date range.
        /// </summary>
        /// <param name="LoadName">Load to query.</param>
        /// <param name="UnitsUsed">Should be 1 for kWh, 2 for kW, 3 for MWh</param>
        /// <returns>LoadData</returns>
        private static LoadData readCSVImportTable(string LoadName, DateTime startDate, DateTime endDate, bool orderDesc, int UnitsUsed )
        {
            var result = new LoadData();

            string qString;
            var paramList = new Dictionary<string, object>();
            paramList.Add("Load_Name", LoadName);
            paramList.Add("StartDate", startDate);
            paramList.Add("EndDate", endDate);
            // Chooses the Number/Number2 pair that the read procedure gets for the stored unit
            // code. Code 1 gives (1, 1000), code 2 gives (2, 1000), code 3 gives (1, 1), and any
            // other code, including 0, gives (0.5, 1).
            switch (UnitsUsed)
            {
                case 1: //kWh
                    paramList.Add("Number", 1);
                    paramList.Add("Number2", 1000);
                    break;
                case 2: //kW
                    paramList.Add("Number", 2);
                    paramList.Add("Number2", 1000);
                    break;
                case 3: //MWh
                    paramList.Add("Number", 1);
                    paramList.Add("Number2", 1);
                    break;
                default:
                    paramList.Add("Number", 0.5);
                    paramList.Add("Number2", 1);
                    break;
            }
            

            // orderDesc only picks which stored procedure runs, Get_CSV_Values or
            // Get_CSV_ValuesASC. Both take the same parameters.
            if (orderDesc)
            {
                qString = "Get_CSV_Values";
            }
            else
            {
                qString = "Get_CSV_ValuesASC";
            }

            // A failed read is written to the console and not rethrown, so the caller gets a
            // LoadData whose first table may be empty.
            try
            {
                DataAccessManager.ReadData(qString, result.Tables[0], paramList);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Read the CSV imported table for a date range.
        /// </summary>
        /// <param name="LoadName">Load to query.</param>
        /// <returns>LoadData</returns>
        private static LoadData readCSVImportTable(string LoadName, DateTime startDate, DateTime endDate, bool orderDesc)
        {
            var result = new LoadData();

            string qString = null;

            var paramList = new Dictionary<string, object>();
            paramList.Add("Load_Name", LoadName);
            paramList.Add("StartDate", startDate);
            paramList.Add("EndDate", endDate);
            // This overload always sends the pair (1, 1) whatever unit the load was stored in. The
            // same two parameters must still be present for the shared Get_CSV_Values procedures.
            paramList.Add("Number", 1);
            paramList.Add("Number2", 1);
            if (orderDesc)
            {
                qString = "Get_CSV_Values";
            }
            else
            {
                qString = "Get_CSV_ValuesASC";
            }

            // As in the unit-scaled overload, a read failure is only logged and the returned
            // LoadData may hold no rows.
            try
            {
                DataAccessManager.ReadData(qString, result.Tables[0], paramList);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

            return result;
        }
        
        /// <summary>
		/// Read the external database table.
		/// </summary>
		/// <param name="load">LoadProfileInput to query.</param>
		/// <returns>LoadData</returns>
		private static LoadData readExternalDatabaseTable(LoadProfileInput load)
		{
            return new LoadData();

        }

        #endregion

        /// <summary>
		/// Delete a load from the database.
		/// </summary>
		/// <param name="LoadName">Load to delete</param>
		public static void deleteLoadProfile(string LoadName)
		{
            string qString = "Insert_Load_Details";

            Dictionary<string, object> paramList = new Dictionary<string, object>();
            // The delete command is keyed on Original_Load_Name, the name of the load to remove.
            paramList.Add("Original_Load_Name", LoadName);

            DataAccessManager.DeleteData(qString, paramList);

            DataRow[] foundRows;
            // Single quotes are doubled so that a load name containing an apostrophe does not
            // break the DataTable.Select filter. A null name is treated as an empty string.
            foundRows = currentProfiles.LoadDetails.Select(String.Format("Load_Name = '{0}'", (LoadName ?? String.Empty).Replace("'", "''")));
            foreach (DataRow r in foundRows)
            {
                // Also drops matching rows from the shared in-memory LoadDetails table, so later
                // UpdateData calls on that table do not send them again.
                currentProfiles.LoadDetails.RemoveLoadDetailsRow((dsLoadProfiles.LoadDetailsRow)r);
            }

		}

		/// <summary>
		/// Write the simple load table
		/// </summary>
		/// <param name="lpi">LoadProfileInput to write.</param>
		private static int writeSimpleLoadTable(LoadProfileInput lpi)
		{
            string qString;

            DataRow aRow = currentProfiles.Tables["UserDefinedLoads"].NewRow();

            // Column 0 is the load name, and the base and peak values are set by column name.
            aRow[0] = lpi.LoadDetails.LoadId;
            aRow["Load_Base"] = lpi.SimpleBaseComponent;
            aRow["Load_Peak"] = lpi.SimplePeakComponent;

            currentProfiles.Tables["UserDefinedLoads"].Rows.Add(aRow);

            qString = "Insert_User_Defined_Details";

            try
            {
                DataAccessManager.UpdateData(currentProfiles.Tables["UserDefinedLoads"], qString);

                return 0;
            }
            catch
            (Exception)
            {
                // the failed row is dropped, so later updates do not send it again
                currentProfiles.Tables["UserDefinedLoads"].RejectChanges();
                return 1;
            }

		}

		/// <summary>
		/// Write the CSV Imported table.
		/// </summary>
		/// <param name="lpi">LoadProfileInput to write.</param>
		private static int writeCSVImportedTable(LoadProfileInput lpi)
		{
            string qString;

            qString = "Insert_CSV_Data";

            // Clone copies only the schema, so this table holds just the readings from this call.
            // The shared CSVImportedDataLoads table gets no rows from this method.
            DataTable CSVdtTable = currentProfiles.Tables["CSVImportedDataLoads"].Clone();

            //data needs to go into the database in half hour increments
            for (int i = 0; i < lpi.LData.Tables[0].Rows.Count; i++)
            {
                DataRow aRow = CSVdtTable.NewRow();

                aRow[0] = lpi.LoadDetails.LoadId;
                aRow[1] = lpi.LData.Tables[0].Rows[i][0];
                aRow[2] = lpi.LData.Tables[0].Rows[i][1];
                DateTime dt = Convert.ToDateTime(lpi.LData.Tables[0].Rows[i][0]);
                // Turns the reading time into a half-hour slot index for the day: 00:00 gives 0,
                // 13:00 gives 26, 13:30 gives 27 and 23:30 gives 47. Only minute 30 moves into the
                // second half of the hour, so 13:15 or 13:45 also give 26.
                int HH = 2 * dt.Hour;  //convert from 1 hour to 1/2 hours
                if (dt.Minute == 30) HH++; //increase HH by one if we are at the second part of the hour

                aRow[3] = HH;

                CSVdtTable.Rows.Add(aRow);
            }

            try
            {
                DataAccessManager.UpdateData(CSVdtTable, qString);
                return 0;
            }
            catch
            (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
                return 1;
            }

		}

		/// <summary>
		/// Write the external database table.
		/// </summary>
		/// <param name="lpi">LoadProfileInput to write.</param>
		private static int writeExternalDatabaseTable(LoadProfileInput lpi)
		{
            return 0;
		}

        /// <summary>
		/// Get the details of all loads
		/// </summary>
		/// <returns>ArrayList with LoadProfileInputs in it</returns>
		public static ArrayList getAllLoadDetails()
		{
            var dtResult = new DataTable();

            DataAccessManager.ReadData("Get_Load_Details", dtResult);

			// Capacity is preset to the number of detail rows, with one LoadProfileInput added per
			// row.
			var result = new ArrayList(dtResult.Rows.Count);		

			for( int i = 0; i < dtResult.Rows.Count; ++i)
			{
				var lpi = new LoadProfileInput();
                var dt = new DataTable();

                lpi.LoadDetails.LoadId = Convert.ToString(dtResult.Rows[i][0]);
                lpi.LoadDetails.RegionId = Convert.ToString(dtResult.Rows[i][1]);
                lpi.LoadDetails.ConnectionPointId = Convert.ToString(dtResult.Rows[i][2]);
                lpi.LoadDetails.loadType = (LoadDetailsInput.TypeOfLoads)Convert.ToInt32(dtResult.Rows[i][3]);
                lpi.LoadDetails.UnitsUsed = Convert.ToInt32(dtResult.Rows[i][4]);
                lpi.LoadDetails.LoadNMI = Convert.ToString(dtResult.Rows[i][5]);

                var paramList = new Dictionary<string, object>();

				// Only Simple loads get extra data, their base and peak components. Other types
				// keep just their details.
				switch (lpi.LoadDetails.loadType)
				{
					case LoadDetailsInput.TypeOfLoads.Simple:

                        paramList.Add("Load_Name", Convert.ToString(dtResult.Rows[i][0]));
                        DataAccessManager.ReadData("Get_Specific_User_Defined_Details", dt, paramList);
						
                        if (dt.Rows.Count > 0)
						{
							// Read as double, as getLoadProfile does, so fractional base
							// and peak values are kept.
							lpi.SimpleBaseComponent = Convert.ToDouble(dt.Rows[0][1]);
							lpi.SimplePeakComponent = Convert.ToDouble(dt.Rows[0][2]);
						}
						break;
				}


        		result.Add(lpi);
			}

			return result; 
		}

        public static int addtoCSVImports(string LoadName, LoadData data)
        {
            string qString = "Insert_CSV_Data";

            // Clone copies only the schema, so only the readings passed in here are sent to
            // Insert_CSV_Data. The shared dataset is left unchanged.
            DataTable CSVdtTable = currentProfiles.Tables["CSVImportedDataLoads"].Clone();

            //data needs to go into the database in half hour increments
            for (int i = 0; i < data.Tables[0].Rows.Count; i++)
            {
                DataRow aRow = CSVdtTable.NewRow();

                aRow[0] = LoadName;
                aRow[1] = data.Tables[0].Rows[i][0];
                aRow[2] = data.Tables[0].Rows[i][1];
                DateTime dt = Convert.ToDateTime(data.Tables[0].Rows[i][0]);
                // Same slot rule as the load write: hour 7 minute 30 gives slot 15, and any minute
                // other than 30 stays in the hour's first slot.
                int HH = 2 * dt.Hour;  //convert from 1 hour to 1/2 hours
                if (dt.Minute == 30) HH++; //increase HH by one if we are at the second part of the hour

                aRow[3] = HH;

                CSVdtTable.Rows.Add(aRow);
            }

            try
            {
                DataAccessManager.UpdateData(CSVdtTable, qString);
                return 0;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
                return 1;
            }
        }

        public static DateTime getMaxTimestamp(string LoadName)
        {
            var dt = new DataTable();
            var paramList = new Dictionary<string, object>();

            paramList.Add("Load_Name", LoadName);
            DataAccessManager.ReadData("Get_CSV_Max_Timestamp", dt, paramList);

            // With no readings, DateTime.MinValue is returned instead of null or an exception.
            if (dt.Rows.Count <= 0)
            {
                return new DateTime();
            }

            return Convert.ToDateTime(dt.Rows[0][0]);
        }

        public static void deleteSelectedCSVValues(string LoadName, DateTime earliertime, DateTime latertime)
        {
            var paramList = new Dictionary<string, object>();
            // The range to delete is given by three values: the load name, the earlier timestamp
            // and the later timestamp.
            paramList.Add("Original_Load_Name", LoadName);
            paramList.Add("Original_Timestamp", earliertime);
            paramList.Add("OriginalLaterTimestamp", latertime);

            DataAccessManager.DeleteData("Insert_CSV_Data", paramList);
        }

        public static DateTime getMinTimestamp(string LoadName)
        {
            var paramList = new Dictionary<string, object>();
            paramList.Add("Load_Name", LoadName);

            var dt = new DataTable();
            DataAccessManager.ReadData("Get_CSV_Min_Timestamp", dt, paramList);

            // With no readings, DateTime.MinValue is returned, so callers can compare it against a
            // real timestamp.
            if (dt.Rows.Count <= 0)
            {
                return new DateTime();
            }

            return Convert.ToDateTime(dt.Rows[0][0]);
        }

        /// <summary>
		/// Get a specific load profile
		/// </summary>
		/// <param name="LoadName">Load name to retrieve</param>
		/// <returns>LoadProfileInput with what was queried for (null on failure)</returns>
		public static LoadProfileInput getLoadProfile(string LoadName, DateTime startDate, DateTime endDate, bool orderDesc)
        {
            LoadProfileInput lpi = readLoadDetails(LoadName);
            if (lpi.LoadDetails.LoadId != null)
            {
                switch (lpi.LoadDetails.loadType)
                {
                    case (LoadDetailsInput.TypeOfLoads.Simple):
                        DataTable dt = readSimpleLoadTable(lpi);
                        if (dt.Rows.Count > 0)
                        {
                            lpi.SimpleBaseComponent = Convert.ToDouble(dt.Rows[0][1]);
                            lpi.SimplePeakComponent = Convert.ToDouble(dt.Rows[0][2]);
                        }
                        break;
                    case (LoadDetailsInput.TypeOfLoads.CSVImport):
                        // This overload uses the date range and sort order but no unit scaling.
                        lpi.LData = readCSVImportTable(lpi.LoadDetails.LoadId, startDate, endDate, orderDesc);
                        break;
                    case (LoadDetailsInput.TypeOfLoads.ExternalDB):
                        lpi.LData = readExternalDatabaseTable(lpi);
                        break;
                }
            }
            else return null;

            return lpi;
        }

        /// <summary>
        /// Get a specific load profile
        /// </summary>
        /// <param name="LoadName">Load name to retrieve</param>
        /// <returns>LoadProfileInput with what was queried for (null on failure)</returns>
        public static LoadProfileInput getLoadProfile(string LoadName, DateTime startDate, DateTime endDate, bool orderDesc, int UnitsUsed)
        {
            LoadProfileInput lpi = readLoadDetails(LoadName);
            if (lpi.LoadDetails.LoadId != null)
            {
                switch (lpi.LoadDetails.loadType)
                {
                    case (LoadDetailsInput.TypeOfLoads.Simple):
                        DataTable dt = readSimpleLoadTable(lpi);
                        if (dt.Rows.Count > 0)
                        {
                            lpi.SimpleBaseComponent = Convert.ToDouble(dt.Rows[0][1]);
                            lpi.SimplePeakComponent = Convert.ToDouble(dt.Rows[0][2]);
                        }
                        break;
                    case (LoadDetailsInput.TypeOfLoads.CSVImport):
                        // UnitsUsed comes from the caller, not from the stored
                        // LoadDetails.UnitsUsed.
                        lpi.LData = readCSVImportTable(lpi.LoadDetails.LoadId, startDate, endDate, orderDesc, UnitsUsed);
                        break;
                    case (LoadDetailsInput.TypeOfLoads.ExternalDB):
                        lpi.LData = readExternalDatabaseTable(lpi);
                        break;
                }
            }
            else return null;

            return lpi;
        }

        /// <summary>
        /// Get all simple loads
        /// </summary>
        /// <returns>ArrayList with LoadProfileInputs in it</returns>
        public static ArrayList getAllSimpleLoads()
        {
            DataTable dtResult = new DataTable();
            DataAccessManager.ReadData("Get_Simple_Loads", dtResult);

            var result = new ArrayList(dtResult.Rows.Count);

            for (var i = 0; i < dtResult.Rows.Count; ++i)
            {
                var lpi = new LoadProfileInput();
                var dt = new DataTable();

                lpi.LoadDetails.LoadId = Convert.ToString(dtResult.Rows[i][0]);
                lpi.LoadDetails.RegionId = Convert.ToString(dtResult.Rows[i][1]);
                lpi.LoadDetails.ConnectionPointId = Convert.ToString(dtResult.Rows[i][2]);
                lpi.LoadDetails.loadType = (LoadDetailsInput.TypeOfLoads)Convert.ToInt32(dtResult.Rows[i][3]);
                lpi.LoadDetails.UnitsUsed = Convert.ToInt32(dtResult.Rows[i][4]);
                lpi.LoadDetails.LoadNMI = Convert.ToString(dtResult.Rows[i][5]);

                Dictionary<string, object> paramList = new Dictionary<string, object>();

                switch (lpi.LoadDetails.loadType)
                {
                    case LoadDetailsInput.TypeOfLoads.Simple:

                        paramList.Add("Load_Name", Convert.ToString(dtResult.Rows[i][0]));
                        DataAccessManager.ReadData("Get_Specific_User_Defined_Details", dt, paramList);
                        
                        if (dt.Rows.Count > 0)
                        {
                            // Read as double, as in getAllLoadDetails.
                            lpi.SimpleBaseComponent = Convert.ToDouble(dt.Rows[0][1]);
                            lpi.SimplePeakComponent = Convert.ToDouble(dt.Rows[0][2]);
                        }
                        break;
                }


                result.Add(lpi);
            }

            return result;
        }
	}
}
