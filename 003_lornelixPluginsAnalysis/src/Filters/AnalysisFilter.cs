/*
 * Holds rows for a filter: the constructor copies only the schema, AddData adds rows, Filter trims
 * them, and TransferData copies them out.
 */
namespace lornelix.Plugins.Analysis.Filters
{
	public abstract class AnalysisFilter
	{
		protected System.Data.DataTable data;

		public abstract void Filter();

		public AnalysisFilter(System.Data.DataTable t)
		{
			data = t.Clone();
		}

		public void AddData(System.Data.DataRow dr)
		{
			data.ImportRow(dr);
		}

		public void TransferData(System.Data.DataTable t)
		{
			foreach (System.Data.DataRow row in data.Rows)
			{
				t.ImportRow(row);
			}
		}

		public void Clear()
		{
			data.Clear();
		}
	}
}
