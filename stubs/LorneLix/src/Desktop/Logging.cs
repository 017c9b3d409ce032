// Stand-in for the maker's library LorneLix.Desktop (Logging): sets up Serilog's global logger with one
// log file per session in <common app data>/Logs; header lines go into that file.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Serilog;

namespace LorneLix.Desktop
{
	public static class Logging
	{
		/// <summary>
		/// Configures Serilog.Log.Logger to write to a new session file
		/// &lt;common app data&gt;/Logs/&lt;product&gt;_&lt;yyyyMMdd_HHmmss&gt;_&lt;pid&gt;.log and writes the header
		/// (product and version). Disposing the result flushes and closes the log; with compressLogFiles
		/// the closed file is then replaced by &lt;file&gt;.gz.
		/// </summary>
		public static IDisposable SetupLogging(string productName, string productVersion, bool compressLogFiles)
		{
			string logDirectory = Path.Combine(AssemblyHelpers.GetCommonApplicationDataDirectory(), "Logs");
			Directory.CreateDirectory(logDirectory);
			string sessionLogFile = Path.Combine(logDirectory, string.Format("{0}_{1:yyyyMMdd_HHmmss}_{2}.log",
				productName, DateTime.Now, Process.GetCurrentProcess().Id));

			Log.Logger = new LoggerConfiguration()
				.MinimumLevel.Debug()
				.WriteTo.File(sessionLogFile, shared: true,
					outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {SourceContext} {Message:lj}{NewLine}{Exception}")
				.CreateLogger();

			SessionLogger.AddLogFileHeader("Product", productName + " " + productVersion);
			SessionLogger.AddLogFileHeader("Machine", Environment.MachineName);

			return Disposables.Disposable.Create(() =>
			{
				Log.CloseAndFlush();
				if (compressLogFiles)
					Compress(sessionLogFile);
			});
		}

		/// <summary>Replaces the closed log file by file.gz.</summary>
		private static void Compress(string file)
		{
			using (FileStream input = File.OpenRead(file))
			using (FileStream output = File.Create(file + ".gz"))
			using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
				input.CopyTo(gzip);
			File.Delete(file);
		}

		public static class SessionLogger
		{
			/// <summary>Writes a header line "name: value" into the session log file.</summary>
			public static void AddLogFileHeader(string name, string value)
			{
				Log.Information("{HeaderName}: {HeaderValue}", name, value);
			}
		}
	}
}
