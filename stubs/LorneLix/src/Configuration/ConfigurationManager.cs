// Stand-in for the maker's configuration service LorneLix.Configuration (ConfigurationManager): serves
// configuration DataSets by id from a folder on this machine. The folder is app setting
// "ConfigurationServiceFolder" (a relative path is taken from the program's folder); the configuration
// with id X is the file <folder>/X.xml, written by DataSet.WriteXml(file, XmlWriteMode.WriteSchema).
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using LorneLix.Licence;

namespace LorneLix.Configuration
{
	public static class ConfigurationManager
	{
		/// <summary>file: URL of the configuration folder, or "" when the setting is empty or missing.</summary>
		public static string ConfigurationServiceUrl
		{
			get
			{
				string folder = Folder;
				return folder == null ? string.Empty : new Uri(folder).AbsoluteUri;
			}
		}

		private static string Folder
		{
			get
			{
				string setting = System.Configuration.ConfigurationManager.AppSettings["ConfigurationServiceFolder"];
				if (string.IsNullOrEmpty(setting))
					return null;
				return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, setting));
			}
		}

		/// <summary>The configuration stored under configId, or null when there is none.</summary>
		public static DataSet GetConfig(string configId, bool showProgress, IWin32Window owner, ILicence licence)
		{
			string file = Folder == null || string.IsNullOrEmpty(configId) ? null : Path.Combine(Folder, configId + ".xml");
			if (file == null || !File.Exists(file))
				return null;
			DataSet config = new DataSet();
			config.ReadXml(file, XmlReadMode.ReadSchema);
			return config;
		}

		/// <summary>True when current holds the same data as the configuration served under configId.</summary>
		public static bool IsConfigCurrent(string configId, DataSet current, ILicence licence)
		{
			DataSet served = GetConfig(configId, false, null, licence);
			return served != null && current != null && served.GetXml() == current.GetXml();
		}
	}
}
