/*
 * Typed collection of AnalysisSeries built on CollectionBase, with a title and footer fixed at
 * construction that default to empty strings. Each method forwards to the inherited List, and the
 * indexer casts on read.
 */
using System;
using System.Collections;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// List of grouped series
	/// </summary>
	[Serializable]
	public class AnalysisSeriesGroup : CollectionBase
	{
		private string title = string.Empty;
		private string footer = string.Empty;
		private ArrayList series = new ArrayList();

		public AnalysisSeriesGroup()
		{}

		public AnalysisSeriesGroup(string title)
		{
			this.title = title;
		}

		public AnalysisSeriesGroup(string title, string footer)
		{
			this.title = title;
			this.footer = footer;
		}

		public int Add(AnalysisSeries a)
		{
			return List.Add(a);
		}
		public void AddRange(ICollection c)
		{
			// Each element is cast to AnalysisSeries. An element of another type throws
			// InvalidCastException partway through, and the items before it stay added.
			foreach (AnalysisSeries a in c)
			{
				List.Add(a);
			}
		}

		public void Insert(int i, AnalysisSeries a)
		{
			List.Insert(i, a);
		}

		public void Remove(AnalysisSeries a)
		{
			List.Remove(a);
		}

		public bool Contains(AnalysisSeries a)
		{
			return List.Contains(a);
		}

		public int IndexOf(AnalysisSeries a)
		{
			return List.IndexOf(a);
		}

		public void CopyTo(AnalysisSeries [] a, int i)
		{
			List.CopyTo(a, i);
		}

		/// <summary>
		/// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
		/// </summary>
		public AnalysisSeries this[int i]
		{
			set{List[i] = value;}
			get{return (AnalysisSeries)List[i];}
		}

	
		#region Accessors
		public string Title
		{
			get{ return title; }
		}


		public string Footer
		{
			get{return footer;}
		}
		#endregion
	}
}
