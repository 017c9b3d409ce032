/*
 * Wraps a ListBox: each change of selection or of DisplayMember copies the list text into the
 * fragment and raises its TextChanged. The constructors hook that event to hide the popup, so
 * choosing an item closes the popup.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Summary description for ListBoxQueryFragment.
	/// </summary>
	public class ListBoxQueryFragment : ControlQueryFragment
	{
		public ListBoxQueryFragment() : base()
		{
			TextChanged += new QueryFragmentTextChangedEventHandler (controlFrag_TextChanged);
		}
		
		public ListBoxQueryFragment(IContainer container) : base(container)
		{
			TextChanged += new QueryFragmentTextChangedEventHandler (controlFrag_TextChanged);
		}

		public ListBoxQueryFragment(ListBox c) : base(c)
		{
			TextChanged += new QueryFragmentTextChangedEventHandler (controlFrag_TextChanged);
		}

		/// <summary>
		/// Both events share one handler, and both are removed from the old list before the new one
		/// is hooked.
		/// </summary>
		protected override void SetControl(Control c)
		{
			if(Control != null)
			{
				ListBox cb = (ListBox) Control;
				cb.SelectedIndexChanged -= new EventHandler(list_SelectedIndexChanged);
				cb.DisplayMemberChanged -= new EventHandler(list_SelectedIndexChanged);
			}
			ListBox newLB = (ListBox) c;
			newLB.SelectedIndexChanged += new EventHandler(list_SelectedIndexChanged);			
			// Mono selects the first item while the list is bound, before its DisplayMember is set.
			newLB.DisplayMemberChanged += new EventHandler(list_SelectedIndexChanged);
			base.SetControl (c);
		}

		/// <summary>
		/// Stays hooked and raises the event on every change, unlike the base TextChanged handler,
		/// which unhooks after one use.
		/// </summary>
		private void list_SelectedIndexChanged(object sender, EventArgs e)
		{
			Text = Control.Text;
			OnTextChanged (new QueryFragmentTextChangedEventArgs(this));
		}
	}
}
