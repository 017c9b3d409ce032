/*
 * Reduces a list of numbers to a single value: a total, an average, an extreme, a spread or a
 * count-based figure. Callers fill the shared protected list with AddData and then call Calculate.
 * Derived classes build on base.Calculate, so sum leads to average, which leads to the multiplier
 * and standard-deviation results. The keep and remove variants sort and trim that same list in
 * place inside Calculate before summing. The list therefore stays changed after the call, and
 * Clear is needed before reuse.
 */
using System;
using System.Collections;

namespace lornelix.Plugins.Analysis.Calculators
{
	public abstract class AnalysisCalculator
	{
		public abstract double Calculate();
		/// <summary>
		/// Holds boxed values that each Calculate reads with a foreach cast to double, so
		/// AddData(ICollection) must supply doubles; anything else fails with InvalidCastException
		/// only when Calculate runs.
		/// </summary>
		protected ArrayList data = new ArrayList();
		
		public AnalysisCalculator ()
		{
		}

		public void AddData (double d)
		{
			data.Add (d);
		}

		public void AddData (ICollection c)
		{
			data.AddRange (c);
		}

		public void Clear()
		{
			data.Clear ();
		}
	}

	public class AverageCalculator : SumCalculator
	{
		public AverageCalculator ()
		{
		}

		public override double Calculate()
		{
			// Double division, so an empty list gives 0/0 = NaN rather than an exception; {2,4,6}
			// gives 12/3 = 4.
			return base.Calculate() / data.Count;
		}
	}

	public class AverageKeepWorstCalculator : SumKeepWorstCalculator
	{
		public AverageKeepWorstCalculator (int count) : base(count) {}

		public override double Calculate()
		{
			// base.Calculate trims the list first, so Count below is the kept count: {5,1,9,3}
			// with count 2 gives 14/2 = 7.
			double total = base.Calculate();

			if (data.Count == 0)
			{
				return 0;
			}

			return total / data.Count;
		}
	}

	public class AverageMultiplierCalculator : AverageCalculator
	{
		private double multiplier = 1;

		public AverageMultiplierCalculator (double multiplier)
		{
			this.multiplier = multiplier;
		}

		public override double Calculate()
		{
			double d = base.Calculate();
			// Scales the average: {2,4} with multiplier 3 gives 3*3 = 9.
			return d * multiplier;
		}
	}

	public class AverageRemoveWorstCalculator : SumRemoveWorstCalculator
	{
		public AverageRemoveWorstCalculator (int count) : base(count) {}

		public override double Calculate()
		{
			// After trimming, {5,1,9,3} with count 2 leaves {3,1}, so 4/2 = 2; removing everything
			// returns 0 instead of NaN.
			double total = base.Calculate();

			if (data.Count == 0)
			{
				return 0;
			}

			return total / data.Count;
		}
	}

	class FiveMinuteDataSumCalculator : SumCalculator
	{
		public override double Calculate()
		{
			// Total divided by 12: {6,6} gives 12/12 = 1.
			return base.Calculate () / 12;
		}
	}

	public class HalfHourDataSumCalculator : SumCalculator
	{
		public override double Calculate()
		{
			// Total halved: {3,5} gives 4.
			return base.Calculate () / 2;
		}
	}

	public abstract class KeepWorstCalculator : AnalysisCalculator
	{
		protected int count;

		public KeepWorstCalculator (int count)
		{
			this.count = count;
		}

		/// <summary>
		/// Sorts ascending and keeps the count largest values; e.g. {5,1,9,3} with count 2 leaves
		/// {5,9}. If count is at least the list size, all remain.
		/// </summary>
		protected void KeepWorst ()
		{
			// Sorting and trimming change the shared list, so a second Calculate without Clear
			// works on already reduced data.
			data.Sort ();

			if (count < data.Count)
			{
				// A negative count makes the range exceed the list size and throw.
				data.RemoveRange (0, data.Count - count);
			}
		}

		/// <summary>
		/// Read by the next KeepWorst call, so set it before Calculate to change how many values
		/// are kept.
		/// </summary>
		public int Number
		{
			get{ return count;}
			set{ count = value;}
		}
	}

	public class MaximumCalculator : AnalysisCalculator
	{
		public MaximumCalculator ()
		{
		}

		public override double Calculate()
		{
			// Starting at MinValue means an empty list returns double.MinValue.
			double d = double.MinValue;

			foreach (double temp in data)
			{
				d = Math.Max (d, temp);
			}

			return d;
		}
	}

	public class MinimumCalculator : AnalysisCalculator
	{
		public MinimumCalculator ()
		{
		}

		public override double Calculate()
		{
			// Starting at MaxValue means an empty list returns double.MaxValue.
			double d = double.MaxValue;

			foreach (double temp in data)
			{
				d = Math.Min (d, temp);
			}

			return d;
		}
	}

	public class MultiplierCalculator : SumCalculator
	{
		private double multiplier = 1;
		
		public MultiplierCalculator (double multiplier)
		{
			this.multiplier = multiplier;
		}

		public override double Calculate()
		{
			double d = base.Calculate ();
			return d * multiplier;
		}
	}

	public abstract class RemoveWorstCalculator : AnalysisCalculator
	{
		protected int count;

		public RemoveWorstCalculator (int count)
		{
			this.count = count;
		}

		/// <summary>
		/// Drops the count largest values; e.g. {5,1,9,3} with count 2 leaves {3,1}, descending. count at
		/// or above the count empties the list.
		/// </summary>
		protected void RemoveWorst ()
		{
			data.Sort ();
			data.Reverse ();

			// After the reverse the largest values sit at the front, so RemoveRange(0, count)
			// drops exactly them.
			if (count >= data.Count)
			{
				data.Clear ();
			}
			else
			{
				data.RemoveRange (0, count);
			}
		}
		
		public int Number
		{
			get{ return count;}
			set{ count = value;}
		}
	}

	public class StdDevCalculator : AverageCalculator
	{
		public StdDevCalculator ()
		{
		}

		public override double Calculate ()
		{
			// Population form dividing by Count: {2,4} has mean 3, squared deviations 1+1 = 2,
			// variance 1, result 1.
			double mean = base.Calculate();

			double total = 0;

			foreach (double d in data)
			{
				total += Math.Pow (d - mean, 2);
			}

			double variance = total / data.Count;

			return Math.Sqrt (variance);
		}
	}

	public class SumCalculator : AnalysisCalculator
	{
		public SumCalculator ()
		{
		}
	
		public override double Calculate ()
		{
			double d = 0;

			foreach (double temp in data)
			{
				d += temp;
			}

			return d;
		}
	}
	
	public class SumKeepWorstCalculator : KeepWorstCalculator
	{
		public SumKeepWorstCalculator (int count) : base(count){}

		public override double Calculate ()
		{
			// Trims first, so the sum covers only the kept values and the list stays trimmed
			// afterwards.
			KeepWorst ();

			double d = 0;

			foreach (double temp in data)
			{
				d += temp;
			}

			return d;
		}
	}

	public class SumRemoveWorstCalculator : RemoveWorstCalculator
	{
		public SumRemoveWorstCalculator (int count) : base(count){}

		public override double Calculate ()
		{
			// Removes first, so the sum covers only what remains and the list stays reduced
			// afterwards.
			RemoveWorst ();

			double d = 0;

			foreach (double temp in data)
			{
				d += temp;
			}

			return d;
		}
	}

	public class TradingPeriodsToHoursCalculator : AnalysisCalculator
	{
		public TradingPeriodsToHoursCalculator ()
		{
		}

		public override double Calculate()
		{
			// Uses only how many values there are, never their size: 5 entries give 2.5.
			return data.Count / 2.0;
		}
	}
}
