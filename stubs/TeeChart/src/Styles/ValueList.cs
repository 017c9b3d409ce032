// Stand-in for Steema TeeChart (a commercial chart control no registry serves): the value list of
// a series (X, Y or Z values). Dates are kept as OLE Automation doubles.
using System.Collections.Generic;

namespace Steema.TeeChart.Styles
{
	public class ValueList
	{
		private readonly Series owner;
		private readonly List<double> values = new List<double>();
		private string dataMember = "";

		internal ValueList(Series owner)
		{
			this.owner = owner;
		}

		/// <summary>The column of the series' DataSource the values come from; setting it rebinds.</summary>
		public string DataMember
		{
			get { return dataMember; }
			set
			{
				dataMember = value ?? "";
				owner.BindIfReady();
			}
		}

		/// <summary>Whether the values are dates (axis labels then use the DateTimeFormat).</summary>
		public bool DateTime { get; set; }

		public int Count { get { return values.Count; } }

		public double this[int index]
		{
			get { return values[index]; }
		}

		/// <summary>The smallest value, 0 when the list is empty.</summary>
		public double Minimum
		{
			get
			{
				if (values.Count == 0) return 0;
				double m = values[0];
				foreach (double v in values) if (v < m) m = v;
				return m;
			}
		}

		/// <summary>The largest value, 0 when the list is empty.</summary>
		public double Maximum
		{
			get
			{
				if (values.Count == 0) return 0;
				double m = values[0];
				foreach (double v in values) if (v > m) m = v;
				return m;
			}
		}

		/// <summary>The value at index as a date; outside the list it gives the OLE base date.</summary>
		public System.DateTime AsDateTime(int index)
		{
			return System.DateTime.FromOADate(index >= 0 && index < values.Count ? values[index] : 0);
		}

		public void Clear()
		{
			values.Clear();
			owner.Repaint();
		}

		internal void Add(double value)
		{
			values.Add(value);
		}

		internal void Reset()
		{
			values.Clear();
		}
	}
}
