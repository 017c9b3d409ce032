// Stand-in for Steema TeeChart (a commercial chart control no registry serves): the series base
// class, its data binding to a DataTable, and the enums of the Styles namespace.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
	public enum VerticalAxis { Left, Right, Custom }
	public enum HorizontalAxis { Top, Bottom }
	public enum MultiBars { None, Side, Stacked }
	public enum CustomStack { None, Stack }
	public enum MarksStyles { Label, XY }

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SeriesMarks
	{
		public bool Visible { get; set; }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SeriesPointer
	{
		public int HorizSize { get; set; } = 4;
		public int VertSize { get; set; } = 4;
		public ChartPen Pen { get; } = new ChartPen(Color.Black);
	}

	/// <summary>
	/// A series of points on a chart. The constructor adds it to the chart's series list. When a
	/// DataSource and the YValues DataMember are both set (in any order) the values are read from
	/// the source at once, and again on CheckDataSource.
	/// </summary>
	public abstract class Series
	{
		private static readonly Color[] Palette = {
			Color.Red, Color.Green, Color.Yellow, Color.Blue, Color.Gray, Color.Fuchsia,
			Color.Teal, Color.Navy, Color.Maroon, Color.Lime, Color.Olive, Color.Purple, Color.Silver, Color.Aqua };

		private string title;
		private object dataSource;
		private string labelMember = "";
		private int updating;
		internal readonly List<string> Labels = new List<string>();
		internal ValueList zValues;

		protected Series(Chart chart)
		{
			XValues = new ValueList(this);
			YValues = new ValueList(this);
			int n = chart.NextSeriesNumber();
			title = GetType().Name + n;
			Color = Palette[(n - 1) % Palette.Length];
			chart.Series.Add(this);
			LinePen = new ChartPen(Color.Black) { Owner = this };
		}

		[Browsable(false)]
		public Chart Chart { get; internal set; }

		/// <summary>The series name; never null.</summary>
		public string Title
		{
			get { return title; }
			set { title = value ?? ""; Repaint(); }
		}

		public Color Color { get; set; }
		public bool ShowInLegend { get; set; } = true;
		[Browsable(false)]
		public object Tag { get; set; }
		[Browsable(false)]
		public ValueList XValues { get; }
		[Browsable(false)]
		public ValueList YValues { get; }
		public SeriesMarks Marks { get; } = new SeriesMarks();
		public VerticalAxis VertAxis { get; set; } = VerticalAxis.Left;
		public HorizontalAxis HorizAxis { get; set; } = HorizontalAxis.Bottom;
		[Browsable(false)]
		public Axis CustomVertAxis { get; set; }
		public ChartPen LinePen { get; }

		/// <summary>The column of the DataSource holding the point labels; setting it rebinds.</summary>
		public string LabelMember
		{
			get { return labelMember; }
			set { labelMember = value ?? ""; BindIfReady(); }
		}

		/// <summary>A DataTable; setting it binds at once when the YValues DataMember is set.</summary>
		[Browsable(false)]
		public object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; BindIfReady(); }
		}

		/// <summary>Reads the values from the DataSource again.</summary>
		public void CheckDataSource()
		{
			BindIfReady();
		}

		/// <summary>Adds a point; returns its index.</summary>
		public int Add(double x, double y)
		{
			XValues.Add(x);
			YValues.Add(y);
			if (zValues != null) zValues.Add(0);
			Labels.Add("");
			Repaint();
			return XValues.Count - 1;
		}

		public void BeginUpdate() { updating++; }

		public void EndUpdate()
		{
			if (updating > 0) updating--;
			Repaint();
		}

		public void Repaint()
		{
			if (updating == 0 && Chart != null) Chart.Invalidate();
		}

		public override string ToString() { return title; }

		internal void BindIfReady()
		{
			if (dataSource != null && YValues.DataMember.Length > 0)
			{
				Bind();
			}
		}

		private void Bind()
		{
			DataColumnCollection columns = ((DataTable)dataSource).Columns;

			string x = Member(columns, XValues.DataMember), y = Member(columns, YValues.DataMember);
			string z = zValues == null ? null : Member(columns, zValues.DataMember);
			string label = Member(columns, labelMember);
			if (x != null && columns[x].DataType == typeof(DateTime)) XValues.DateTime = true;

			XValues.Reset();
			YValues.Reset();
			if (zValues != null) zValues.Reset();
			Labels.Clear();
			int index = 0;
			foreach (DataRow row in ((DataTable)dataSource).Rows)
			{
				if (row.RowState == DataRowState.Deleted) continue;
				object yv = row[y];
				object xv = x == null ? (object)index : row[x];
				object zv = z == null ? 0 : row[z];
				index++;
				if (yv == DBNull.Value || xv == DBNull.Value || zv == DBNull.Value) continue;
				XValues.Add(ToDouble(xv));
				YValues.Add(ToDouble(yv));
				if (zValues != null) zValues.Add(ToDouble(zv));
				Labels.Add(label == null || row[label] == DBNull.Value ? "" : Convert.ToString(row[label], CultureInfo.CurrentCulture));
			}
			Repaint();
		}

		private static string Member(DataColumnCollection columns, string member)
		{
			if (string.IsNullOrEmpty(member)) return null;
			if (!columns.Contains(member)) throw new ArgumentException("Column '" + member + "' is not in the series DataSource.");
			return member;
		}

		private static double ToDouble(object value)
		{
			if (value is DateTime) return ((DateTime)value).ToOADate();
			return Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
	}
}
