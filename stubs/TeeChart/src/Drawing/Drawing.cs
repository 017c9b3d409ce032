// Stand-in for Steema TeeChart (a commercial chart control no registry serves): the drawing
// helper objects (text shapes, pens, brushes, fonts, gradients, bevels). Appearance settings are
// stored; the painter only uses text, font size/style/colour, pen colour/width/visibility.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart.Drawing
{
	public enum BevelStyles { None }

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Gradient
	{
		public Color StartColor { get; set; } = Color.White;
		public Color EndColor { get; set; } = Color.White;
		public int Transparency { get; set; }
		public bool UseMiddle { get; set; }
		public bool Visible { get; set; }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartBrush
	{
		internal ChartBrush(Color color) { Color = color; }
		public Color Color { get; set; }
		public Gradient Gradient { get; } = new Gradient();
	}

	/// <summary>A pen; a change to its colour, width or visibility repaints the series that owns it.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartPen
	{
		private Color color;
		private int width = 1;
		private bool visible = true;
		internal Series Owner;

		internal ChartPen(Color color) { this.color = color; }
		public Color Color { get { return color; } set { color = value; Changed(); } }
		public int Width { get { return width; } set { width = value; Changed(); } }
		public bool Visible { get { return visible; } set { visible = value; Changed(); } }
		public LineCap EndCap { get; set; }

		private void Changed() { if (Owner != null) Owner.Repaint(); }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartFont
	{
		public ChartBrush Brush { get; } = new ChartBrush(Color.Black);
		public int Size { get; set; } = 8;
		public bool Italic { get; set; }
		public bool Underline { get; set; }
		internal Font ToFont()
		{
			FontStyle style = (Italic ? FontStyle.Italic : 0) | (Underline ? FontStyle.Underline : 0);
			return new Font(FontFamily.GenericSansSerif, Size > 0 ? Size : 8, style);
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Bevel
	{
		public BevelStyles Outer { get; set; }
		public int Width { get; set; } = 1;
	}

	/// <summary>A block of text: chart titles and axis titles.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TextShape
	{
		private string[] lines = new string[0];

		public string[] Lines
		{
			get { return lines; }
			set { lines = value ?? new string[0]; }
		}

		/// <summary>All lines joined by new lines; setting it splits the text into lines.</summary>
		public string Text
		{
			get { return string.Join("\n", lines); }
			set { lines = string.IsNullOrEmpty(value) ? new string[0] : value.Replace("\r\n", "\n").Split('\n'); }
		}

		public ChartFont Font { get; } = new ChartFont();
		public ChartBrush Brush { get; } = new ChartBrush(Color.White);
		public Gradient Gradient { get; } = new Gradient();
		public ChartPen Pen { get; } = new ChartPen(Color.Black);
		public bool Visible { get; set; } = true;
		public bool Transparent { get; set; } = true;
		public bool AdjustFrame { get; set; } = true;
		public Color Color { get; set; } = Color.Empty;
	}
}
