using System;
using System.Windows.Forms;

namespace lornelix.Plugins.LoadProfiles
{
	/// <summary>
	/// Shows a picture of an example load file (opened by "See an Example" in WizardChooser).
	/// The picture is a blank placeholder from ExamplePicture.resx.
	/// </summary>
	public class ExamplePicture : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;

		public ExamplePicture()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExamplePicture));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// ExamplePicture
			// 
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.pictureBox1);
			this.Name = "ExamplePicture";
			this.Text = "Example CSV File";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
