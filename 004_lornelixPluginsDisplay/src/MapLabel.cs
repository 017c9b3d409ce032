/*
 * A label that shows a number, a time or a date pushed by TimeSpanValueChecker and DateChecker
 * events. It can tint its background through an IColourGetter, grow or shrink its font to fill its
 * bounds, and be dragged by the user when the AllowDisplayEdit setting is true. Checker events
 * arrive through threadSafe_ wrappers that post to the control's thread. The handlers format text
 * and call SetValue, which stores the numeric value, sets Text (triggering font fitting in
 * OnTextChanged) and then recolours through SetBackColour and SetForeColor.
 */
namespace lornelix.Plugins.Display 
{
	using System;
	using System.Drawing;
	using System.Globalization;
	using System.Configuration;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for MapLabel.
	/// </summary>
	internal class MapLabel : System.Windows.Forms.Label
	{
		#region Background Colour
		bool _ScaleColour;
		/// <summary>
		/// Gets or sets tells us whether the background colour should vary due to value of the time series it is linked to
		/// </summary>
		public bool ScaleBackgroundColour
		{
			get { return _ScaleColour; }
			set { _ScaleColour = value; }
		}

		/// <summary>
		/// Set only when the constructor receives a getter; its Changed event recolours the label
		/// from the last stored value.
		/// </summary>
		protected IColourGetter _GetterToUse;

		private void GetterToUse_Changed(object sender, System.EventArgs e)
		{
			if ( _ScaleColour )
				SetBackColour();
		}
		#endregion


		#region Fonts
		internal const bool DefaultFitTextValue = false;

		private bool _FitText;
		#endregion

		private string _Format = string.Empty;
		/// <summary>
		/// Last value shown, used for colouring; it is NaN when the label shows text with no
		/// number, which makes SetBackColour restore the original colour.
		/// </summary>
		private double _ScaleValue;
		/// <summary>
		/// Index passed to the checker when reading a value or a time.
		/// </summary>
		private int _TimeSpanValueIndex;
		/// <summary>
		/// True shows the checker's numeric value; false shows the checker's time for the same
		/// index.
		/// </summary>
		private bool _UseValue = true;

		/// <summary>
		/// True while ForeColor holds the inverse of its earlier colour, so the next inversion puts
		/// it back.
		/// </summary>
		private bool _foreColourSwapped = false;
		/// <summary>
		/// Empty until the first tinting, when the BackColor from before tinting is captured once
		/// so it can be restored later.
		/// </summary>
		private Color _OriginalBackColor;

		internal MapLabel()
		{
		}

		internal MapLabel(DisplayPluginConfig.MapLabelsRow mapLabelRow, TimeSpanValueChecker[] timeSpanValueCheckers, DateChecker[] dateCheckers)
			:
			this( mapLabelRow, timeSpanValueCheckers, dateCheckers, null)
		{
		}

		/// <summary>
		/// A null row leaves the label's default font, format and border. Every checker shares one
		/// handler, so with several checkers the one that fired last sets the text. A non-empty
		/// BorderStyle text is parsed case-insensitively, and an unknown name makes Enum.Parse
		/// throw.
		/// </summary>
		internal MapLabel(DisplayPluginConfig.MapLabelsRow mapLabelRow, TimeSpanValueChecker[] timeSpanValueCheckers, DateChecker[] dateCheckers, IColourGetter getterToUse)
		{
			this.AutoSize = false;
			this.TextAlign = ContentAlignment.MiddleCenter;

			if (mapLabelRow != null)
			{
				this.FitText = (mapLabelRow.IsFitTextNull() == false) && mapLabelRow.FitText;

				if (mapLabelRow.IsFontIdNull() == false)
				{
					DisplayPluginConfig.FontsRow fontRow = ((DisplayPluginConfig) mapLabelRow.Table.DataSet).Fonts.FindById(mapLabelRow.FontId);
					if (fontRow != null)
					{
						FontStyle fontStyle = FontStyle.Regular;
						fontStyle |= (fontRow.Bold ? FontStyle.Bold : 0);
						fontStyle |= (fontRow.Italic ? FontStyle.Italic : 0);
						fontStyle |= (fontRow.Underline ? FontStyle.Underline : 0);
						fontStyle |= (fontRow.Strikeout ? FontStyle.Strikeout : 0);

						// A null or empty name, or a null size, keeps that value from the label's
						// current font.
						string name = (fontRow.IsNameNull() || (fontRow.Name == string.Empty)) ? Font.Name : fontRow.Name;
						float size = fontRow.IsSizeNull() ? Font.Size : fontRow.Size;
						this.Font = new Font(name, size, fontStyle);
					}
				}

				_Format = mapLabelRow.IsFormatNull() ? string.Empty : mapLabelRow.Format;
				_TimeSpanValueIndex = mapLabelRow.TimeSpanValueIndex;
				_UseValue = mapLabelRow.UseValue;
				this.BorderStyle = !mapLabelRow.IsBorderStyleNull() ? (BorderStyle)System.Enum.Parse(typeof(BorderStyle), mapLabelRow.BorderStyle, true) : this.BorderStyle;
			}

			// Hook up handlers to the TimeSpanValueCheckers
			if ( timeSpanValueCheckers != null )
			{
				if (timeSpanValueCheckers.Length != 0)
				{
					foreach (TimeSpanValueChecker timeSpanValueChecker in timeSpanValueCheckers)
					{
						timeSpanValueChecker.CurrentDataChanged += new EventHandler(threadSafe_timeSpanValueChecker_CurrentDataChanged);
					}
				}
			}

			if ( dateCheckers != null)
			{
				if (dateCheckers.Length != 0)
				{
					foreach (DateChecker dateChecker in dateCheckers)
					{
						dateChecker.DateChanged += new EventHandler(threadSafe_dateChecker_MaxDateChanged);
					}
				}
			}
			
			if (getterToUse == null)
			{
				this._ScaleColour = false;
			}
			else
			{
				this._ScaleColour = true;
				this._GetterToUse = getterToUse;
				this._GetterToUse.Changed += new EventHandler(GetterToUse_Changed);
			}

			// The drag handlers are attached only here, so a missing key, or any value other than
			// true in any letter case, leaves the label fixed.
			var allow = ConfigurationManager.AppSettings["AllowDisplayEdit"];

			// The .NET configuration system saves letter case which is almost certainly wrong for boolean values.
			if (allow != null && allow.ToLower() == "true")
			{
				this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapLabel_MouseDown);
				this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MapLabel_MouseMove);
				this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MapLabel_MouseUp);
			}
		}

		#region Fonts
		public bool FitText
		{
			get { return _FitText; }
			set { _FitText = value; }
		}

		/// <summary>
		/// Steps the size in 0.25-point increments from the current size, measuring the text padded
		/// with one space on each side. While the text fits, the size grows and the font is
		/// remembered; the first overflow after a fit returns the last fitting font. Example:
		/// starting at 10pt, 10 and 10.25 fit and 10.5 is too wide, so the result is 10.25. If
		/// nothing fits, the size shrinks; the Math.Max clamp lets it reach exactly 0, and then the
		/// 0.25-point font is returned even though it overflows.
		/// </summary>
		private Font FindFontToFit(string text, Rectangle rect)
		{
			float deltaSize = 0.25F;

			Size localSize = Size.Empty;
			Font localFont = null;
			Font result = null;
			Graphics graphics = CreateGraphics();
			float fontSize = Font.SizeInPoints;
			while (true)
			{
				fontSize = Math.Max(fontSize, deltaSize);
				localFont = new Font(Font.FontFamily, fontSize, Font.Style, GraphicsUnit.Point); 
				localSize = graphics.MeasureString(" " + text + " ", localFont).ToSize();
				if (localSize.Width > rect.Width || localSize.Height > rect.Height)
				{
					if (result != null)
						break;
					
					fontSize = fontSize - deltaSize;
					if (fontSize != 0)
						continue;
					
					result = localFont;
					break;
				}
				else 
				{
					fontSize = fontSize + deltaSize;
					result = localFont;
				}
			}
			graphics.Dispose();
			return result;
		}
		#endregion

		/// <summary>
		/// Font fitting runs before base.OnTextChanged raises TextChanged; empty text, or FitText
		/// turned off, leaves the font as it is.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			this.SuspendLayout();

			try
			{
				if( (Text.Length != 0) && this._FitText )
				{
					ScaleFont();
				}
				base.OnTextChanged(e);
			
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			
			if( (Text.Length != 0) && this._FitText )
			{
				ScaleFont();
			}
		}

		/// <summary>
		/// Uses the blocking Invoke, not BeginInvoke, so a caller on another thread waits until the
		/// font is set. A null result keeps the current font.
		/// </summary>
		protected void ScaleFont()
		{
			if( this.InvokeRequired )
			{
				Invoke( new System.Windows.Forms.MethodInvoker( ScaleFont ) );
				return;
			}

			Font newFont = FindFontToFit(Text, Bounds);
			if (newFont != null)
				Font = newFont;
		}

		/// <summary>
		/// NaN from the checker shows No Data and keeps the scale value NaN, so any tinting is
		/// reverted. An empty label format falls back to the checker's format. In time mode the
		/// scale value stays NaN, and an empty format gives the general DateTime format.
		/// </summary>
		private void timeSpanValueChecker_CurrentDataChanged(object sender, EventArgs e)
		{
			TimeSpanValueChecker timeSpanValueChecker = (TimeSpanValueChecker) sender;
			double scaleValue = double.NaN;

			string textValue = string.Empty;

			this.SuspendLayout();
			try
			{
				if (_UseValue)
				{
					scaleValue = timeSpanValueChecker.getCurrentValue(_TimeSpanValueIndex);
					
					if( double.IsNaN(scaleValue) == false )
					{
						string formatToUse = string.Empty;
						if (_Format.Length == 0)
							formatToUse = timeSpanValueChecker.Format;
						else
							formatToUse = _Format;

						textValue = scaleValue.ToString( formatToUse, CultureInfo.CurrentCulture );
						SetValue(textValue, scaleValue);

					}
					else
					{
						scaleValue = double.NaN;
						textValue = "No Data";
						SetValue(textValue, scaleValue);
					}

				}
				else
				{
					textValue = timeSpanValueChecker.getCurrentTime(_TimeSpanValueIndex).ToString( _Format, CultureInfo.CurrentCulture );
					SetValue(textValue, scaleValue);
				}
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		private delegate void timeSpanValueChecker_CurrentDataChangedDelegate(object sender, EventArgs e);

		/// <summary>
		/// BeginInvoke queues the handler on the control's thread and returns without waiting; when
		/// already on that thread the handler runs inline.
		/// </summary>
		private void threadSafe_timeSpanValueChecker_CurrentDataChanged(object sender, EventArgs e)
		{
			if( this.InvokeRequired )
			{
				this.BeginInvoke(
					new timeSpanValueChecker_CurrentDataChangedDelegate(this.timeSpanValueChecker_CurrentDataChanged),
					new object[] { sender, e } );
				return;
			}
			this.timeSpanValueChecker_CurrentDataChanged(sender, e);
		}

		private delegate void dateChecker_MaxDateChangedDelegate(object sender, EventArgs e);

		/// <summary>
		/// Dates never carry a scale value, so a date label always falls back to its original
		/// background.
		/// </summary>
		private void dateChecker_MaxDateChanged(object sender, EventArgs e)
		{
			DateChecker dateChecker = (DateChecker) sender;
			double scaleValue = double.NaN;

			string textValue = string.Empty;

			this.SuspendLayout();
			try
			{
				textValue = dateChecker.Date.ToString(dateChecker.Format, CultureInfo.CurrentCulture );
				SetValue(textValue, scaleValue);
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		private void threadSafe_dateChecker_MaxDateChanged(object sender, EventArgs e)
		{
			if( this.InvokeRequired )
			{
				this.BeginInvoke(
					new dateChecker_MaxDateChangedDelegate(dateChecker_MaxDateChanged),
					new object[] { sender, e } );
				return;
			}
			this.dateChecker_MaxDateChanged(sender, e);
		}

		/// <summary>
		/// The value is stored before Text changes and colouring runs last, so SetBackColour sees
		/// the value that matches the new text.
		/// </summary>
		private void SetValue(string textValue, double scaleValue)
		{
			this._ScaleValue = scaleValue;
			this.Text = textValue;
			SetBackColour();
		}

		/// <summary>
		/// Tints only when scaling is on, a number is present and a getter is set. The fore colour
		/// is adjusted whenever scaling is on, even after a restore.
		/// </summary>
		private void SetBackColour()
		{
			if (this._ScaleColour && !double.IsNaN(this._ScaleValue) && this._GetterToUse != null)
			{
				if (this._OriginalBackColor.IsEmpty)
				{
					this._OriginalBackColor = this.BackColor;
				}

				this.BackColor = this._GetterToUse.GetColour(this._ScaleValue);
			}
			else
			{
				if (!this._OriginalBackColor.IsEmpty)
				{
					this.BackColor = this._OriginalBackColor;
				}
			}

			if (this._ScaleColour)
			{
				SetForeColor(this.BackColor);
			}
		}

		/// <summary>
		/// Pure black is skipped. Otherwise brightness is R + G + 0.7 × B, compared with 350: grey
		/// (100,100,100) scores 270 and inverts ForeColor, for example black to white, while
		/// (200,200,200) scores 540 and inverts it back if it was swapped. The flag stops a run of
		/// dark values from flipping the colour back and forth.
		/// </summary>
		private void SetForeColor(Color backColor)
		{
			
			if( backColor.R == 0 && backColor.G == 0 && backColor.B == 0)
				return;

			if( (backColor.R + (0.7 * backColor.B) + backColor.G) < 350) 
			{
				if (!_foreColourSwapped)
				{
					int r = 255 - ForeColor.R;
					int g = 255 - ForeColor.G;
					int b = 255 - ForeColor.B;

					ForeColor = Color.FromArgb(r, g, b);
					_foreColourSwapped = true;
				}
			}
			else
			{
				if (_foreColourSwapped)
				{
					int r = 255 - ForeColor.R;
					int g = 255 - ForeColor.G;
					int b = 255 - ForeColor.B;

					ForeColor = Color.FromArgb(r, g, b);
					_foreColourSwapped = false;
				}
			}
		}

		/// <summary>
		/// Mouse position inside the label at the moment of the press, kept so the label does not
		/// jump to the cursor.
		/// </summary>
		private Point grabOffset;
		/// <summary>
		/// Held in screen coordinates, as DrawReversibleFrame requires.
		/// </summary>
		private Rectangle movingFrame = new Rectangle();

		private void MapLabel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			grabOffset = new Point(e.X, e.Y);
			movingFrame = new Rectangle( Parent.PointToScreen(this.Location), this.Size);
			DrawMovingFrame();
		}

		/// <summary>
		/// Erases the old frame by drawing it again, then clamps the new spot inside the parent's
		/// client area. Example: Location.X 50, grabbed at 10, mouse at 30 gives 70, which is cut
		/// down to the parent width minus the label width if larger and raised to 0 if negative.
		/// </summary>
		private void MapLabel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				DrawMovingFrame();
				Point mousePoint = new Point(e.X, e.Y);
				Point location = default(Point);
				location.X = Location.X + mousePoint.X - grabOffset.X;
				location.Y = Location.Y + mousePoint.Y - grabOffset.Y;
				location.X = Math.Min(location.X, Parent.ClientSize.Width - Width);
				location.Y = Math.Min(location.Y, Parent.ClientSize.Height - Height);
				location.X = Math.Max(location.X, 0);
				location.Y = Math.Max(location.Y, 0);
				location = Parent.PointToScreen(location);
				movingFrame.Location = location;
				DrawMovingFrame();
			}
		}

		/// <summary>
		/// Erases the last frame and moves the label to where the frame ended, converted back to
		/// the parent's client coordinates.
		/// </summary>
		private void MapLabel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (! movingFrame.IsEmpty )
				DrawMovingFrame();

			this.Location = Parent.PointToClient(movingFrame.Location);
		}

		/// <summary>
		/// Reversible drawing means each call toggles the frame, so calls must come in pairs to
		/// leave the screen clean.
		/// </summary>
		private void DrawMovingFrame()
		{
			ControlPaint.DrawReversibleFrame(movingFrame, Color.Black, FrameStyle.Thick);
		}

	}
}
