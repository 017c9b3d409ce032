/*
 * Builds a mailto link that pre-fills a support error report with licence, program and system
 * details, then opens it. GenerateSupportEmailCommand produces the link and ExecuteCommand trims
 * it before passing it to Process.Start.
 */
using System;
using System.Windows.Forms;
using System.Media;
using LorneLix.Licence;

namespace lornelix.pelriTro
{
	internal static class FeedbackManager
	{		
		/// <summary>
		/// Line feed (URL-encoded as %0A with the rest of the body), so each field starts on its own
		/// line in the mail client's body.
		/// </summary>
		private const string _newLine = "\n";
		/// <summary>
		/// Most characters of the whole command that ExecuteCommand passes on.
		/// </summary>
		private const int _maxUrlLength = 1000;
		
		/// <summary>
		/// The unrecoverable flag only changes the subject wording. The body is the same either
		/// way.
		/// </summary>
		public static string GenerateSupportEmailCommand(Exception ex, string programName, bool unrecoverable)
		{			
			string subject = "";
			if (unrecoverable)
			{
				subject = "Error Report: Unrecoverable error in " + programName;
			}
			else
			{
				subject = "Error Report: Recoverable error in " + programName;
			}
			
			string body = "";
			// If reading the licence or environment throws, the body keeps only the text built
			// before the failure, and a link is still returned.
			try
			{
				ILicence l = Startup.Licence;
				
				body = "This is an error report for " + programName + ". Please fill out any details below that you feel may help us solve the problem and then click send." + _newLine;
				body += _newLine;
				body += "What went wrong: " + _newLine + _newLine;
				body += "I was doing this: " +  _newLine + _newLine;
				body += "Contact details (if you want us to call you for support): " +  _newLine + _newLine;
				body += "----------------------------------------------------" + _newLine;
				body += "Time: " + DateTime.Now.ToString() + "" + _newLine;
				body += "Registered To: " + l.RegisteredTo + "" + _newLine;
				body += "Licence ID: " + l.LicenceId.ToString() + "" + _newLine;
				body += "Licence Name: " + l.LicenceName + "" + _newLine;
				body += "Expiry Date: " + l.ExpiryDate.ToString() + "" + _newLine;
				body += "Product: " + l.Product + "" + _newLine;
				body += "Program Name: " + l.ProgramName + "" + _newLine;
				body += "Program Version: " + l.ProgramVersion + "" + _newLine;
				body += "Program Location: " + Environment.CurrentDirectory + "" + _newLine;
				body += "Operating System: " + Environment.OSVersion.ToString() + "" + _newLine;
				body += "System User: " + Environment.UserName + _newLine;
				
				// A null exception gives a report with no error text after the system details.
				if (ex != null)
				{
					body += "----------------------------------------------------" + _newLine;
					body += ex.Message;
				}
			}
			catch
			{
			}
			
			// EscapeDataString percent-encodes spaces, ampersands and line feeds so that the
			// subject and body stay single query values.
			return "mailto:support@vendor.example?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body);
		}
		
		public static void ExecuteCommand(string command)
		{
			// A command longer than 1000 characters is cut to its first 1000.
			if (command.Length > _maxUrlLength)
			{
				command = command.Substring(0, _maxUrlLength);
			}
			System.Diagnostics.Process.Start(command);
		}
	}
}
