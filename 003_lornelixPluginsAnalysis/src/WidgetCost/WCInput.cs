/*
 * Carries a load, a unit count and a unit type name, together with the base class's date range,
 * into WCAnalyser.Calculate. These values are set only in the constructor and are then read
 * through get-only properties.
 */
namespace lornelix.Plugins.Analysis.WidgetCost
{
	using System;

	using lornelix.Plugins.LoadProfiles;

	[Serializable]
	public class WCInput : AnalysisInput
	{
		protected Load load;
		protected int numWidgets;
		protected string widgetType;
		protected AnalysisPeriodType ptype;

		public WCInput(DateTime startDate, DateTime endDate, Load load, int numWidgets, string widgetType) : base (startDate,endDate)
		{
			this.load = load;
			this.numWidgets = numWidgets;
			this.widgetType = widgetType;
		}

		public Load Load
		{
			get
			{
				return load;
			}
		}

		public int NumWidgets
		{
			get
			{
				return numWidgets;
			}
		}

		public string WidgetType
		{
			get
			{
				return widgetType;
			}
		}
	} // end of WC input
} // end of namespace
