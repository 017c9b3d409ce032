using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis.PredispatchVariance
{
	/// <summary>
	/// Help page of the Predispatch Convergence analyser, shown by the Help button; laid out like CS_Welcome.
	/// </summary>
	public class PV_Welcome : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblHeaderA;
		private System.Windows.Forms.Label lblHeaderB;
		private System.Windows.Forms.Label lblInfoBA;
		private System.Windows.Forms.Label lblHeaderC;
		private System.Windows.Forms.Label lblInfoCA;
		private System.Windows.Forms.Label lblHeaderCA;
		private System.Windows.Forms.Label lblInfoCAA;
		private System.Windows.Forms.Label lblInfoCAB;
		private System.Windows.Forms.Label lvlInfoCAC;
		private System.Windows.Forms.Label lblHeaderD;
		private System.Windows.Forms.Label lblInfoDA;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label7;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#region Initialise Component
		private void InitializeComponent()
		{
			this.lblHeaderA = new System.Windows.Forms.Label();
			this.lblHeaderB = new System.Windows.Forms.Label();
			this.lblInfoBA = new System.Windows.Forms.Label();
			this.lblHeaderC = new System.Windows.Forms.Label();
			this.lblInfoCA = new System.Windows.Forms.Label();
			this.lblHeaderCA = new System.Windows.Forms.Label();
			this.lblInfoCAA = new System.Windows.Forms.Label();
			this.lblInfoCAB = new System.Windows.Forms.Label();
			this.lvlInfoCAC = new System.Windows.Forms.Label();
			this.lblHeaderD = new System.Windows.Forms.Label();
			this.lblInfoDA = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblHeaderA
			// 
			this.lblHeaderA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHeaderA.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeaderA.Location = new System.Drawing.Point(8, 8);
			this.lblHeaderA.Name = "lblHeaderA";
			this.lblHeaderA.Size = new System.Drawing.Size(800, 24);
			this.lblHeaderA.TabIndex = 0;
			this.lblHeaderA.Text = @"Welcome to the Predispatch Convergence Analyser";
			// 
			// lblHeaderB
			// 
			this.lblHeaderB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHeaderB.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeaderB.Location = new System.Drawing.Point(24, 40);
			this.lblHeaderB.Name = "lblHeaderB";
			this.lblHeaderB.Size = new System.Drawing.Size(816, 24);
			this.lblHeaderB.TabIndex = 1;
			this.lblHeaderB.Text = @"What can I do with this Analyser?";
			// 
			// lblInfoBA
			// 
			this.lblInfoBA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoBA.Location = new System.Drawing.Point(32, 64);
			this.lblInfoBA.Name = "lblInfoBA";
			this.lblInfoBA.Size = new System.Drawing.Size(800, 64);
			this.lblInfoBA.TabIndex = 2;
			this.lblInfoBA.Text = @"   This Analysis tool shows how the pre-dispatch price forecast for one trading period in a region has changed over the successive pre-dispatch runs of the two days before it, and how it compares with the spot price of that trading period.";
			// 
			// lblHeaderC
			// 
			this.lblHeaderC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHeaderC.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeaderC.Location = new System.Drawing.Point(24, 136);
			this.lblHeaderC.Name = "lblHeaderC";
			this.lblHeaderC.Size = new System.Drawing.Size(816, 24);
			this.lblHeaderC.TabIndex = 3;
			this.lblHeaderC.Text = @"How does the Predispatch Convergence Analyser work?";
			// 
			// lblInfoCA
			// 
			this.lblInfoCA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoCA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoCA.Location = new System.Drawing.Point(40, 160);
			this.lblInfoCA.Name = "lblInfoCA";
			this.lblInfoCA.Size = new System.Drawing.Size(792, 80);
			this.lblInfoCA.TabIndex = 4;
			this.lblInfoCA.Text = @"   The Query contains a single Graph, drawn against the pre-dispatch run period. Each Input shows the spot price of the trading period as a point, the base pre-dispatch forecast, the trending estimate of the trading price and a line for each pre-dispatch price sensitivity of the region. Non-standard sensitivities (+-500 and beyond) are shown only when the Input includes them.";
			// 
			// lblHeaderCA
			// 
			this.lblHeaderCA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHeaderCA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeaderCA.Location = new System.Drawing.Point(32, 248);
			this.lblHeaderCA.Name = "lblHeaderCA";
			this.lblHeaderCA.Size = new System.Drawing.Size(808, 16);
			this.lblHeaderCA.TabIndex = 5;
			this.lblHeaderCA.Text = @"Common Definitions";
			// 
			// lblInfoCAA
			// 
			this.lblInfoCAA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoCAA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoCAA.Location = new System.Drawing.Point(40, 264);
			this.lblInfoCAA.Name = "lblInfoCAA";
			this.lblInfoCAA.Size = new System.Drawing.Size(784, 32);
			this.lblInfoCAA.TabIndex = 6;
			this.lblInfoCAA.Text = @"Query: A query is a collection of one or more Inputs, overlayed on the same display.";
			// 
			// lblInfoCAB
			// 
			this.lblInfoCAB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoCAB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoCAB.Location = new System.Drawing.Point(40, 296);
			this.lblInfoCAB.Name = "lblInfoCAB";
			this.lblInfoCAB.Size = new System.Drawing.Size(784, 48);
			this.lblInfoCAB.TabIndex = 7;
			this.lblInfoCAB.Text = @"Input: An input is represented by a plain text description of what you want the Analyser to calculate. All you need to do is click on the blue links in the description in order to change what data the Input will display when calculated.";
			// 
			// lvlInfoCAC
			// 
			this.lvlInfoCAC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvlInfoCAC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvlInfoCAC.Location = new System.Drawing.Point(40, 344);
			this.lvlInfoCAC.Name = "lvlInfoCAC";
			this.lvlInfoCAC.Size = new System.Drawing.Size(784, 48);
			this.lvlInfoCAC.TabIndex = 8;
			this.lvlInfoCAC.Text = @"Graph: The input you have selected is highlighted on the Graph, so you can easily distinguish which series you are going to modify. The chart buttons switch between the Graph and a table of the values.";
			// 
			// lblHeaderD
			// 
			this.lblHeaderD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHeaderD.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeaderD.Location = new System.Drawing.Point(24, 400);
			this.lblHeaderD.Name = "lblHeaderD";
			this.lblHeaderD.Size = new System.Drawing.Size(816, 24);
			this.lblHeaderD.TabIndex = 9;
			this.lblHeaderD.Text = @"Thats great, but how do I get started?";
			// 
			// lblInfoDA
			// 
			this.lblInfoDA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoDA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoDA.Location = new System.Drawing.Point(40, 424);
			this.lblInfoDA.Name = "lblInfoDA";
			this.lblInfoDA.Size = new System.Drawing.Size(784, 48);
			this.lblInfoDA.TabIndex = 10;
			this.lblInfoDA.Text = @"   To get started, click on the New Query button in the toolbar at the top of the screen. You will be prompted for a name for your new Query. After you have entered the name, a new tab will appear.";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(40, 472);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(784, 80);
			this.label1.TabIndex = 11;
			this.label1.Text = @"   At that point, you can add Inputs to the new Query with the New Input button. Areas underlined and in blue can be modified to alter the data that the Input will create. Once you have the Input description correct, click the ""Calculate"" button to display the results on the Graph. Unless you calculate an Input, it will not be displayed on the Graph. Uncalculated Inputs are marked as such.";
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(24, 560);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(816, 24);
			this.label7.TabIndex = 12;
			this.label7.Text = @"Enjoy the Predispatch Convergence Analyser!";
			// 
			// PV_Welcome
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblInfoDA);
			this.Controls.Add(this.lblHeaderD);
			this.Controls.Add(this.lvlInfoCAC);
			this.Controls.Add(this.lblInfoCAB);
			this.Controls.Add(this.lblInfoCAA);
			this.Controls.Add(this.lblHeaderCA);
			this.Controls.Add(this.lblInfoCA);
			this.Controls.Add(this.lblHeaderC);
			this.Controls.Add(this.lblInfoBA);
			this.Controls.Add(this.lblHeaderB);
			this.Controls.Add(this.lblHeaderA);
			this.Name = "PV_Welcome";
			this.Size = new System.Drawing.Size(848, 600);
			this.ResumeLayout(false);

		}
		#endregion
		public PV_Welcome()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
