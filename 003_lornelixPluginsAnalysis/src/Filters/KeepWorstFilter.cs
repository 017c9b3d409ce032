using lornelix.Plugins.Analysis;

namespace lornelix.Plugins.Analysis.Filters
{
	/// <summary>
	/// Summary description for KeepWorstFilter.
	/// </summary>
	public class KeepWorstFilter : AnalysisFilter
	{
		int count;
		public KeepWorstFilter(System.Data.DataTable t, int count)
			: base(t)
		{
			this.count = count;
		}

		/// <summary>
		/// Keeps only the count largest YValue rows and returns them in descending XValue order. For
		/// example, with count=2 and values 10, 50, 30, it keeps 50 and 30. With count or fewer rows,
		/// all are kept.
		/// </summary>
		public override void Filter()
		{
			System.Data.DataTable a = Analyser.Filter(data, "", "YValue ASC");
			while (a.Rows.Count > count)
			{
				a.Rows.RemoveAt(0);
			}
			// Commits the removals so the next Filter call sees a clean table.
			a.AcceptChanges();

			data = Analyser.Filter(a, "", "XValue DESC");
		}

	}
}
