/*
 * Shows an error that ends the program as a modal dialog. HandleException creates the dialog,
 * shows it and disposes it once it is closed. The constructor builds all the controls in code, and
 * the details box starts hidden below the visible area. "More Details..." fills the box and makes
 * the window taller, once. "Report Error" passes the exception and program name to
 * FeedbackManager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace lornelix.pelriTro
{
	/// <summary>
	/// Shows an error that ended the program: the message, "More Details..." (the exception and
	/// the settings folder) and a report to support through FeedbackManager.
	/// </summary>
	public class ExceptionDialog : Form
	{
		private static readonly Serilog.ILogger _logger = Serilog.Log.ForContext<ExceptionDialog>();

		private readonly Exception exception;
		private readonly string programName;
		private Label messageLabel;
		private TextBox detailsTextBox;
		private Button okButton;
		private Button detailsButton;
		private Button reportButton;

		public static void HandleException(string programName, Exception ex, string message = null)
		{
			// The using block disposes the form after ShowDialog returns, because a form shown
			// modally is hidden, not disposed, when it closes.
			using (ExceptionDialog dialog = new ExceptionDialog(programName, ex, message))
			{
				dialog.ShowDialog();
			}
		}

		private ExceptionDialog(string programName, Exception ex, string message)
		{
			this.programName = programName;
			this.exception = ex;
			// Only a null message gets the default text. An empty string is shown as it is.
			if (message == null)
				message = "An unexpected error has occurred in " + programName + " and it has to close.\n\nClick \"Report Error\" to send an error report to support, or \"More Details...\" to see what happened.";

			Text = programName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(480, 150);

			messageLabel = new Label();
			messageLabel.Text = message;
			messageLabel.SetBounds(12, 12, 456, 90);

			okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds(393, 112, 75, 26);

			detailsButton = new Button();
			detailsButton.Text = "More Details...";
			detailsButton.SetBounds(12, 112, 110, 26);
			detailsButton.Click += detailsButton_Click;

			reportButton = new Button();
			reportButton.Text = "Report Error";
			reportButton.SetBounds(128, 112, 100, 26);
			reportButton.Click += reportButton_Click;

			detailsTextBox = new TextBox();
			detailsTextBox.Multiline = true;
			detailsTextBox.ReadOnly = true;
			detailsTextBox.ScrollBars = ScrollBars.Both;
			detailsTextBox.WordWrap = false;
			// The box starts at y 150, just below the 150-pixel client area. 150 + 200 + a
			// 12-pixel margin gives the 362 that detailsButton_Click grows the window to.
			detailsTextBox.SetBounds(12, 150, 456, 200);
			detailsTextBox.Visible = false;

			Controls.AddRange(new Control[] { messageLabel, okButton, detailsButton, reportButton, detailsTextBox });
			AcceptButton = okButton;
		}

		private void detailsButton_Click(object sender, EventArgs e)
		{
			// Only the first click fills the box and grows the window. Later clicks change
			// nothing.
			if (!detailsTextBox.Visible)
			{
				detailsTextBox.Text = "Settings folder: " + LorneLix.AssemblyHelpers.GetCommonApplicationDataDirectory() + Environment.NewLine + Environment.NewLine + exception;
				ClientSize = new Size(480, 362);
				detailsTextBox.Visible = true;
			}
		}

		private void reportButton_Click(object sender, EventArgs e)
		{
			try
			{
				FeedbackManager.ExecuteCommand(FeedbackManager.GenerateSupportEmailCommand(exception, programName, true));
			}
			catch (Exception ex)
			{
				// The failure is logged and swallowed, so the dialog stays open and OK still
				// closes it.
				_logger.Warning(ex, "Could not start the error report");
			}
		}
	}
}
