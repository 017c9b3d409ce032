namespace lornelix.Plugins.LoadProfiles
{
	/// <summary>
	/// Saves a load whose readings live in an external database (the details row only).
	/// </summary>
	public class ExternalDatabaseLoad
	{
		public static int saveLoadProfile(LoadProfileInput lpi)
		{
			return pelriTroDataAccess.writeLoadProfile(lpi);
		}
	}
}
