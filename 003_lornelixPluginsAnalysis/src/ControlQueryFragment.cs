/*
 * Hosts one WinForms control inside a borderless, topmost popup form shown at a given point.
 * SetControl moves the control into the popup, sizes the popup around it and hooks its events.
 * Validated, the Enter key or the first TextChanged then copy the control text into the fragment
 * Text and raise the fragment's TextChanged. The popup hides when it loses activation or when
 * Enter is pressed. Subclasses may also hide it on their own TextChanged through
 * controlFrag_TextChanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Summary description for ControlQueryFragment.
	/// </summary>
	public class ControlQueryFragment : QueryFragment
	{
		private Control control;

		private static int padWidth = 5;
		protected Form popup = new Form();
		private Point topLeft = new Point(padWidth,padWidth);

		public ControlQueryFragment() : base()
		{
			InitializePopup();
		}

		public ControlQueryFragment(IContainer container) : base(container)
		{
			InitializePopup();
		}

		public ControlQueryFragment(Control c)
		{
			InitializePopup();
			SetControl(c);
		}

		private void InitializePopup()
		{
			popup.ShowInTaskbar = false;
			popup.TopMost = true;
			popup.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
			popup.Paint += new PaintEventHandler(popup_Paint);
			popup.FormBorderStyle = FormBorderStyle.None;
			popup.Deactivate += new EventHandler(popup_Deactivate);
		}

		/// <summary>
		/// The old control's handlers are removed first, so it no longer feeds this fragment.
		/// Example: a 100 by 20 control sits at (5, 5) in a 110 by 29 popup.
		/// </summary>
		protected virtual void SetControl(Control c)
		{
			if(control != null)
			{
				control.Validated -= new EventHandler(control_Updated);
				control.KeyPress -= new KeyPressEventHandler(control_KeyPress);
				control.TextChanged -= new EventHandler(control_TextChanged);
				popup.Controls.Remove(control);
			}
			
			control = c;
			Text = c.Text;

			control.Location = topLeft;
			popup.Width = control.Width + padWidth * 2;
			popup.Height = control.Height + padWidth * 2 - 1;

			popup.Controls.Add(control);
			control.Validated += new EventHandler(control_Updated);
			control.KeyPress += new KeyPressEventHandler(control_KeyPress);
			control.TextChanged += new EventHandler(control_TextChanged);

		}

		public void Popup(Point p)
		{
			// Reading Handle forces the form's window to be created before Location and Show are
			// used.
			IntPtr h = popup.Handle; // safety
			popup.Location = p;
			popup.Show();
		}

		protected void controlFrag_TextChanged(object sender, QueryFragmentTextChangedEventArgs e)
		{
			popup.Hide();
		}

		/// <summary>
		/// Draws a raised edge: white lines on the left and top, and a 2 pixel dark grey line on
		/// the right and bottom.
		/// </summary>
		private void popup_Paint(object sender, PaintEventArgs e)
		{
			Point topLeftT = new Point(2, 2);
			Point topRightT = new Point(popup.Width - 3, 2);
			Point bottomLeftT = new Point(2, popup.Height - 3);
			e.Graphics.DrawLines(Pens.White, new Point[]{bottomLeftT, topLeftT, topRightT});

			topRightT = new Point(popup.Width - 2, 0);
			bottomLeftT = new Point(0, popup.Height - 2);
			Point bottomRightT = new Point(popup.Width - 2, popup.Height - 2);
			using (Pen p = new Pen(Color.DarkGray, 2))
				e.Graphics.DrawLines(p  , new Point[]{topRightT, bottomRightT, bottomLeftT});
		}

		public override bool Link
		{
			get
			{
				return true;
			}
		}

		public Control Control
		{
			get
			{
				return control;
			}
			set
			{
				SetControl(value);
			}
		}

		protected void control_Updated(Object sender, EventArgs e)
		{
			Text = control.Text;
			OnTextChanged(new QueryFragmentTextChangedEventArgs(this));
	
		}

		protected void control_KeyPress(Object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				control_Updated(sender, e);
				popup.Hide();
			}
		}

		/// <summary>
		/// Unsubscribes itself, so only the first text change after SetControl is pushed. Later
		/// changes wait for Validated or Enter.
		/// </summary>
		protected void control_TextChanged(Object sender, EventArgs e)
		{
			control_Updated(sender, e);
			control.TextChanged -= new EventHandler (control_TextChanged);
		}

		protected void popup_Deactivate(object sender, EventArgs e)
		{
			popup.Hide();
		}
	}
}
