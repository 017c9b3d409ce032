// Stand-in for the maker's library LorneLix.Net.Http (HttpEngine): proxy settings kept as XML (proxy.xml),
// applied to WebRequest.DefaultWebProxy, a connection test of the service URLs and a small proxy dialog.
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LorneLix.Net.Http
{
	public static class HttpEngine
	{
		/// <summary>The URLs the start-up tests (set by the program).</summary>
		public static string[] TEST_URLS;

		private static ProxySettings _Settings = new ProxySettings();

		public static string ReadSettingsFromFile(string path)
		{
			return File.ReadAllText(path);
		}

		/// <summary>Reads settings written by WriteSettingsFile and applies them.</summary>
		public static void DeserializeSettings(string settings)
		{
			using (StringReader reader = new StringReader(settings))
				_Settings = (ProxySettings)new XmlSerializer(typeof(ProxySettings)).Deserialize(reader);
			Apply();
		}

		public static void WriteSettingsFile(string path)
		{
			using (StreamWriter writer = new StreamWriter(path))
				new XmlSerializer(typeof(ProxySettings)).Serialize(writer, _Settings);
		}

		/// <summary>
		/// Requests each URL in turn (empty ones are skipped; a file URL must name an existing file or
		/// folder) and returns the first failure, or null when all succeed.
		/// </summary>
		public static Exception TestHttpEngine(string[] urls)
		{
			foreach (string url in urls ?? new string[0])
			{
				if (string.IsNullOrEmpty(url))
					continue;
				try
				{
					Uri uri = new Uri(url);
					if (uri.IsFile)
					{
						if (!Directory.Exists(uri.LocalPath) && !File.Exists(uri.LocalPath))
							throw new DirectoryNotFoundException("Not found: " + uri.LocalPath);
						continue;
					}
					using (WebRequest.Create(uri).GetResponse()) { }
				}
				catch (Exception ex)
				{
					return ex;
				}
			}
			return null;
		}

		/// <summary>Lets the user choose system settings, no proxy or a custom proxy; OK applies the choice.</summary>
		public static DialogResult ShowSettingsDialog(IWin32Window owner)
		{
			using (Form form = new Form())
			{
				RadioButton system = new RadioButton { Text = "Use system proxy settings", Left = 12, Top = 12, Width = 300, Checked = _Settings.UseSystemSettings };
				RadioButton none = new RadioButton { Text = "No proxy", Left = 12, Top = 38, Width = 300, Checked = !_Settings.UseSystemSettings && !_Settings.UseCustomProxy };
				RadioButton custom = new RadioButton { Text = "Proxy address:", Left = 12, Top = 64, Width = 110, Checked = !_Settings.UseSystemSettings && _Settings.UseCustomProxy };
				TextBox address = new TextBox { Left = 126, Top = 64, Width = 220, Text = _Settings.CustomProxy ?? string.Empty };
				Button ok = new Button { Text = "OK", Left = 190, Top = 100, DialogResult = DialogResult.OK };
				Button cancel = new Button { Text = "Cancel", Left = 271, Top = 100, DialogResult = DialogResult.Cancel };
				form.Text = "HTTP Settings";
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.MinimizeBox = form.MaximizeBox = false;
				form.ClientSize = new Size(360, 136);
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				form.Controls.AddRange(new Control[] { system, none, custom, address, ok, cancel });

				DialogResult result = form.ShowDialog(owner);
				if (result == DialogResult.OK)
				{
					_Settings.UseSystemSettings = system.Checked;
					_Settings.UseCustomProxy = custom.Checked;
					_Settings.CustomProxy = address.Text.Trim();
					Apply();
				}
				return result;
			}
		}

		private static void Apply()
		{
			if (_Settings.UseSystemSettings)
				WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
			else if (_Settings.UseCustomProxy && !string.IsNullOrEmpty(_Settings.CustomProxy))
				WebRequest.DefaultWebProxy = new WebProxy(_Settings.CustomProxy, true);
			else
				WebRequest.DefaultWebProxy = null;
		}
	}

	/// <summary>The persisted proxy settings (proxy.xml).</summary>
	public class ProxySettings
	{
		public bool UseSystemSettings = true;
		public bool UseCustomProxy;
		public string CustomProxy = string.Empty;
	}
}
