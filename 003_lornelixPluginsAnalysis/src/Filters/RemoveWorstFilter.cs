using System;

using lornelix.Plugins.Analysis;

namespace lornelix.Plugins.Analysis.Filters
{
	/// <summary>
	/// Summary description for RemoveWorstFilter.
	/// </summary>
	public class RemoveWorstFilter : AnalysisFilter
	{
		int count;

		public RemoveWorstFilter(System.Data.DataTable t, int count)
			: base(t)
		{
			this.count = count;
		}

		/// <summary>
		/// Drops the count largest YValue rows and returns the rest in descending XValue order. For
		/// example, with count=1 and values 10, 50, 30, it keeps 10 and 30. With count or more rows,
		/// nothing is left.
		/// </summary>
		public override void Filter()
		{
			System.Data.DataTable a = Analyser.Filter(data, "", "YValue DESC");
			if (a.Rows.Count <= count)
			{
				a.Rows.Clear();
			}
			else
			{
				for (int i = 0; i < count; i++)
				{
					System.Data.DataRow dr = a.Rows[i];
					// Delete only marks the row. Indexes stay stable until AcceptChanges, so the
					// loop deletes the first count rows, which are the largest.
					dr.Delete();
				}
			}
			a.AcceptChanges();

			data = Analyser.Filter(a, "", "XValue DESC");
		}
	}
}
