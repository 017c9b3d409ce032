namespace lornelix.Plugins
{
	/// <summary>
	/// Interface provides methods and properties for implementing the user
	///	interface of a client plugin.
	/// </summary>
	public interface IClientPlugin_Interface
	{
	  /// <summary>
		/// Gets or sets the plugin object associated with this interface.
		/// </summary>
		/// <remarks>This pointer is maintained so that the interface object can get back to the 
		/// plugin object if needed.</remarks>
		IClientPlugin ParentPlugin { get; set; }

	}
}
