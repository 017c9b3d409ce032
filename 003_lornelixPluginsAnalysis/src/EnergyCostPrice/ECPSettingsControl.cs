/*
 * Shows two check boxes that mirror two AnalysisSettings flags. The constructor loads each box
 * from its flag, and each box's CheckedChanged handler writes the new state straight back, so a
 * setting changes the moment its box is ticked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis.EnergyCostPrice
{
	/// <summary>
	/// This is the settings screen for the ECP analyser
	/// </summary>
	public class ECPSettingsControl : AnalysisSettingsControl
	{
		private System.Windows.Forms.GroupBox ecpGroupBox;
		private System.Windows.Forms.CheckBox contractCheckBox;
		private System.Windows.Forms.CheckBox rollingAverageCheckBox;

		private System.ComponentModel.Container components = null;

		public ECPSettingsControl()
		{
			InitializeComponent();
			// InitializeComponent must run first so the boxes exist and their handlers are wired;
			// setting Checked here can fire those handlers, which only write the same value back.
			contractCheckBox.Checked = AnalysisSettings.PriceCurtailViewContract;
			rollingAverageCheckBox.Checked = AnalysisSettings.PriceCurtailViewRollingAverage;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.ecpGroupBox = new System.Windows.Forms.GroupBox();
			this.rollingAverageCheckBox = new System.Windows.Forms.CheckBox();
			this.contractCheckBox = new System.Windows.Forms.CheckBox();
			this.ecpGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ecpGroupBox
			// 
			this.ecpGroupBox.Controls.Add(this.rollingAverageCheckBox);
			this.ecpGroupBox.Controls.Add(this.contractCheckBox);
			this.ecpGroupBox.Location = new System.Drawing.Point(0, 0);
			this.ecpGroupBox.Name = "ecpGroupBox";
			this.ecpGroupBox.Size = new System.Drawing.Size(176, 96);
			this.ecpGroupBox.TabIndex = 0;
			this.ecpGroupBox.TabStop = false;
			this.ecpGroupBox.Text = "Curtail by Price";
			// 
			// rollingAverageCheckBox
			// 
			this.rollingAverageCheckBox.Location = new System.Drawing.Point(40, 56);
			this.rollingAverageCheckBox.Name = "rollingAverageCheckBox";
			this.rollingAverageCheckBox.Size = new System.Drawing.Size(128, 24);
			this.rollingAverageCheckBox.TabIndex = 1;
			this.rollingAverageCheckBox.Text = "View rolling average";
			this.rollingAverageCheckBox.CheckedChanged += new System.EventHandler(this.rollingAverageCheckBox_CheckedChanged);
			// 
			// contractCheckBox
			// 
			this.contractCheckBox.Location = new System.Drawing.Point(40, 24);
			this.contractCheckBox.Name = "contractCheckBox";
			this.contractCheckBox.Size = new System.Drawing.Size(128, 24);
			this.contractCheckBox.TabIndex = 0;
			this.contractCheckBox.Text = "View contract prices";
			this.contractCheckBox.CheckedChanged += new System.EventHandler(this.contractCheckBox_CheckedChanged);
			// 
			// ECPSettingsControl
			// 
			this.Controls.Add(this.ecpGroupBox);
			this.Name = "ECPSettingsControl";
			this.Size = new System.Drawing.Size(184, 104);
			this.ecpGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void contractCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The flag is written on every toggle, with no separate OK or Cancel step to confirm
			// it.
			AnalysisSettings.PriceCurtailViewContract = contractCheckBox.Checked;
		}

		private void rollingAverageCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			AnalysisSettings.PriceCurtailViewRollingAverage = rollingAverageCheckBox.Checked;
		}
	}
}
