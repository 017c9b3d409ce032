/*
 * Keeps a static in-memory list of load profiles and routes saves, deletes and lookups to per-type
 * save routines and to pelriTroDataAccess. saveLoadProfile appends to the list, picks a saver by
 * the load's type and then raises Changed. deleteLoadProfile removes an entry by list position and
 * from the store by name, then raises Changed. readAllLoadDetails replaces the shared list with
 * what pelriTroDataAccess returns, so a list fetched earlier through currentLoads is no longer the
 * shared one.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using LorneLix.Data.DatabaseAccess;

namespace lornelix.Plugins.LoadProfiles
{

	public class LoadProfileManager
	{
		/// <summary>
		/// Static, so every caller shares it; currentLoads, saveLoadProfile, deleteLoadProfile and
		/// readAllLoadDetails all read or replace it.
		/// </summary>
		private static ArrayList allLoads  = new ArrayList();

		//Property to set all the Loads
		public static ArrayList currentLoads
		{
			get { return allLoads; }
			set { allLoads = value; }
		}

		public static event LoadListChangedEventHandler Changed;


		/// <summary>
		/// Default Constructor
		/// </summary>
		public LoadProfileManager() 
		{
				
		}
		
		//Function to save LoadProfile
		public static int saveLoadProfile(LoadProfileInput lpi)
		{
			int iReturn = 0;
			//Assume no clash with LoadName
			allLoads.Add(lpi);
			// The profile is already in the list before this runs, whatever the save routine
			// returns; a type matching none of the three cases leaves iReturn at 0.
			switch(lpi.LoadDetails.loadType)
			{
				
				case LoadDetailsInput.TypeOfLoads.Simple :
					iReturn = SimpleLoad.saveLoadProfile(lpi);
					break;

				case LoadDetailsInput.TypeOfLoads.CSVImport :
					iReturn = CSVImportedLoad.saveLoadProfile(lpi);
					break;
				
				case LoadDetailsInput.TypeOfLoads.ExternalDB : 
					iReturn = ExternalDatabaseLoad.saveLoadProfile(lpi);

					break;
			}
			
			// Changed is raised after every save, whatever its result.
			LoadListEventArgs e = new LoadListEventArgs();
			OnChanged(e);
			return iReturn;
		}		

		public static LoadProfileInput readLoadProfile(String LoadName)
		{

			return new LoadProfileInput();
		}

		public static void deleteLoadProfile(String LoadName, int index)
		{
			// index must be the profile's position in allLoads and LoadName its name; the two are
			// not checked against each other. An out-of-range index throws here, before the stored
			// profile is deleted.
			allLoads.RemoveAt(index);
			pelriTroDataAccess.deleteLoadProfile(LoadName);
			LoadListEventArgs e = new LoadListEventArgs();
			OnChanged(e);
		}

		public static LoadProfileInput retrieveLoadProfile(String LoadName)
		{

			return pelriTroDataAccess.getLoadProfile(LoadName);
		}

		public static DataTable retrieveAllLoadDetails()
		{
			return new DataTable();

		}

		public static bool loadPeriodCheck(string LoadName, DateTime startDate, DateTime endDate)
		{
			return false;
		}

		//Function to add more to an existing load
		public static void addtoExistingLoad(LoadProfileInput lpi)
		{
			
		}

		public static bool keyExists(string LoadName)
		{
			LoadDetailsInput ldi = pelriTroDataAccess.getLoadDetails(LoadName);

			// A null result from the lookup means no load with that name is stored.
			if(ldi == null)
				return false;
			else
				return true;
		}

						
	 

		//Function to read all the Loads
		public static System.Collections.ArrayList readAllLoadDetails()
		{
			System.Collections.ArrayList allLoad = pelriTroDataAccess.getAllLoadDetails();
			allLoads = allLoad;
			return allLoad;
		}

		//Method to invoke when the Loads change
		public static void OnChanged(LoadListEventArgs e)
		{
			// Changed is null while no handler is registered.
			if (Changed != null)
				Changed(e);
		}
		

		public static LoadProfileInput fillLoadData(String LoadName)
		{
			return pelriTroDataAccess.getLoadProfile(LoadName);
		}

		public static LoadProfileInput fillLoadData(String LoadName, DateTime startDate, DateTime endDate, bool orderDesc)
		{
			return pelriTroDataAccess.getLoadProfile(LoadName, startDate, endDate, orderDesc);
		}

    public static LoadProfileInput fillLoadData(String LoadName, DateTime startDate, DateTime endDate, bool orderDesc, int UnitsUsed)
    {
      return pelriTroDataAccess.getLoadProfile(LoadName, startDate, endDate, orderDesc, UnitsUsed);
    }

		public static void addToCSVImport(String LoadName, LoadData data)
		{
			pelriTroDataAccess.addtoCSVImports(LoadName, data);
		}

		public static bool dateRangeCorrect(String LoadName, DateTime startDate, DateTime endDate)
		{
			DateTime min = pelriTroDataAccess.getMinTimestamp(LoadName);
			DateTime max = pelriTroDataAccess.getMaxTimestamp(LoadName);

			// Both bounds are inclusive: a startDate equal to the earliest stored timestamp and an
			// endDate equal to the latest one pass, while a range reaching one tick beyond either
			// end fails.
			if((startDate >= min) && (endDate <= max))
				return true;
			else
				return false;
		}

	}
}
