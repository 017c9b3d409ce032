/*
 * Wraps a ComboBox: a committed selection copies the box text into the fragment Text, and an empty
 * text becomes the placeholder "<value>".
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Summary description for ComboBoxQueryFragment.
	/// </summary>
	public class ComboBoxQueryFragment : ControlQueryFragment
	{
		public ComboBoxQueryFragment() : base()
		{
		}
		
		public ComboBoxQueryFragment(IContainer container) : base(container)
		{
		}

		public ComboBoxQueryFragment(ComboBox c) : base(c)
		{
		}

		/// <summary>
		/// Unhooks the old combo before hooking the new one, so a replaced control stops updating
		/// this fragment. The cast throws if c is not a ComboBox.
		/// </summary>
		protected override void SetControl(Control c)
		{
			if(Control != null)
			{
				ComboBox cb = (ComboBox) Control;
				cb.SelectionChangeCommitted -= new EventHandler(combo_SelectionChangeCommitted);
			}
			ComboBox newCB = (ComboBox) c;
			newCB.SelectionChangeCommitted += new EventHandler(combo_SelectionChangeCommitted);			
			base.SetControl (c);
		}

		private void combo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if(Control.Text == null || Control.Text == string.Empty)
			{
				Text = "<value>";
			}
			else
			{
				Text = Control.Text;
			}
		}
	}
}
