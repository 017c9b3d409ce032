using System;
using System.Drawing;
using System.Windows.Forms;

namespace lornelix.pelriTro
{
	/// <summary>
	/// The start-up window: the product name and version, a status line and a detail line.
	/// Startup.Main sets the lines outside a message loop, so each setter repaints at once and lets
	/// the window system's pending messages (showing, painting) through.
	/// </summary>
	public class SplashScreen : Form
	{
		private Label productLabel;
		private Label informationLabel;
		private Label detailLabel;

		public SplashScreen()
		{
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(420, 160);
			BackColor = Color.White;
			Text = Application.ProductName;

			productLabel = new Label();
			productLabel.Text = Application.ProductName + " " + Application.ProductVersion;
			productLabel.Font = new Font(Font.FontFamily, 18F, FontStyle.Bold);
			productLabel.SetBounds(16, 16, 388, 48);

			informationLabel = new Label();
			informationLabel.SetBounds(16, 84, 388, 24);

			detailLabel = new Label();
			detailLabel.SetBounds(16, 112, 388, 36);

			Controls.Add(productLabel);
			Controls.Add(informationLabel);
			Controls.Add(detailLabel);
		}

		public string InformationText
		{
			get { return informationLabel.Text; }
			set
			{
				informationLabel.Text = value;
				Refresh();
				Application.DoEvents();
			}
		}

		public string DetailText
		{
			get { return detailLabel.Text; }
			set
			{
				detailLabel.Text = value;
				Refresh();
				Application.DoEvents();
			}
		}
	}
}
