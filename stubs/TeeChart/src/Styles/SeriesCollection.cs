// Stand-in for Steema TeeChart (a commercial chart control no registry serves): a list of series.
// A chart's own list (TChart.Series, Chart.Series) decides which series the chart holds; a
// stand-alone list built with new SeriesCollection(chart) starts empty, only groups series, and
// its Clear removes its series from their chart.
using System.Collections;
using System.Collections.Generic;

namespace Steema.TeeChart.Styles
{
	public class SeriesCollection : IEnumerable<Series>
	{
		private readonly List<Series> list = new List<Series>();
		private readonly Chart chart;
		private readonly bool ownedByChart;

		/// <summary>A stand-alone, empty collection of series of the given chart.</summary>
		public SeriesCollection(Chart chart)
		{
			this.chart = chart;
		}

		internal SeriesCollection(Chart chart, bool ownedByChart)
		{
			this.chart = chart;
			this.ownedByChart = ownedByChart;
		}

		public int Count { get { return list.Count; } }

		public Series this[int index] { get { return list[index]; } }

		public void Add(Series s)
		{
			if (ownedByChart) s.Chart = chart;
			if (!list.Contains(s)) list.Add(s);
			Changed();
		}

		public void Remove(Series s)
		{
			list.Remove(s);
			Changed();
		}

		/// <summary>Empties the list. A stand-alone collection also takes its series off their chart.</summary>
		public void Clear()
		{
			if (!ownedByChart)
			{
				foreach (Series s in list)
				{
					if (s.Chart != null) s.Chart.Series.Remove(s);
				}
			}
			list.Clear();
			Changed();
		}

		/// <summary>The first series with this title, or null.</summary>
		public Series WithTitle(string title)
		{
			foreach (Series s in list)
			{
				if (s.Title == title) return s;
			}
			return null;
		}

		/// <summary>Moves the series to the given position (drawing order).</summary>
		public void MoveTo(Series s, int index)
		{
			if (!list.Remove(s)) return;
			if (index < 0) index = 0;
			if (index > list.Count) index = list.Count;
			list.Insert(index, s);
			Changed();
		}

		public IEnumerator<Series> GetEnumerator()
		{
			return ((IEnumerable<Series>)list.ToArray()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private void Changed()
		{
			if (ownedByChart) chart.Invalidate();
		}
	}
}
