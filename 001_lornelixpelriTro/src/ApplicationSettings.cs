using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

namespace lornelix.pelriTro
{
	/// <summary>
	/// The program's saved state (SettingsState: window bounds and state, selected plugin), kept as
	/// a SOAP file in the common application-data folder.
	/// </summary>
	internal static class ApplicationSettings
	{
		private const string STATE_FILENAME = "pelriTroSettings.xml";

		static SettingsState state = new SettingsState();

		internal static string StateFile
		{
			get { return Path.Combine(LorneLix.AssemblyHelpers.GetCommonApplicationDataDirectory(), STATE_FILENAME); }
		}

		internal static Rectangle DesktopBounds
		{
			get { return state.DesktopBounds; }
			set { state.DesktopBounds = value; }
		}

		internal static FormWindowState WindowState
		{
			get { return state.WindowState; }
			set { state.WindowState = value; }
		}

		internal static string SelectedPluginName
		{
			get { return state.SelectedPluginName; }
			set { state.SelectedPluginName = value; }
		}

		/// <summary>
		/// Reads the saved state and returns true. Without a file, or when the file cannot be read
		/// (the exception goes to the caller), the current state stays.
		/// </summary>
		internal static bool Load()
		{
			if (!File.Exists(StateFile))
				return false;

			using (Stream s = File.Open(StateFile, FileMode.Open, FileAccess.Read))
			{
				SoapFormatter formatter = new SoapFormatter();
				formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				state = (SettingsState)formatter.Deserialize(s);
			}
			return true;
		}

		internal static void Save()
		{
			using (Stream s = File.Open(StateFile, FileMode.Create))
			{
				SoapFormatter formatter = new SoapFormatter();
				formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				formatter.Serialize(s, state);
			}
		}
	}
}
