namespace lornelix.Plugins.LoadProfiles
{
	/// <summary>
	/// Raised by LoadProfileManager.Changed and LoadProfilesData.Changed when the list of loads changes.
	/// </summary>
	public delegate void LoadListChangedEventHandler(LoadListEventArgs e);
}
