using System.Collections;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Holds chart tab page controls
	/// </summary>
	public class ChartTabPage : TabPage
	{
		/// <summary>
		/// Every constructor overwrites this initializer.
		/// </summary>
		private QueryList _qlQueryInputs = new QueryList();
		/// <summary>
		/// Stays null until set. AddSeriesGroups and RemoveSeriesGroups both need it.
		/// </summary>
		private ArrayList _alCharts;
		private AnalysisInput _aiSelectedInput;

		int _iInputNumber;

		public ChartTabPage()
		{
			_qlQueryInputs = new QueryList();
		}


		public ChartTabPage(string name)
			: base (name)
		{
			_qlQueryInputs = new QueryList();
		}

		public ChartTabPage(string name, QueryList queries)
			: base(name)
		{
			// The caller's list is kept as is, so later changes through either reference are
			// shared.
			_qlQueryInputs = queries;
		}

		public ChartTabPage(string name, string type)
			: base (name)
		{
			_qlQueryInputs = new QueryList(type);
		}

		#region Accessors

		/// <summary>
		/// the analysis charts on the tab page
		/// </summary>
		public ArrayList alCharts
		{
			get
			{
				return _alCharts;
			}
			set
			{
				_alCharts = value;
			}
		}

		/// <summary>
		/// the queriesused to creat ethe enclosed charts
		/// </summary>
		public QueryList qlQueryInputs
		{
			get
			{
				return _qlQueryInputs;
			}
			set
			{
				_qlQueryInputs = value;
			}
		}
		
		/// <summary>
		/// currently selected analysis input
		/// </summary>
		public AnalysisInput aiSelectedInput
		{
			get
			{
				return _aiSelectedInput;
			}
			set
			{
				_aiSelectedInput = value;
			}
		}
		/// <summary>
		/// gets and set the number of inputs on the page
		/// </summary>
		public int iInputNumber
		{
			get
			{
				// Each read returns the current count and then increments it, giving 0, 1, 2 and
				// so on. Even a debugger read consumes a number.
				return _iInputNumber++;
			}
		}

		#endregion Accessors

		#region public methods

		/// <summary>
		/// Add an alQueryInputs to the tabpage (for linking queries and charts)
		/// </summary>
		/// <param name="input"></param>
		public void AddInput(AnalysisInput input)
		{
			qlQueryInputs.Add(input);
			// The new input becomes the selected one. RemoveInput never clears the selection, even
			// when it removes the selected input.
			aiSelectedInput = input;
		}

		public void RemoveInput(AnalysisInput input)
		{
			qlQueryInputs.Remove(input);
		}

		/// <summary>
		/// Add a list of series groups for each chart
		/// </summary>
		/// <param name="seriesGroups"></param>
		public void AddSeriesGroups(ArrayList seriesGroups)
		{
			int seriesGroupCount = 0;
			if (seriesGroups != null)
			{
				// Groups are paired with charts by position, so group i goes to chart i. There
				// must be at least as many groups as charts. A null list is ignored here.
				foreach(AnalysisChartControl chart in alCharts)
				{
					chart.AddSeriesGroup((AnalysisSeriesGroup)seriesGroups[seriesGroupCount++]);
				}
			}
		}

		/// <summary>
		/// Remove series groups from the chart
		/// </summary>
		/// <param name="seriesGroups"></param>
		public void RemoveSeriesGroups(ArrayList seriesGroups)
		{
			int seriesGroupCount = 0;
			// Uses the same positional pairing as AddSeriesGroups, but a null list is not checked
			// here.
			foreach(AnalysisChartControl chart in alCharts)
			{
				chart.RemoveSeriesGroup((AnalysisSeriesGroup)seriesGroups[seriesGroupCount++]);
			}
		}

		#endregion
	}
}
