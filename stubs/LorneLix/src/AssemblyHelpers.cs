// Stand-in for the maker's library LorneLix (AssemblyHelpers): the program's common and per-user
// application-data folders, created when missing.
using System;
using System.IO;
using System.Windows.Forms;

namespace LorneLix
{
	public static class AssemblyHelpers
	{
		/// <summary>&lt;common app data&gt;/&lt;company&gt;/&lt;product&gt;, created when missing.</summary>
		public static string GetCommonApplicationDataDirectory()
		{
			return Create(Environment.SpecialFolder.CommonApplicationData);
		}

		/// <summary>&lt;roaming user app data&gt;/&lt;company&gt;/&lt;product&gt;, created when missing.</summary>
		public static string GetUserRoamingApplicationDataDirectory()
		{
			return Create(Environment.SpecialFolder.ApplicationData);
		}

		private static string Create(Environment.SpecialFolder folder)
		{
			string dir = Path.Combine(Environment.GetFolderPath(folder, Environment.SpecialFolderOption.Create),
				Safe(Application.CompanyName), Safe(Application.ProductName));
			Directory.CreateDirectory(dir);
			return dir;
		}

		private static string Safe(string name)
		{
			return string.IsNullOrEmpty(name) ? "pelriTro" : name;
		}
	}
}
