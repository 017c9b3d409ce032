// Stand-in for Steema TeeChart (a commercial chart control no registry serves): draws a chart
// plainly: titles, legend, left/right/top/bottom axes with formatted labels, and line, point,
// bar and area series (no 3D, gradients, bevels or walls).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
	/// <summary>
	/// Paints in one pass: the titles, then the legend, then the axis margins are cut from the
	/// bounds in turn, and the series are drawn clipped to the plot rectangle that remains.
	/// </summary>
	internal class ChartPainter
	{
		private readonly TChart tchart;
		private readonly Graphics g;
		private readonly Rectangle bounds;
		private readonly Font font = new Font(FontFamily.GenericSansSerif, 8);
		private Rectangle plot;

		public ChartPainter(TChart tchart, Graphics g, Rectangle bounds)
		{
			this.tchart = tchart;
			this.g = g;
			this.bounds = bounds;
		}

		public void Paint()
		{
			using (SolidBrush back = new SolidBrush(tchart.Panel.Brush.Color.IsEmpty ? tchart.BackColor : tchart.Panel.Brush.Color))
			{
				g.FillRectangle(back, bounds);
			}
			Rectangle rest = Rectangle.Inflate(bounds, -4, -4);
			rest = Title(tchart.Header, rest, true);
			rest = Title(tchart.SubHeader, rest, true);
			rest = Title(tchart.SubFooter, rest, false);
			rest = Title(tchart.Footer, rest, false);
			rest = LegendBox(rest);
			Axes axes = tchart.Axes;
			bool right = axes.Right.Visible && axes.Right.HasSeries(), top = axes.Top.Visible && axes.Top.HasSeries();
			int line = font.Height;
			int leftMargin = axes.Left.Visible ? LabelWidth(axes.Left) + 8 + (axes.Left.Title.Text.Length > 0 ? line + 2 : 0) : 4;
			int rightMargin = right ? LabelWidth(axes.Right) + 8 + (axes.Right.Title.Text.Length > 0 ? line + 2 : 0) : 12;
			int bottomMargin = axes.Bottom.Visible ? line + 8 + (axes.Bottom.Title.Text.Length > 0 ? line + 2 : 0) : 4;
			int topMargin = top ? line + 8 : line / 2;
			plot = Rectangle.FromLTRB(rest.Left + leftMargin, rest.Top + topMargin, rest.Right - rightMargin, rest.Bottom - bottomMargin);
			if (plot.Width < 10 || plot.Height < 10) return;

			g.DrawRectangle(Pens.Gray, plot);
			if (axes.Left.Visible) AxisLine(axes.Left);
			if (right) AxisLine(axes.Right);
			if (axes.Bottom.Visible) AxisLine(axes.Bottom);
			if (top) AxisLine(axes.Top);

			Region clip = g.Clip;
			g.SetClip(plot);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			List<Series> bars = new List<Series>();
			foreach (Series s in tchart.Series) if (s is Bar && ((Bar)s).MultiBar == MultiBars.Side) bars.Add(s);
			foreach (Series s in tchart.Series) DrawSeries(s, bars);
			g.SmoothingMode = SmoothingMode.Default;
			g.Clip = clip;
		}

		private Rectangle Title(TextShape title, Rectangle rest, bool atTop)
		{
			if (!title.Visible || title.Lines.Length == 0) return rest;
			Color color = title.Color.IsEmpty ? title.Font.Brush.Color : title.Color;
			using (Font f = title.Font.ToFont())
			using (SolidBrush b = new SolidBrush(color))
			{
				string[] lines = title.Lines;
				int height = f.Height * lines.Length;
				int y = atTop ? rest.Top : rest.Bottom - height;
				StringFormat centre = new StringFormat { Alignment = StringAlignment.Center };
				for (int i = 0; i < lines.Length; i++)
				{
					g.DrawString(lines[i] ?? "", f, b, new RectangleF(rest.Left, y + i * f.Height, rest.Width, f.Height), centre);
				}
				return atTop ? Rectangle.FromLTRB(rest.Left, rest.Top + height + 2, rest.Right, rest.Bottom)
					: Rectangle.FromLTRB(rest.Left, rest.Top, rest.Right, rest.Bottom - height - 2);
			}
		}

		private Rectangle LegendBox(Rectangle rest)
		{
			List<Series> items = new List<Series>();
			foreach (Series s in tchart.Series) if (s.ShowInLegend) items.Add(s);
			// Legend.CheckBoxes and LegendStyle are ignored here, so each entry is only a colour
			// square and the series title, whereas TeeChart draws a check box for each series when
			// CheckBoxes is true.
			if (!tchart.Legend.Visible || items.Count == 0) return rest;
			int line = font.Height + 2, box = font.Height - 4;
			int widest = 0;
			foreach (Series s in items) widest = Math.Max(widest, (int)g.MeasureString(s.Title, font).Width);
			int itemWidth = widest + box + 10;
			LegendAlignments a = tchart.Legend.Alignment;
			bool vertical = a == LegendAlignments.Left || a == LegendAlignments.Right;
			Size size = vertical ? new Size(itemWidth + 8, line * items.Count + 8) : new Size(itemWidth * items.Count + 8, line + 8);
			int x = a == LegendAlignments.Left ? rest.Left : a == LegendAlignments.Right ? rest.Right - size.Width : rest.Left + Math.Max(0, (rest.Width - size.Width) / 2);
			int y = a == LegendAlignments.Top ? rest.Top : a == LegendAlignments.Bottom ? rest.Bottom - size.Height : rest.Top + 8;
			g.DrawRectangle(Pens.Gray, x, y, size.Width, size.Height);
			for (int i = 0; i < items.Count; i++)
			{
				int ix = vertical ? x + 4 : x + 4 + i * itemWidth, iy = vertical ? y + 4 + i * line : y + 4;
				using (SolidBrush b = new SolidBrush(items[i].Color))
				using (SolidBrush t = new SolidBrush(tchart.Legend.FontSeriesColor ? items[i].Color : Color.Black))
				{
					g.FillRectangle(b, ix, iy + 3, box, box);
					g.DrawString(items[i].Title, font, t, ix + box + 4, iy);
				}
			}
			switch (a)
			{
				case LegendAlignments.Left: return Rectangle.FromLTRB(rest.Left + size.Width + 4, rest.Top, rest.Right, rest.Bottom);
				case LegendAlignments.Right: return Rectangle.FromLTRB(rest.Left, rest.Top, rest.Right - size.Width - 4, rest.Bottom);
				case LegendAlignments.Top: return Rectangle.FromLTRB(rest.Left, rest.Top + size.Height + 4, rest.Right, rest.Bottom);
				default: return Rectangle.FromLTRB(rest.Left, rest.Top, rest.Right, rest.Bottom - size.Height - 4);
			}
		}

		private int LabelWidth(Axis axis)
		{
			double min, max;
			axis.Range(out min, out max);
			return (int)Math.Max(g.MeasureString(Label(axis, min, max - min), font).Width, g.MeasureString(Label(axis, max, max - min), font).Width);
		}

		private void AxisLine(Axis axis)
		{
			double min, max;
			axis.Range(out min, out max);
			bool horizontal = axis.Horizontal;
			int length = horizontal ? plot.Width : plot.Height;
			List<KeyValuePair<double, string>> ticks = new List<KeyValuePair<double, string>>();
			Series textSource = null;
			if (axis.Labels.Style == AxisLabelStyle.Text)
			{
				foreach (Series s in tchart.Series) if (textSource == null && axis.Shows(s) && s.Labels.Count > 0) textSource = s;
			}
			if (textSource != null)
			{
				ValueList positions = horizontal ? textSource.XValues : textSource.YValues;
				for (int i = 0; i < positions.Count && i < textSource.Labels.Count; i++) ticks.Add(new KeyValuePair<double, string>(positions[i], textSource.Labels[i]));
			}
			else
			{
				double raw = (max - min) / Math.Max(2, length / (horizontal ? 90 : 40));
				double step = axis.Increment > 0 && (max - min) / axis.Increment <= length / 20.0 ? axis.Increment : IsDate(axis) ? DateStep(raw) : NiceStep(raw);
				for (double v = Math.Ceiling(min / step) * step; v <= max + step * 1e-9; v += step) ticks.Add(new KeyValuePair<double, string>(v, Label(axis, v, max - min)));
			}

			StringFormat format = new StringFormat();
			format.Alignment = horizontal ? StringAlignment.Center : axis.Kind == AxisKind.Right ? StringAlignment.Near : StringAlignment.Far;
			format.LineAlignment = horizontal ? (axis.Kind == AxisKind.Top ? StringAlignment.Far : StringAlignment.Near) : StringAlignment.Center;
			float lastEnd = float.MinValue;
			foreach (KeyValuePair<double, string> tick in ticks)
			{
				float p = Position(axis, tick.Key, min, max);
				if (horizontal)
				{
					float y = axis.Kind == AxisKind.Top ? plot.Top : plot.Bottom;
					g.DrawLine(Pens.Gray, p, y, p, axis.Kind == AxisKind.Top ? y - 4 : y + 4);
					float width = g.MeasureString(tick.Value, font).Width;
					if (p - width / 2 < lastEnd) continue;
					lastEnd = p + width / 2 + 4;
					// Labels are always drawn level and Axis.Labels.Angle is ignored, unlike
					// TeeChart, which rotates the labels by that angle.
					g.DrawString(tick.Value, font, Brushes.Black, p, axis.Kind == AxisKind.Top ? y - 5 : y + 5, format);
				}
				else
				{
					float x = axis.Kind == AxisKind.Right ? plot.Right : plot.Left;
					g.DrawLine(Pens.LightGray, plot.Left, p, plot.Right, p);
					g.DrawString(tick.Value, font, Brushes.Black, axis.Kind == AxisKind.Right ? x + 5 : x - 5, p, format);
				}
			}
			string title = axis.Title.Text;
			if (title.Length == 0) return;
			if (horizontal)
			{
				g.DrawString(title, font, Brushes.Black, plot.Left + plot.Width / 2f, plot.Bottom + font.Height + 8, new StringFormat { Alignment = StringAlignment.Center });
			}
			else
			{
				GraphicsState state = g.Save();
				float x = axis.Kind == AxisKind.Right ? plot.Right + LabelWidth(axis) + 10 : plot.Left - LabelWidth(axis) - 10 - font.Height;
				g.TranslateTransform(x, plot.Top + plot.Height / 2f);
				g.RotateTransform(axis.Kind == AxisKind.Right ? 90 : -90);
				g.DrawString(title, font, Brushes.Black, 0, axis.Kind == AxisKind.Right ? -font.Height : 0, new StringFormat { Alignment = StringAlignment.Center });
				g.Restore(state);
			}
		}

		private string Label(Axis axis, double value, double span)
		{
			try
			{
				if (IsDate(axis))
				{
					string f = axis.Labels.DateTimeFormat;
					if (string.IsNullOrEmpty(f)) f = span > 2 ? "dd/MM/yyyy" : "dd/MM HH:mm";
					return DateTime.FromOADate(value).ToString(f, CultureInfo.CurrentCulture);
				}
				return value.ToString(axis.Labels.ValueFormat, CultureInfo.CurrentCulture);
			}
			catch (Exception)
			{
				return value.ToString(CultureInfo.CurrentCulture);
			}
		}

		private bool IsDate(Axis axis)
		{
			foreach (Series s in tchart.Series) if (axis.Horizontal && axis.Shows(s) && s.XValues.DateTime) return true;
			return false;
		}

		private static double DateStep(double raw)
		{
			foreach (double step in Utils.DateTimeStep) if (step >= raw) return step;
			return NiceStep(raw / 365) * 365;
		}

		private static double NiceStep(double raw)
		{
			if (raw <= 0 || double.IsNaN(raw) || double.IsInfinity(raw)) return 1;
			double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double f = raw / magnitude;
			return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * magnitude;
		}

		private float Position(Axis axis, double value, double min, double max)
		{
			double t = (value - min) / (max - min);
			return axis.Horizontal ? (float)(plot.Left + t * plot.Width) : (float)(plot.Bottom - t * plot.Height);
		}

		private void DrawSeries(Series s, List<Series> sideBars)
		{
			int n = Math.Min(s.XValues.Count, s.YValues.Count);
			if (n == 0) return;
			Axes axes = tchart.Axes;
			Axis h = s.HorizAxis == HorizontalAxis.Top ? axes.Top : axes.Bottom;
			Axis v = s.VertAxis == VerticalAxis.Right ? axes.Right : axes.Left;
			double hMin, hMax, vMin, vMax;
			h.Range(out hMin, out hMax);
			v.Range(out vMin, out vMax);
			PointF[] pts = new PointF[n];
			for (int i = 0; i < n; i++) pts[i] = new PointF(Position(h, s.XValues[i], hMin, hMax), Position(v, s.YValues[i], vMin, vMax));
			float zero = Position(v, Math.Max(vMin, Math.Min(vMax, 0)), vMin, vMax);

			using (SolidBrush fill = new SolidBrush(s.Color))
			{
				if (s is Bar)
				{
					Bar bar = (Bar)s;
					int count = Math.Max(1, sideBars.Count), index = Math.Max(0, sideBars.IndexOf(s));
					float gap = plot.Width / (float)(n + 1);
					for (int i = 1; i < n; i++) if (Math.Abs(pts[i].X - pts[i - 1].X) > 0.5f) gap = Math.Min(gap, Math.Abs(pts[i].X - pts[i - 1].X));
					float width = Math.Max(1, Math.Min(40, gap * 0.8f / count));
					for (int i = 0; i < n; i++)
					{
						float x = pts[i].X + (index - (count - 1) / 2f) * width - width / 2;
						RectangleF r = RectangleF.FromLTRB(x, Math.Min(pts[i].Y, zero), x + width, Math.Max(pts[i].Y, zero));
						g.FillRectangle(fill, r);
						if (bar.Pen.Visible) using (Pen p = MakePen(bar.Pen)) g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
					}
				}
				else if (s is Area)
				{
					PointF[] polygon = new PointF[n + 2];
					pts.CopyTo(polygon, 1);
					polygon[0] = new PointF(pts[0].X, zero);
					polygon[n + 1] = new PointF(pts[n - 1].X, zero);
					g.FillPolygon(fill, polygon);
					if (s.LinePen.Visible && n > 1) using (Pen p = MakePen(s.LinePen)) g.DrawLines(p, pts);
				}
				else if (s is Points || s is ColorGrid)
				{
					SeriesPointer pointer = s is Points ? ((Points)s).Pointer : null;
					float hs = pointer == null ? 3 : pointer.HorizSize, vs = pointer == null ? 3 : pointer.VertSize;
					for (int i = 0; i < n; i++)
					{
						RectangleF r = new RectangleF(pts[i].X - hs, pts[i].Y - vs, 2 * hs, 2 * vs);
						g.FillRectangle(fill, r);
						if (pointer != null && pointer.Pen.Visible) using (Pen p = MakePen(pointer.Pen)) g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
					}
				}
				else if (n > 1 && s.LinePen.Visible)
				{
					// A line's outline is a wider pen under it, OutLine.Width on each side.
					Line line = s as Line;
					if (line != null && line.OutLine.Visible)
						using (Pen p = new Pen(line.OutLine.Color, Math.Max(1, s.LinePen.Width) + 2 * line.OutLine.Width)) g.DrawLines(p, pts);
					using (Pen p = new Pen(s.Color, Math.Max(1, s.LinePen.Width)))
					{
						g.DrawLines(p, pts);
					}
				}
			}
		}

		private static Pen MakePen(ChartPen pen)
		{
			return new Pen(pen.Color, Math.Max(1, pen.Width));
		}
	}
}
