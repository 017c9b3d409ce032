using System;
using System.Windows.Forms;

namespace lornelix.Plugins
{
	/// <summary>
	/// Interface provides method and properties for implementing a client plugin within
	///	an application using the class ClientPluginManager.
	/// </summary>
	public interface IClientPlugin : IDisposable, IComparable
	{
		/// <summary>
		/// User control class added to dockable tab for display within the GUI.
		/// </summary>
		UserControl Interface { get; }

		/// <summary>
		/// Context sensitive menu added to the GUI when this tab becomes the active window.
		/// </summary>
		Menu Menu { get; }

		/// <summary>
		/// Returns the plugin name.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Returns the plugin description.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Returns the plugin sort key.
		/// </summary>
		string SortKey { get; }

		/// <summary>
		/// An event to report errors to the client ClientPluginManager - used to write status to splash screen and log.
		/// </summary>
		event ClientPluginErrorEventHandler ClientPluginError;

		/// <summary>
		/// Called by the ClientPluginManager when all plug-ins have been properly loaded.
		/// </summary>
		void Start();

		/// <summary>
		/// Locks the plugin's user interface so that it cannot be used.
		/// </summary>
		void Lock();

		/// <summary>
		/// Unlocks the plugin's user interface again.
		/// </summary>
		void Unlock();
	}
}
