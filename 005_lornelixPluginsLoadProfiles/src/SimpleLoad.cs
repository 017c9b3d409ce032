namespace lornelix.Plugins.LoadProfiles
{
	/// <summary>
	/// Saves a Simple load (details plus base and peak), as CSVImportedLoad does for CSV loads.
	/// </summary>
	public class SimpleLoad
	{
		public static int saveLoadProfile(LoadProfileInput lpi)
		{
			return pelriTroDataAccess.writeLoadProfile(lpi);
		}
	}
}
