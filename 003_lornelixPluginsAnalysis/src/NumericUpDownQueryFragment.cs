/*
 * Wraps a NumericUpDown: every text change updates the fragment Text. The fragment's TextChanged
 * is raised only by the base class handlers.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Summary description for NumericUpDownQueryFragment.
	/// </summary>
	public class NumericUpDownQueryFragment : ControlQueryFragment
	{
		public NumericUpDownQueryFragment() : base()
		{
		}
		
		public NumericUpDownQueryFragment(IContainer container) : base(container)
		{
		}

		public NumericUpDownQueryFragment(NumericUpDown c) : base(c)
		{
		}

		protected override void SetControl(Control c)
		{
			if(Control != null)
			{
				NumericUpDown nud = (NumericUpDown) Control;
				nud.TextChanged -= new EventHandler(nud_TextChanged);
			}
			NumericUpDown newNUD = (NumericUpDown) c;
			newNUD.TextChanged += new EventHandler(nud_TextChanged);			
			base.SetControl (c);
		}

		/// <summary>
		/// Unlike the base handler this one stays hooked, so Text tracks every edit without
		/// notifying listeners.
		/// </summary>
		private void nud_TextChanged(object sender, EventArgs e)
		{
			Text = Control.Text;
		}
	}
}
