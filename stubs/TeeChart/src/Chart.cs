// Stand-in for Steema TeeChart (a commercial chart control no registry serves): the chart model
// (series list, axes, tools) shared by a TChart control and its series, plus the small setting
// objects of the Steema.TeeChart namespace.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Steema.TeeChart
{
	public enum LegendAlignments { Left, Right, Top, Bottom }
	public enum LegendStyles { Series }
	public enum AxisLabelStyle { Auto, Text }

	/// <summary>The chart behind a TChart: its series, axes and tools.</summary>
	public class Chart
	{
		private bool autoRepaint = true;
		private int seriesNumber;
		private TChart parent;

		internal Chart()
		{
			Series = new SeriesCollection(this, true);
			Axes = new Axes(this);
		}

		internal Chart(TChart parent) : this()
		{
			this.parent = parent;
		}

		public Axes Axes { get; }
		[Browsable(false)]
		public SeriesCollection Series { get; }
		[Browsable(false)]
		public List<Tool> Tools { get; } = new List<Tool>();

		/// <summary>When false, changes do not repaint the control; setting it true repaints.</summary>
		public bool AutoRepaint
		{
			get { return autoRepaint; }
			set { autoRepaint = value; Invalidate(); }
		}

		internal int NextSeriesNumber() { return ++seriesNumber; }

		internal void Invalidate()
		{
			if (autoRepaint && parent != null) parent.Invalidate();
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Axes
	{
		internal Axes(Chart chart)
		{
			Left = new Axis(chart, AxisKind.Left);
			Right = new Axis(chart, AxisKind.Right);
			Top = new Axis(chart, AxisKind.Top);
			Bottom = new Axis(chart, AxisKind.Bottom);
			Depth = new Axis(chart, AxisKind.Depth) { Visible = false };
			DepthTop = new Axis(chart, AxisKind.Depth) { Visible = false };
		}

		public Axis Left { get; }
		public Axis Right { get; }
		public Axis Top { get; }
		public Axis Bottom { get; }
		public Axis Depth { get; }
		public Axis DepthTop { get; }
		[Browsable(false)]
		public CustomAxes Custom { get; } = new CustomAxes();
	}

	/// <summary>The custom axes of a chart (none unless a caller adds one).</summary>
	public class CustomAxes
	{
		private readonly List<Axis> list = new List<Axis>();
		public int Count { get { return list.Count; } }
		public Axis this[int index] { get { return list[index]; } }
	}

	internal enum AxisKind { Left, Right, Top, Bottom, Depth }

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AxisLabels
	{
		public string ValueFormat { get; set; } = "#,##0.###";
		public string DateTimeFormat { get; set; } = "";
		public int Angle { get; set; }
		public AxisLabelStyle Style { get; set; } = AxisLabelStyle.Auto;
	}

	/// <summary>
	/// One axis. Automatic axes take their range from the series on them (AdjustMaxMin copies
	/// that range into Minimum and Maximum); otherwise Minimum and Maximum are kept as set.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Axis
	{
		private readonly Chart chart;
		private bool automaticMinimum = true, automaticMaximum = true;

		internal Axis(Chart chart, AxisKind kind)
		{
			this.chart = chart;
			Kind = kind;
		}

		internal AxisKind Kind { get; }
		internal bool Horizontal { get { return Kind == AxisKind.Top || Kind == AxisKind.Bottom; } }

		public AxisLabels Labels { get; } = new AxisLabels();
		public TextShape Title { get; } = new TextShape();
		public bool Visible { get; set; } = true;
		public double Increment { get; set; }
		public double Minimum { get; set; }
		public double Maximum { get; set; }

		/// <summary>True when both ends are automatic; setting it sets both.</summary>
		public bool Automatic
		{
			get { return automaticMinimum && automaticMaximum; }
			set { automaticMinimum = automaticMaximum = value; }
		}

		public bool AutomaticMinimum { get { return automaticMinimum; } set { automaticMinimum = value; } }
		public bool AutomaticMaximum { get { return automaticMaximum; } set { automaticMaximum = value; } }

		/// <summary>The smallest value of the series on this axis (X for horizontal axes, Y for vertical), 0 when none.</summary>
		[Browsable(false)]
		public double MinXValue { get { return DataRange(true); } }

		/// <summary>The largest value of the series on this axis, 0 when none.</summary>
		[Browsable(false)]
		public double MaxXValue { get { return DataRange(false); } }

		/// <summary>Sets the automatic ends of the axis from the series on it.</summary>
		public void AdjustMaxMin()
		{
			if (automaticMinimum) Minimum = MinXValue;
			if (automaticMaximum) Maximum = MaxXValue;
		}

		public void Invalidate()
		{
			chart.Invalidate();
		}

		internal bool Shows(Series s)
		{
			switch (Kind)
			{
				case AxisKind.Bottom: return s.HorizAxis == HorizontalAxis.Bottom;
				case AxisKind.Top: return s.HorizAxis == HorizontalAxis.Top;
				case AxisKind.Left: return s.VertAxis == VerticalAxis.Left;
				case AxisKind.Right: return s.VertAxis == VerticalAxis.Right;
				default: return false;
			}
		}

		internal bool HasSeries()
		{
			foreach (Series s in chart.Series) if (Shows(s)) return true;
			return false;
		}

		/// <summary>The range used for drawing: automatic ends from the data, others as set; never empty.</summary>
		internal void Range(out double min, out double max)
		{
			min = automaticMinimum ? MinXValue : Minimum;
			max = automaticMaximum ? MaxXValue : Maximum;
			if (!Horizontal && automaticMinimum)
			{
				foreach (Series s in chart.Series)
				{
					if (Shows(s) && (s is Bar || s is Area) && min > 0) min = 0;
				}
			}
			if (max <= min)
			{
				max = min + 1;
				min -= 1;
			}
		}

		private double DataRange(bool minimum)
		{
			double? result = null;
			foreach (Series s in chart.Series)
			{
				ValueList values = Horizontal ? s.XValues : s.YValues;
				if (!Shows(s) || values.Count == 0) continue;
				double v = minimum ? values.Minimum : values.Maximum;
				if (!result.HasValue || (minimum ? v < result : v > result)) result = v;
			}
			return result ?? 0;
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Legend
	{
		public LegendAlignments Alignment { get; set; } = LegendAlignments.Right;
		public bool CheckBoxes { get; set; }
		public bool FontSeriesColor { get; set; }
		public LegendStyles LegendStyle { get; set; }
		public bool Visible { get; set; } = true;
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Aspect
	{
		public bool View3D { get; set; } = true;
		public int ZOffset { get; set; }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Walls
	{
		public bool View3D { get; set; } = true;
		public bool Visible { get; set; } = true;
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Zoom
	{
		public bool Allow { get; set; } = true;
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartPanel
	{
		public Bevel Bevel { get; } = new Bevel();
		public ChartBrush Brush { get; } = new ChartBrush(Color.White);
		public Gradient Gradient { get; } = new Gradient();
	}
}
