using System;
using System.Data;
using System.Data.SqlClient;

using LorneLix.Data.DatabaseAccess;

namespace lornelix.Plugins.LoadProfiles
{
	public class LoadProfilesData
	{
		#region Data Members
			/// <summary>
			/// Stays null until getAvailableLoads runs; every other method here uses it without
			/// checking, so getAvailableLoads must be called first.
			/// </summary>
			private static dsLoadProfiles profiles;
		#endregion Data Members

		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public LoadProfilesData()
		{
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Accessor for the loads DataSet
		/// </summary>
		public static dsLoadProfiles Loads
		{
			get {return profiles;}
		}

		#endregion Properties

		#region Methods
		/// <summary>
		/// Refreshes the load profiles.
		/// </summary>
		/// <returns>Always null.</returns>
		public static dsLoadProfiles refreshLoadProfiles()
		{
      			return null;
		}

		/// <summary>
		/// Builds a <see cref="Load"/> from the row in the
		/// <see cref="DataTable"/> with the given index.
		/// </summary>
		/// <param name="loadIndex">The index of the row to build the load from.</param>
		/// <returns>The load, or null if it could not be built.</returns>
		public static Load buildLoad(int loadIndex)
		{
			try
			{
				// -1 is the usual index when nothing is selected in a list or grid, and it gives
				// null instead of an exception.
				if(loadIndex == -1)
					return null;

				Load load = new Load();
				load.LoadId = profiles.LoadDetails.Rows[loadIndex]["Load_Name"].ToString();
				load.RegionId = profiles.LoadDetails.Rows[loadIndex]["Load_Region"].ToString();
				// Prices are not stored with load details, so they always start at zero.
				load.OffPeakPrice = 0.0;
				load.PeakPrice = 0.0;
				load.ConnectionPointId = profiles.LoadDetails.Rows[loadIndex]["Load_Substation"].ToString();

				// Searches linearly for the user-defined row with the same load name; if none
				// matches, the index ends at Rows.Count.
				int userDefinedLoadsIndex = 0;
				while((userDefinedLoadsIndex < profiles.UserDefinedLoads.Rows.Count) &&
					(load.LoadId != profiles.UserDefinedLoads.Rows[userDefinedLoadsIndex]["Load_Name"].ToString()))
					userDefinedLoadsIndex++;
				
				// isFeed is stored as an integer; only 1 means a feed, and any other value means
				// not a feed.
				if(System.Convert.ToInt32(profiles.Tables["LoadDetails"].Rows[loadIndex]["isFeed"]) == 1)
					load.IsFeed = true;
				else
					load.IsFeed = false;

				// When no user-defined row matched, this index is out of range, the exception is
				// caught, and the whole load comes back as null.
				load.PeakPriceCapacity = Convert.ToDouble((profiles.UserDefinedLoads.Rows[userDefinedLoadsIndex])["Load_Peak"]);
				load.Capacity = Convert.ToDouble((profiles.UserDefinedLoads.Rows[userDefinedLoadsIndex])["Load_Base"]);
			
				return load;
			}
			catch(Exception)
			{
				return null;
			}
		}


		public static DataTable getAvailableLoads()
		{
			// A new, empty DataSet replaces the old one each time, so rows added before this call
			// are dropped.
			profiles = new dsLoadProfiles();
			refreshLoadProfiles();
			return profiles.Tables["LoadDetails"];
		}

    /// <summary>
		/// Get the Load Profiles DataSet
		/// </summary>
		/// <returns>The Load Profiles DataSet.</returns>
		public static dsLoadProfiles getLoadProfiles()
		{
			return profiles;
    }

     /// <summary>
		/// Adds a new load with the specified name, region ID, substation and also whether
		/// this particular load should be supplied by the generators or not.
		/// The added information is also entered into the database.
		/// </summary>
		/// <param name="loadName">The name of the load to add.</param>
		/// <param name="regionID">The ID of the region this load will be in.</param>
		/// <param name="substation">The name of the substation where the load must be connected.</param>
		/// <param name="isFeed">Whether this load is a feed or not.</param>
		/// <param name="tableID">The table ID of the load.</param>
		/// <returns>0 on success, 1 if the row could not be added, 2 if the database update failed.</returns>
    public static int addLoadDetails(string loadName, string regionID, string substation, int isFeed, int tableID)
    {
      try
      {
        // Accepting changes first leaves the new row as the only Added row, so the insert command
        // sends just that row.
        profiles.LoadDetails.AcceptChanges();

        DataRow newRow = profiles.Tables["LoadDetails"].NewRow();
        // Columns are set by position, so this order must match the LoadDetails table: name,
        // region, substation, isFeed, table ID.
        newRow[0] = loadName;
        newRow[1] = regionID;
        newRow[2] = substation;
        newRow[3] = isFeed;
        newRow[4] = tableID;
        profiles.LoadDetails.Rows.Add(newRow);
      
        LoadListEventArgs e = new LoadListEventArgs();
        // Listeners are told before the database write, so they may see a load whose insert then
        // fails with code 2.
        OnChanged(e);
      }
      catch(Exception)
      {
        return 1;
      }

      try
      {
        DataAccessManager.UpdateData(profiles.LoadDetails, "Insert_Load_Details");
      }
      catch(Exception)
      {
        return 2;
      }
		
      return 0;
    }

    /// <summary>
		/// Adds a load with the specified name its associated user defined parameter (peak and
		/// base demand).
		/// </summary>
		/// <param name="loadName">The name of the load to add.</param>
		/// <param name="baseUsage">The base usage tif the load.</param>
		/// <param name="peakUsage">The peak usage of the load.</param>
		public static void addUserDefinedLoads(string loadName, double baseUsage, double peakUsage)
		{
			// Marks earlier rows unchanged so the update below sends only the new row; exceptions
			// are not caught and reach the caller.
			profiles.UserDefinedLoads.AcceptChanges();

			// Add to the User Defined Loads
			DataRow newRow = profiles.UserDefinedLoads.NewRow();
			newRow[0] = loadName;
			newRow["Load_Peak"] = peakUsage;
			newRow["Load_Base"] = baseUsage;
			profiles.UserDefinedLoads.Rows.Add(newRow);
		
      DataAccessManager.UpdateData(profiles.Tables["UserDefinedLoads"], "Insert_User_Defined_Details");
		}

    public static event LoadListChangedEventHandler Changed;

    /// <summary>
    /// Method to any invoke when the Loads change
    /// </summary>
    /// <param name="e"></param>
    private static void OnChanged(LoadListEventArgs e) 
    {
      if (Changed != null)
        Changed(e);
    }

    public static void deleteLoad(int index)
    {
      // Accepting first means the only pending change is this deletion; the index is a row index
      // in LoadDetails.
      profiles.AcceptChanges();
      profiles.LoadDetails.Rows[index].Delete();
      DataAccessManager.UpdateData(profiles.Tables["LoadDetails"], "Insert_Load_Details");

      LoadListEventArgs e = new LoadListEventArgs();
      OnChanged(e);
      // Accepts again after the update so the deleted row leaves the table and later indexes line
      // up with the visible rows.
      profiles.AcceptChanges();  
    }

		#endregion Methods
	}
}
