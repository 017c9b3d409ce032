// Stand-in for Steema TeeChart (a commercial chart control no registry serves): the series styles
// the code creates. Each derives from Series directly (Area and Points are not Lines).
using System.Drawing;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
	public class Line : Series
	{
		public Line(Chart chart) : base(chart) { OutLine.Owner = this; }
		public ChartPen OutLine { get; } = new ChartPen(Color.Black) { Visible = false };
	}

	public class FastLine : Series
	{
		public FastLine(Chart chart) : base(chart) { }
	}

	public class Points : Series
	{
		public Points(Chart chart) : base(chart) { Pointer.Pen.Owner = this; }
		public SeriesPointer Pointer { get; } = new SeriesPointer();
	}

	public class Area : Series
	{
		public Area(Chart chart) : base(chart) { }
		public ChartPen AreaLines { get; } = new ChartPen(Color.Black);
		public CustomStack Stacked { get; set; }
	}

	public class Bar : Series
	{
		public Bar(Chart chart) : base(chart) { Pen.Owner = this; }
		public ChartPen Pen { get; } = new ChartPen(Color.Black);
		public MultiBars MultiBar { get; set; } = MultiBars.Side;
		public int StackGroup { get; set; }
	}

	/// <summary>A grid of cells coloured by their Z value (stored and bound; painted as points).</summary>
	public class ColorGrid : Series
	{
		public ColorGrid(Chart chart) : base(chart)
		{
			zValues = new ValueList(this);
		}
		public ValueList ZValues { get { return zValues; } }
		public Color StartColor { get; set; } = Color.White;
		public Color EndColor { get; set; } = Color.Blue;
		public bool IrregularGrid { get; set; }
	}
}
