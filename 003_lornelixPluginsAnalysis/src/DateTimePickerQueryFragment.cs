/*
 * Wraps a DateTimePicker: text changes, value changes and closing the drop-down all push the
 * picker text into the fragment and raise its TextChanged. That event in turn hides the popup.
 * Unlike the base class, the popup is not hidden when it loses activation.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Summary description for DateTimePickerQueryFragment.
	/// </summary>
	public class DateTimePickerQueryFragment : ControlQueryFragment
	{
		public DateTimePickerQueryFragment() : base()
		{
			TextChanged += new QueryFragmentTextChangedEventHandler (controlFrag_TextChanged);
			// Removing the Deactivate handler added by InitializePopup works because delegates
			// with the same target and method compare equal.
			popup.Deactivate -= new EventHandler(popup_Deactivate);
		}
		
		public DateTimePickerQueryFragment(IContainer container) : base(container)
		{
			TextChanged += new QueryFragmentTextChangedEventHandler (controlFrag_TextChanged);
			popup.Deactivate -= new EventHandler(popup_Deactivate);
		}

		public DateTimePickerQueryFragment(DateTimePicker dtp) : base(dtp)
		{
			TextChanged += new QueryFragmentTextChangedEventHandler (controlFrag_TextChanged);
			popup.Deactivate -= new EventHandler(popup_Deactivate);
			// Need to access handle to get event to fire for date time picker parent
			IntPtr h = dtp.Handle;
		}

		protected override void SetControl(Control c)
		{
			if(Control != null)
			{
				DateTimePicker dtp = (DateTimePicker) Control;
				dtp.TextChanged -= new EventHandler(dtp_TextChanged);
				dtp.CloseUp -= new EventHandler(dtp_CloseUp);
				dtp.ValueChanged -= new EventHandler(dtp_TextChanged);
			}
			DateTimePicker newDTP = (DateTimePicker) c;
			// The picker is set unchecked before any handler is attached.
			newDTP.Checked = false;
			newDTP.TextChanged += new EventHandler(dtp_TextChanged);
			// Mono raises ValueChanged, not TextChanged, when the value is set.
			newDTP.ValueChanged += new EventHandler(dtp_TextChanged);
			newDTP.CloseUp += new EventHandler(dtp_CloseUp);
			base.SetControl (c);
		}

		private void dtp_TextChanged(object sender, EventArgs e)
		{
			control_Updated(sender, e);
		}

		/// <summary>
		/// Closing the calendar drop-down also commits the value.
		/// </summary>
		private void dtp_CloseUp(object sender, EventArgs e)
		{
			control_Updated(sender, e);
		}
	}
}
