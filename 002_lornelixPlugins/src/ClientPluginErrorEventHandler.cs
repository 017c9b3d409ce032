namespace lornelix.Plugins
{

	/// <summary>
	/// Represents a method that will handle the ClientPluginError event of the Plugin object.
	/// </summary>
	public delegate void ClientPluginErrorEventHandler(object sender, ClientPluginErrorEventArgs e);
}
