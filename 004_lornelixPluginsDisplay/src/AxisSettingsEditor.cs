/*
 * Edits an AxisSettings as a user control: two radio buttons pick Automatic or Static mode, and
 * two NumericUpDown spinners hold the min and max, which are enabled only in Static mode. Values
 * leave through the AxisSettings property, which is built afresh from the controls, and enter
 * through its setter or the three value properties. Both programmatic sets and user edits push one
 * bound so that min does not stay above max, then raise Changed, which can fire several times for
 * one edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace lornelix.Plugins.Display
{
	public class AxisSettingsEditor : UserControl
	{
		#region Private Data Members
		
		private readonly Serilog.ILogger _logger = Serilog.Log.ForContext<AxisSettingsEditor>();

		/// <summary>
		/// Used as both spinners' step and as the gap left between min and max when one bound is
		/// pushed past the other.
		/// </summary>
		private static readonly decimal DEFAULT_INCREMENT = (decimal)0.1;

		#endregion

		#region Constructors

		public AxisSettingsEditor()
		{
			// The assignments below run after InitializeComponent, so they replace the Increment
			// it sets on both spinners.
			InitializeComponent();

			this.numMin.Increment = DEFAULT_INCREMENT;
			this.numMax.Increment = DEFAULT_INCREMENT;
		}

		#endregion

		#region Public Properties

		[Browsable(false)]
		public AxisSettings AxisSettings
		{
			get
			{
				// Each read returns a new object, so changing it does not touch the editor.
				return new AxisSettings(this.MinAxisValue, this.MaxAxisValue, this.AxisMode);
			}
			set
			{
				// A null value is ignored. Otherwise Min, Max and Mode are applied in turn, and
				// each raises Changed. A new Min above the current Max first pushes Max up, and
				// then value.Max overwrites it.
				if (value != null)
				{
					this.MinAxisValue = value.Min;
					this.MaxAxisValue = value.Max;
					this.AxisMode = value.Mode;
				}
			}
		}

		public decimal MinAxisValue
		{
			get
			{
				return this.numMin.Value;
			}
			set
			{
				// The handler is unhooked while the value is written, so the bounds check and
				// Changed run once here rather than again through NumMin_ValueChanged. Writing a
				// value outside the spinner's Minimum to Maximum range throws
				// ArgumentOutOfRangeException.
				this.numMin.ValueChanged -= new EventHandler(this.NumMin_ValueChanged);
				this.numMin.Value = value;
				this.numMin.ValueChanged += new EventHandler(this.NumMin_ValueChanged);

				this.EnsureMaxGreaterThanMin();

				this.OnChanged();
			}
		}

		public decimal MaxAxisValue
		{
			get
			{
				return this.numMax.Value;
			}
			set
			{
				// Unhooked for the same reason as in MinAxisValue. Here the Min bound is pulled
				// down instead.
				this.numMax.ValueChanged -= new EventHandler(NumMax_ValueChanged);
				this.numMax.Value = value;
				this.numMax.ValueChanged += new EventHandler(NumMax_ValueChanged);

				this.EnsureMinLessThanMax();

				this.OnChanged();
			}
		}

		public ChartAxisMode AxisMode
		{
			get
			{
				// Any state other than Automatic checked reads as Static.
				if (this.rbtnAutomatic.Checked)
				{
					return ChartAxisMode.Automatic;
				}

				// If not automatic, it is static
				return ChartAxisMode.Static;
			}
			set
			{
				this.SetAxisModeForControl(value);

				this.OnChanged();
			}
		}

		#endregion

		#region Internal Methods and Events

		/// <summary>
		/// Sets up the controls to show the given cahrt axis mode.
		/// </summary>
		/// <param name="mode"></param>
		private void SetAxisModeForControl(ChartAxisMode mode)
		{
			// Both handlers are detached while the buttons are set, so the Checked writes below do
			// not re-enter this method through the handlers.
			this.rbtnAutomatic.CheckedChanged -= new EventHandler(this.RbtnAutomatic_CheckedChanged);
			this.rbtnStatic.CheckedChanged -= new EventHandler(this.RbtnStatic_CheckedChanged);

			switch (mode)
			{
				case ChartAxisMode.Automatic:
					rbtnAutomatic.Checked = true;
					rbtnStatic.Checked = false;

					// Disable min and max fields
					this.numMin.Enabled = false;
					this.numMax.Enabled = false;
					break;
				case ChartAxisMode.Static:
					rbtnAutomatic.Checked = false;
					rbtnStatic.Checked = true;

					// Enable min and max fields
					this.numMin.Enabled = true;
					this.numMax.Enabled = true;
					break;
				// Only Automatic and Static are handled; any other mode throws before the handlers
				// are reattached.
				default:
					// All other unimplemented modes
					throw new NotSupportedException(string.Format("ChartAxisMode [{0}] is not supported.", mode.ToString()));
			}

			this.rbtnAutomatic.CheckedChanged += new EventHandler(this.RbtnAutomatic_CheckedChanged);
			this.rbtnStatic.CheckedChanged += new EventHandler(this.RbtnStatic_CheckedChanged);

		}


		/// <summary>
		/// Increases the max by the default increment if it is needed.
		/// </summary>
		private void EnsureMaxGreaterThanMin()
		{
			// For example, Min 5 with Max 3 sets Max to 5.1. Setting Max goes through its
			// property, so it also runs EnsureMinLessThanMax and raises Changed.
			if (this.MinAxisValue > this.MaxAxisValue)
			{
				try
				{
					this.MaxAxisValue = this.MinAxisValue + DEFAULT_INCREMENT;
				}
				catch (ArgumentOutOfRangeException e)
				{
					_logger.Error(e, "Error setting max to min + increment in {Method}", MethodBase.GetCurrentMethod().Name);
					// Min + increment went past the spinner's Maximum, so both bounds are pinned
					// to the top of Max's range, one increment apart.
					this.MinAxisValue = this.numMax.Maximum - DEFAULT_INCREMENT;
					this.MaxAxisValue = this.numMax.Maximum;
				}
			}
		}


		/// <summary>
		/// Decreases the min by the default increment if it is needed.
		/// </summary>
		private void EnsureMinLessThanMax()
		{
			if (this.MaxAxisValue < this.MinAxisValue)
			{
				try
				{
					// For example, Max 2 with Min 4 sets Min to 1.9.
					this.MinAxisValue = this.MaxAxisValue - DEFAULT_INCREMENT;
				}
				catch (ArgumentOutOfRangeException e)
				{
					_logger.Error(e, "Error setting min to max - increment in {Method}", MethodBase.GetCurrentMethod().Name);
					// Max - increment went below the spinner's Minimum, so both bounds are pinned
					// to the bottom of Min's range, one increment apart.
					this.MaxAxisValue = this.numMin.Minimum + DEFAULT_INCREMENT;
					this.MinAxisValue = this.numMin.Minimum;
				}
			}
		}

		/// <summary>
		/// The mode follows this button's own state, so either radio button's event leaves the
		/// controls consistent.
		/// </summary>
		private void RbtnAutomatic_CheckedChanged(object sender, EventArgs e)
		{
			// When this checkbox changes, ensure the opposite chartbox is checked too
			if (rbtnAutomatic.Checked)
			{
				SetAxisModeForControl(ChartAxisMode.Automatic);
			}
			else
			{
				SetAxisModeForControl(ChartAxisMode.Static);
			}

			this.OnChanged();
		}

		private void RbtnStatic_CheckedChanged(object sender, System.EventArgs e)
		{
			// When this checkbox changes, ensure the opposite chartbox is checked too
			if (rbtnStatic.Checked)
			{
				SetAxisModeForControl(ChartAxisMode.Static);
			}
			else
			{
				SetAxisModeForControl(ChartAxisMode.Automatic);
			}

			this.OnChanged();

		}

		/// <summary>
		/// Runs for user edits; programmatic sets reach the same logic through MinAxisValue with
		/// this handler unhooked.
		/// </summary>
		private void NumMin_ValueChanged(object sender, EventArgs e)
		{
			this.EnsureMaxGreaterThanMin();

			this.OnChanged();
		}

		private void NumMax_ValueChanged(object sender, EventArgs e)
		{
			this.EnsureMinLessThanMax();

			this.OnChanged();
		}

		#endregion

		#region Changed Event

		public event EventHandler Changed;

		private void OnChanged()
		{
			if (this.Changed != null)
			{
				this.Changed(this, new EventArgs());
			}
		}

		#endregion

		#region Controls Setup

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.rbtnAutomatic = new System.Windows.Forms.RadioButton();
			this.lblMax = new System.Windows.Forms.Label();
			this.rbtnStatic = new System.Windows.Forms.RadioButton();
			this.lblMin = new System.Windows.Forms.Label();
			this.numMin = new System.Windows.Forms.NumericUpDown();
			this.numMax = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMax)).BeginInit();
			this.SuspendLayout();
			// 
			// rbtnAutomatic
			// 
			this.rbtnAutomatic.AutoSize = true;
			this.rbtnAutomatic.Checked = true;
			this.rbtnAutomatic.Location = new System.Drawing.Point(3, 3);
			this.rbtnAutomatic.Name = "rbtnAutomatic";
			this.rbtnAutomatic.Size = new System.Drawing.Size(72, 17);
			this.rbtnAutomatic.TabIndex = 7;
			this.rbtnAutomatic.TabStop = true;
			this.rbtnAutomatic.Text = "Automatic";
			this.rbtnAutomatic.UseVisualStyleBackColor = true;
			this.rbtnAutomatic.CheckedChanged += new System.EventHandler(this.RbtnAutomatic_CheckedChanged);
			// 
			// lblMax
			// 
			this.lblMax.AutoSize = true;
			this.lblMax.Location = new System.Drawing.Point(20, 78);
			this.lblMax.Name = "lblMax";
			this.lblMax.Size = new System.Drawing.Size(30, 13);
			this.lblMax.TabIndex = 12;
			this.lblMax.Text = "Max:";
			// 
			// rbtnStatic
			// 
			this.rbtnStatic.AutoSize = true;
			this.rbtnStatic.Location = new System.Drawing.Point(3, 26);
			this.rbtnStatic.Name = "rbtnStatic";
			this.rbtnStatic.Size = new System.Drawing.Size(52, 17);
			this.rbtnStatic.TabIndex = 8;
			this.rbtnStatic.Text = "Static";
			this.rbtnStatic.UseVisualStyleBackColor = true;
			this.rbtnStatic.CheckedChanged += new System.EventHandler(this.RbtnStatic_CheckedChanged);
			// 
			// lblMin
			// 
			this.lblMin.AutoSize = true;
			this.lblMin.Location = new System.Drawing.Point(20, 52);
			this.lblMin.Name = "lblMin";
			this.lblMin.Size = new System.Drawing.Size(27, 13);
			this.lblMin.TabIndex = 11;
			this.lblMin.Text = "Min:";
			// 
			// numMin
			// 
			this.numMin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.numMin.DecimalPlaces = 2;
			this.numMin.Enabled = false;
			this.numMin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numMin.Location = new System.Drawing.Point(56, 50);
			this.numMin.Maximum = new decimal(new int[] {
            500000,
            0,
            0,
            0});
			this.numMin.Minimum = new decimal(new int[] {
            500000,
            0,
            0,
            -2147483648});
			this.numMin.Name = "numMin";
			this.numMin.Size = new System.Drawing.Size(80, 20);
			this.numMin.TabIndex = 13;
			this.numMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numMin.ValueChanged += new System.EventHandler(this.NumMin_ValueChanged);
			// 
			// numMax
			// 
			this.numMax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.numMax.Cursor = System.Windows.Forms.Cursors.Default;
			this.numMax.DecimalPlaces = 2;
			this.numMax.Enabled = false;
			this.numMax.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numMax.Location = new System.Drawing.Point(56, 76);
			this.numMax.Maximum = new decimal(new int[] {
            500000,
            0,
            0,
            0});
			this.numMax.Minimum = new decimal(new int[] {
            500000,
            0,
            0,
            -2147483648});
			this.numMax.Name = "numMax";
			this.numMax.Size = new System.Drawing.Size(80, 20);
			this.numMax.TabIndex = 14;
			this.numMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numMax.ValueChanged += new System.EventHandler(this.NumMax_ValueChanged);
			// 
			// AxisSettingsEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.numMax);
			this.Controls.Add(this.numMin);
			this.Controls.Add(this.rbtnAutomatic);
			this.Controls.Add(this.lblMax);
			this.Controls.Add(this.rbtnStatic);
			this.Controls.Add(this.lblMin);
			this.Name = "AxisSettingsEditor";
			this.Size = new System.Drawing.Size(141, 101);
			((System.ComponentModel.ISupportInitialize)(this.numMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMax)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.RadioButton rbtnAutomatic;
		private System.Windows.Forms.Label lblMax;
		private System.Windows.Forms.RadioButton rbtnStatic;
		private System.Windows.Forms.Label lblMin;
		private System.Windows.Forms.NumericUpDown numMin;
		private System.Windows.Forms.NumericUpDown numMax;
		private System.ComponentModel.IContainer components;

		#endregion
	}
}
