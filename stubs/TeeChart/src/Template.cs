// Stand-in for Steema TeeChart (a commercial chart control no registry serves): chart templates.
// Export.Template.Save writes the series list (style, title, colour, axes, pens) and the axis,
// title and legend settings as XML, the same chart always giving the same bytes;
// Import.Template.Load replaces the chart's series and settings with a saved template and throws
// on data it cannot read.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
	public class ChartExport
	{
		internal ChartExport(TChart chart) { Template = new TemplateExport(chart); }
		public TemplateExport Template { get; }
	}

	public class ChartImport
	{
		internal ChartImport(TChart chart) { Template = new TemplateImport(chart); }
		public TemplateImport Template { get; }
	}

	public class TemplateExport
	{
		private readonly TChart chart;
		internal TemplateExport(TChart chart) { this.chart = chart; }

		/// <summary>Stored only: the code always sets it false, so templates never hold points.</summary>
		public bool IncludeData { get; set; }

		/// <summary>
		/// IncludeData is ignored here and no point values are written, whereas TeeChart saves the
		/// series' data in the template when it is true.
		/// </summary>
		public void Save(Stream stream)
		{
			XElement root = new XElement(TemplateFormat.Root,
				TemplateFormat.Shape("Header", chart.Header), TemplateFormat.Shape("SubHeader", chart.SubHeader),
				TemplateFormat.Shape("Footer", chart.Footer), TemplateFormat.Shape("SubFooter", chart.SubFooter),
				new XElement("Legend", new XAttribute("Visible", chart.Legend.Visible), new XAttribute("Alignment", chart.Legend.Alignment),
					new XAttribute("CheckBoxes", chart.Legend.CheckBoxes)),
				new XElement("View", new XAttribute("View3D", chart.Aspect.View3D), new XAttribute("Walls", chart.Walls.Visible),
					new XAttribute("Back", TemplateFormat.Colour(chart.Panel.Brush.Color))),
				TemplateFormat.Axis("Left", chart.Axes.Left), TemplateFormat.Axis("Right", chart.Axes.Right),
				TemplateFormat.Axis("Top", chart.Axes.Top), TemplateFormat.Axis("Bottom", chart.Axes.Bottom));
			foreach (Series s in chart.Series)
			{
				root.Add(TemplateFormat.Series(s));
			}
			XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, CloseOutput = false };
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				new XDocument(root).Save(writer);
			}
		}
	}

	public class TemplateImport
	{
		private readonly TChart chart;
		internal TemplateImport(TChart chart) { this.chart = chart; }

		/// <summary>Replaces the chart's series and settings with the template; throws on unreadable data.</summary>
		public void Load(Stream stream)
		{
			XElement root;
			try
			{
				root = XDocument.Load(stream).Root;
			}
			catch (XmlException e)
			{
				throw new InvalidDataException("The data is not a chart template.", e);
			}
			if (root == null || root.Name != TemplateFormat.Root)
			{
				throw new InvalidDataException("The data is not a chart template.");
			}
			// Everything is read before the chart is changed, so a bad template leaves it as it was.
			TemplateFormat.Check(root);

			Chart c = chart.Chart;
			bool repaint = c.AutoRepaint;
			c.AutoRepaint = false;
			TemplateFormat.ReadShape(root.Element("Header"), chart.Header);
			TemplateFormat.ReadShape(root.Element("SubHeader"), chart.SubHeader);
			TemplateFormat.ReadShape(root.Element("Footer"), chart.Footer);
			TemplateFormat.ReadShape(root.Element("SubFooter"), chart.SubFooter);
			XElement legend = root.Element("Legend");
			chart.Legend.Visible = (bool)legend.Attribute("Visible");
			chart.Legend.Alignment = (LegendAlignments)Enum.Parse(typeof(LegendAlignments), (string)legend.Attribute("Alignment"));
			chart.Legend.CheckBoxes = (bool)legend.Attribute("CheckBoxes");
			XElement view = root.Element("View");
			chart.Aspect.View3D = (bool)view.Attribute("View3D");
			chart.Walls.Visible = (bool)view.Attribute("Walls");
			chart.Panel.Brush.Color = TemplateFormat.Colour((string)view.Attribute("Back"));
			TemplateFormat.ReadAxis(root.Element("Left"), chart.Axes.Left);
			TemplateFormat.ReadAxis(root.Element("Right"), chart.Axes.Right);
			TemplateFormat.ReadAxis(root.Element("Top"), chart.Axes.Top);
			TemplateFormat.ReadAxis(root.Element("Bottom"), chart.Axes.Bottom);
			chart.Series.Clear();
			foreach (XElement e in root.Elements("Series"))
			{
				TemplateFormat.ReadSeries(e, c);
			}
			c.AutoRepaint = repaint;
		}
	}

	internal static class TemplateFormat
	{
		internal const string Root = "TeeChartTemplate";
		private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

		internal static string Colour(Color c) { return c.ToArgb().ToString("X8", Invariant); }
		internal static Color Colour(string s) { return Color.FromArgb(int.Parse(s, NumberStyles.HexNumber, Invariant)); }
		private static string Number(double d) { return d.ToString("R", Invariant); }
		private static double Number(XAttribute a) { return double.Parse((string)a, Invariant); }

		internal static XElement Shape(string name, TextShape shape)
		{
			XElement e = new XElement(name, new XAttribute("Visible", shape.Visible));
			foreach (string line in shape.Lines) e.Add(new XElement("Line", line ?? ""));
			return e;
		}

		internal static void ReadShape(XElement e, TextShape shape)
		{
			shape.Visible = (bool)e.Attribute("Visible");
			var lines = new System.Collections.Generic.List<string>();
			foreach (XElement line in e.Elements("Line")) lines.Add(line.Value);
			shape.Lines = lines.ToArray();
		}

		internal static XElement Axis(string name, Axis axis)
		{
			return new XElement(name,
				new XAttribute("Visible", axis.Visible),
				new XAttribute("AutomaticMinimum", axis.AutomaticMinimum), new XAttribute("AutomaticMaximum", axis.AutomaticMaximum),
				new XAttribute("Minimum", Number(axis.Minimum)), new XAttribute("Maximum", Number(axis.Maximum)),
				new XAttribute("Increment", Number(axis.Increment)),
				new XAttribute("ValueFormat", axis.Labels.ValueFormat ?? ""), new XAttribute("DateTimeFormat", axis.Labels.DateTimeFormat ?? ""),
				new XAttribute("LabelStyle", axis.Labels.Style), new XAttribute("Angle", axis.Labels.Angle),
				new XAttribute("Title", axis.Title.Text));
		}

		internal static void ReadAxis(XElement e, Axis axis)
		{
			axis.Visible = (bool)e.Attribute("Visible");
			axis.AutomaticMinimum = (bool)e.Attribute("AutomaticMinimum");
			axis.AutomaticMaximum = (bool)e.Attribute("AutomaticMaximum");
			axis.Minimum = Number(e.Attribute("Minimum"));
			axis.Maximum = Number(e.Attribute("Maximum"));
			axis.Increment = Number(e.Attribute("Increment"));
			axis.Labels.ValueFormat = (string)e.Attribute("ValueFormat");
			axis.Labels.DateTimeFormat = (string)e.Attribute("DateTimeFormat");
			axis.Labels.Style = (AxisLabelStyle)Enum.Parse(typeof(AxisLabelStyle), (string)e.Attribute("LabelStyle"));
			axis.Labels.Angle = (int)e.Attribute("Angle");
			axis.Title.Text = (string)e.Attribute("Title");
		}

		internal static XElement Series(Series s)
		{
			XElement e = new XElement("Series",
				new XAttribute("Style", s.GetType().Name), new XAttribute("Title", s.Title), new XAttribute("Color", Colour(s.Color)),
				new XAttribute("ShowInLegend", s.ShowInLegend), new XAttribute("VertAxis", s.VertAxis), new XAttribute("HorizAxis", s.HorizAxis),
				new XAttribute("DateTime", s.XValues.DateTime), new XAttribute("Marks", s.Marks.Visible),
				new XAttribute("PenColor", Colour(s.LinePen.Color)), new XAttribute("PenWidth", s.LinePen.Width), new XAttribute("PenVisible", s.LinePen.Visible));
			if (s is Bar) e.Add(new XAttribute("MultiBar", ((Bar)s).MultiBar), new XAttribute("StackGroup", ((Bar)s).StackGroup));
			if (s is Area) e.Add(new XAttribute("Stacked", ((Area)s).Stacked), new XAttribute("AreaLines", ((Area)s).AreaLines.Visible));
			if (s is Points) e.Add(new XAttribute("HorizSize", ((Points)s).Pointer.HorizSize), new XAttribute("VertSize", ((Points)s).Pointer.VertSize));
			return e;
		}

		/// <summary>Reads every value of the template once and throws when one is missing or bad.</summary>
		internal static void Check(XElement root)
		{
			foreach (string name in new[] { "Header", "SubHeader", "Footer", "SubFooter" }) ReadShape(Required(root, name), new TextShape());
			Chart scratch = new Chart();
			foreach (string name in new[] { "Left", "Right", "Top", "Bottom" }) ReadAxis(Required(root, name), scratch.Axes.Left);
			XElement legend = Required(root, "Legend"), view = Required(root, "View");
			Enum.Parse(typeof(LegendAlignments), (string)legend.Attribute("Alignment"));
			bool unused = (bool)legend.Attribute("Visible") & (bool)legend.Attribute("CheckBoxes") & (bool)view.Attribute("View3D") & (bool)view.Attribute("Walls");
			Colour((string)view.Attribute("Back"));
			foreach (XElement e in root.Elements("Series")) ReadSeries(e, scratch);
		}

		private static XElement Required(XElement root, string name)
		{
			XElement e = root.Element(name);
			if (e == null) throw new InvalidDataException("The chart template has no " + name + ".");
			return e;
		}

		internal static void ReadSeries(XElement e, Chart chart)
		{
			Series s;
			switch ((string)e.Attribute("Style"))
			{
				case "Line": s = new Line(chart); break;
				case "FastLine": s = new FastLine(chart); break;
				case "Points": s = new Points(chart); break;
				case "Area": s = new Area(chart); break;
				case "Bar": s = new Bar(chart); break;
				case "ColorGrid": s = new ColorGrid(chart); break;
				default: throw new InvalidDataException("Unknown series style in chart template.");
			}
			s.Title = (string)e.Attribute("Title");
			s.Color = Colour((string)e.Attribute("Color"));
			s.ShowInLegend = (bool)e.Attribute("ShowInLegend");
			s.VertAxis = (VerticalAxis)Enum.Parse(typeof(VerticalAxis), (string)e.Attribute("VertAxis"));
			s.HorizAxis = (HorizontalAxis)Enum.Parse(typeof(HorizontalAxis), (string)e.Attribute("HorizAxis"));
			s.XValues.DateTime = (bool)e.Attribute("DateTime");
			s.Marks.Visible = (bool)e.Attribute("Marks");
			s.LinePen.Color = Colour((string)e.Attribute("PenColor"));
			s.LinePen.Width = (int)e.Attribute("PenWidth");
			s.LinePen.Visible = (bool)e.Attribute("PenVisible");
			if (s is Bar)
			{
				((Bar)s).MultiBar = (MultiBars)Enum.Parse(typeof(MultiBars), (string)e.Attribute("MultiBar"));
				((Bar)s).StackGroup = (int)e.Attribute("StackGroup");
			}
			if (s is Area)
			{
				((Area)s).Stacked = (CustomStack)Enum.Parse(typeof(CustomStack), (string)e.Attribute("Stacked"));
				((Area)s).AreaLines.Visible = (bool)e.Attribute("AreaLines");
			}
			if (s is Points)
			{
				((Points)s).Pointer.HorizSize = (int)e.Attribute("HorizSize");
				((Points)s).Pointer.VertSize = (int)e.Attribute("VertSize");
			}
		}
	}
}
