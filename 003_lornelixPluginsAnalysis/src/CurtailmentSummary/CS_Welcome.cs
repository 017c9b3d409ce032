/*
 * Scrollable help panel of fixed headings, explanatory text, one picture and one link describing
 * the curtailment summary analyser. The constructor builds the whole layout once through
 * InitializeComponent. Clicking the link opens a support web page through the shell.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis.CurtailmentSummary
{
	public class CS_Welcome : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblHeaderA;
		private System.Windows.Forms.Label lblHeaderB;
		private System.Windows.Forms.Label lblInfoBA;
		private System.Windows.Forms.Label lblHeaderC;
		private System.Windows.Forms.Label lblHeaderCA;
		private System.Windows.Forms.Label lblInfoCAA;
		private System.Windows.Forms.Label lblHeaderD;
		private System.Windows.Forms.Label lblInfoCAB;
		private System.Windows.Forms.Label lvlInfoCAC;
		private System.Windows.Forms.PictureBox picCABA;
		private System.Windows.Forms.Label lblInfoCABA;
		private System.Windows.Forms.Label lblInfoDA;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblHeaderE;
		private System.Windows.Forms.LinkLabel lnklEA;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblInfoEB;
		private System.Windows.Forms.Label lblInfoEBA;
		private System.Windows.Forms.Label lblInfoEBB;
		private System.Windows.Forms.Label lblInfoEBC;
		private System.Windows.Forms.Label lblInfoCA;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        #region Initialise Component
        /// <summary>
        /// Creates every control, then sets its fonts, anchors and positions between SuspendLayout
        /// and ResumeLayout(false), so layout is not recomputed after each property. The picture
        /// comes from the class's resources under the key "picCABA.Image", so that entry must exist
        /// or the control fails to build.
        /// </summary>
        private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CS_Welcome));
			this.lblHeaderA = new System.Windows.Forms.Label();
			this.lblHeaderB = new System.Windows.Forms.Label();
			this.lblInfoBA = new System.Windows.Forms.Label();
			this.lblHeaderC = new System.Windows.Forms.Label();
			this.lblHeaderCA = new System.Windows.Forms.Label();
			this.lblInfoCAA = new System.Windows.Forms.Label();
			this.lblHeaderD = new System.Windows.Forms.Label();
			this.lblInfoCAB = new System.Windows.Forms.Label();
			this.lvlInfoCAC = new System.Windows.Forms.Label();
			this.picCABA = new System.Windows.Forms.PictureBox();
			this.lblInfoCABA = new System.Windows.Forms.Label();
			this.lblInfoDA = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblHeaderE = new System.Windows.Forms.Label();
			this.lnklEA = new System.Windows.Forms.LinkLabel();
			this.lblInfoEB = new System.Windows.Forms.Label();
			this.lblInfoEBA = new System.Windows.Forms.Label();
			this.lblInfoEBB = new System.Windows.Forms.Label();
			this.lblInfoEBC = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.lblInfoCA = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblHeaderA
			// 
			this.lblHeaderA.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeaderA.Location = new System.Drawing.Point(8, 8);
			this.lblHeaderA.Name = "lblHeaderA";
			this.lblHeaderA.Size = new System.Drawing.Size(800, 24);
			this.lblHeaderA.TabIndex = 0;
			this.lblHeaderA.Text = "Welcome to the Curtailment Summary Analyser";
			// 
			// lblHeaderB
			// 
			this.lblHeaderB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHeaderB.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeaderB.Location = new System.Drawing.Point(24, 40);
			this.lblHeaderB.Name = "lblHeaderB";
			this.lblHeaderB.Size = new System.Drawing.Size(816, 24);
			this.lblHeaderB.TabIndex = 2;
			this.lblHeaderB.Text = "What can I do with this Analyser?";
			// 
			// lblInfoBA
			// 
			this.lblInfoBA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoBA.Location = new System.Drawing.Point(32, 64);
			this.lblInfoBA.Name = "lblInfoBA";
			this.lblInfoBA.Size = new System.Drawing.Size(800, 48);
			this.lblInfoBA.TabIndex = 3;
			this.lblInfoBA.Text = @"   This Analysis tool has been designed to enable you to easily see the value in curtailing your load by sucessively removing the highest spot price values during a series of equations, allowing you to see how much you would save by curtailing your load during those periods.";
			// 
			// lblHeaderC
			// 
			this.lblHeaderC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHeaderC.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeaderC.Location = new System.Drawing.Point(24, 112);
			this.lblHeaderC.Name = "lblHeaderC";
			this.lblHeaderC.Size = new System.Drawing.Size(816, 24);
			this.lblHeaderC.TabIndex = 4;
			this.lblHeaderC.Text = "How does the Curtailment Summary Analyser work?";
			// 
			// lblHeaderCA
			// 
			this.lblHeaderCA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHeaderCA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeaderCA.Location = new System.Drawing.Point(32, 200);
			this.lblHeaderCA.Name = "lblHeaderCA";
			this.lblHeaderCA.Size = new System.Drawing.Size(808, 16);
			this.lblHeaderCA.TabIndex = 5;
			this.lblHeaderCA.Text = "Common Definitions";
			// 
			// lblInfoCAA
			// 
			this.lblInfoCAA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoCAA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoCAA.Location = new System.Drawing.Point(40, 216);
			this.lblInfoCAA.Name = "lblInfoCAA";
			this.lblInfoCAA.Size = new System.Drawing.Size(784, 48);
			this.lblInfoCAA.TabIndex = 6;
			this.lblInfoCAA.Text = @"Query: A query is a collection of one or more Inputs, overlayed on the same display. You might wish to compare the differences between curtailing 6 hours in a time period for a specified load (Input A) vs curtailing 12 hours in that same time period for the same load (Input B).";
			// 
			// lblHeaderD
			// 
			this.lblHeaderD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHeaderD.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeaderD.Location = new System.Drawing.Point(24, 440);
			this.lblHeaderD.Name = "lblHeaderD";
			this.lblHeaderD.Size = new System.Drawing.Size(816, 24);
			this.lblHeaderD.TabIndex = 7;
			this.lblHeaderD.Text = "Thats great, but how do I get started?";
			// 
			// lblInfoCAB
			// 
			this.lblInfoCAB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoCAB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoCAB.Location = new System.Drawing.Point(40, 264);
			this.lblInfoCAB.Name = "lblInfoCAB";
			this.lblInfoCAB.Size = new System.Drawing.Size(784, 48);
			this.lblInfoCAB.TabIndex = 8;
			this.lblInfoCAB.Text = @"Input: An input is represented by a plain text description of what you want the Analyser to calculate. All you need to do is click on the blue links in the description in order to change what data the Input will display when calculated. ";
			// 
			// lvlInfoCAC
			// 
			this.lvlInfoCAC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvlInfoCAC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvlInfoCAC.Location = new System.Drawing.Point(40, 400);
			this.lvlInfoCAC.Name = "lvlInfoCAC";
			this.lvlInfoCAC.Size = new System.Drawing.Size(784, 40);
			this.lvlInfoCAC.TabIndex = 9;
			this.lvlInfoCAC.Text = @"Graph: The Curtailment Summary query contains a single Graph. The results from each Input are overlayed on this Graph. On this Graph, the input you have selected is highlighted, so you can easily distinguish which lines on the graph you are going to modify.";
			// 
			// picCABA
			// 
			this.picCABA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.picCABA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picCABA.Image = ((System.Drawing.Image)(resources.GetObject("picCABA.Image")));
			this.picCABA.Location = new System.Drawing.Point(40, 304);
			this.picCABA.Name = "picCABA";
			this.picCABA.Size = new System.Drawing.Size(784, 56);
			this.picCABA.TabIndex = 10;
			this.picCABA.TabStop = false;
			// 
			// lblInfoCABA
			// 
			this.lblInfoCABA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoCABA.Location = new System.Drawing.Point(56, 360);
			this.lblInfoCABA.Name = "lblInfoCABA";
			this.lblInfoCABA.Size = new System.Drawing.Size(752, 32);
			this.lblInfoCABA.TabIndex = 11;
			this.lblInfoCABA.Text = @"The blue underlined areas in the image above represent parts of the Input that you can change. Simply click on the area you wish to change, and the appropriate method of change will appear (like a drop-down box or something similar).";
			// 
			// lblInfoDA
			// 
			this.lblInfoDA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoDA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoDA.Location = new System.Drawing.Point(40, 464);
			this.lblInfoDA.Name = "lblInfoDA";
			this.lblInfoDA.Size = new System.Drawing.Size(784, 48);
			this.lblInfoDA.TabIndex = 12;
			this.lblInfoDA.Text = @"   To get started, click on the New Query button in the toolbar at the top of the screen. You will be prompted for a name for your new Query. After you have entered the name, a new tab will appear. The Curtailment Summary Analyser requires a Load Profile to work, which can be accessed using the ""myLoads"" tab.";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(40, 512);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(784, 48);
			this.label1.TabIndex = 13;
			this.label1.Text = @"   At that point, you can choose to add Inputs to the new Query using the buttons on the screen. When you add an Input, you will be presented with a plain-text description of the Input. Areas underlined and in blue can be modified to alter the data that the Input will create. Once you have the Input description correct, click the ""Calculate"" button to display the results on the Graph.";
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(40, 568);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(784, 48);
			this.label2.TabIndex = 14;
			this.label2.Text = "   Your Query can contain more than one Input. Whenever you click the Add Input " +
				"button, a new Input will be added to your Query. You can freely select each Inpu" +
				"t by using the controls on the screen. Remember though, unless you calculate an " +
				"Input, it will not be displayed on the Graph. Uncalculated Inputs are marked as " +
				"such.";
			// 
			// lblHeaderE
			// 
			this.lblHeaderE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHeaderE.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeaderE.Location = new System.Drawing.Point(24, 624);
			this.lblHeaderE.Name = "lblHeaderE";
			this.lblHeaderE.Size = new System.Drawing.Size(816, 24);
			this.lblHeaderE.TabIndex = 15;
			this.lblHeaderE.Text = "I\'m lost, where can I get more help?";
			// 
			// lnklEA
			// 
			this.lnklEA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnklEA.Location = new System.Drawing.Point(40, 648);
			this.lnklEA.Name = "lnklEA";
			this.lnklEA.Size = new System.Drawing.Size(752, 23);
			this.lnklEA.TabIndex = 16;
			this.lnklEA.TabStop = true;
			this.lnklEA.Text = "You can click here to contact our support line directly.";
			this.lnklEA.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklEA_LinkClicked);
			// 
			// lblInfoEB
			// 
			this.lblInfoEB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoEB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoEB.Location = new System.Drawing.Point(40, 680);
			this.lblInfoEB.Name = "lblInfoEB";
			this.lblInfoEB.Size = new System.Drawing.Size(784, 40);
			this.lblInfoEB.TabIndex = 17;
			this.lblInfoEB.Text = "If you would prefer to talk to one of our staff, you can contact us through any o" +
				"f the following channels. We\'re more than happy to give you any more information" +
				" you may need.";
			// 
			// lblInfoEBA
			// 
			this.lblInfoEBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoEBA.ForeColor = System.Drawing.Color.Blue;
			this.lblInfoEBA.Location = new System.Drawing.Point(48, 712);
			this.lblInfoEBA.Name = "lblInfoEBA";
			this.lblInfoEBA.Size = new System.Drawing.Size(224, 16);
			this.lblInfoEBA.TabIndex = 18;
			this.lblInfoEBA.Text = "Toll Free 1300 555 000";
			// 
			// lblInfoEBB
			// 
			this.lblInfoEBB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoEBB.ForeColor = System.Drawing.Color.Blue;
			this.lblInfoEBB.Location = new System.Drawing.Point(48, 728);
			this.lblInfoEBB.Name = "lblInfoEBB";
			this.lblInfoEBB.Size = new System.Drawing.Size(224, 16);
			this.lblInfoEBB.TabIndex = 19;
			this.lblInfoEBB.Text = "Tel +61 (0)7 5550 0100";
			// 
			// lblInfoEBC
			// 
			this.lblInfoEBC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoEBC.ForeColor = System.Drawing.Color.Blue;
			this.lblInfoEBC.Location = new System.Drawing.Point(48, 744);
			this.lblInfoEBC.Name = "lblInfoEBC";
			this.lblInfoEBC.Size = new System.Drawing.Size(224, 16);
			this.lblInfoEBC.TabIndex = 20;
			this.lblInfoEBC.Text = "Fax +61 (0)7 5550 0101";
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(24, 776);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(816, 24);
			this.label7.TabIndex = 21;
			this.label7.Text = "Enjoy the Curtailment Summary Analyser!";
			// 
			// lblInfoCA
			// 
			this.lblInfoCA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfoCA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfoCA.Location = new System.Drawing.Point(40, 136);
			this.lblInfoCA.Name = "lblInfoCA";
			this.lblInfoCA.Size = new System.Drawing.Size(792, 64);
			this.lblInfoCA.TabIndex = 22;
			this.lblInfoCA.Text = @"   You start with a Query, created by clicking on the New Query button above. This Query is blank, and you will need to add Inputs to it in order to display anything. The Query contains a single Graph, used to display the results from calculating your Inputs. Each Curtailment Summary Input will create 2 lines on the graph, showing the average cost incurred and the percentage saving as the number of hours curtailed increases (up to some maximum value).";
			// 
			// CS_Welcome
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.lblInfoCA);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.lblInfoEBC);
			this.Controls.Add(this.lblInfoEBB);
			this.Controls.Add(this.lblInfoEBA);
			this.Controls.Add(this.lblInfoEB);
			this.Controls.Add(this.lnklEA);
			this.Controls.Add(this.lblHeaderE);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblInfoDA);
			this.Controls.Add(this.lblHeaderA);
			this.Controls.Add(this.lblInfoCABA);
			this.Controls.Add(this.picCABA);
			this.Controls.Add(this.lvlInfoCAC);
			this.Controls.Add(this.lblInfoCAB);
			this.Controls.Add(this.lblHeaderD);
			this.Controls.Add(this.lblInfoCAA);
			this.Controls.Add(this.lblHeaderCA);
			this.Controls.Add(this.lblHeaderC);
			this.Controls.Add(this.lblInfoBA);
			this.Controls.Add(this.lblHeaderB);
			this.Name = "CS_Welcome";
			this.Size = new System.Drawing.Size(848, 800);
			this.ResumeLayout(false);

		}
		#endregion
		public CS_Welcome()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose; a finalizer call passes
			// false and skips them.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void lnklEA_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo("http://support.example/contact/help.asp");
			// Shell execution is needed so that a web address, rather than an executable path, can
			// be started and handed to the system's default handler.
			sInfo.UseShellExecute = true;
			System.Diagnostics.Process p = System.Diagnostics.Process.Start (sInfo) ;
		}
	}
}
