using System;
using lornelix.Plugins.LoadProfiles;

namespace lornelix.Plugins.Analysis.ProductionPlanning
{
	/// <summary>
	/// A class for the input values that the analyser is going to use for the calculation
	/// </summary>
    [Serializable]
    public class PPInput : AnalysisInput
	{
        /// <summary>
        /// Holds one production-planning query so the analyser can rerun it and the form can be
        /// refilled from it.
        /// </summary>
        protected int numWidgets;
        protected string widgetType;
        /// <summary>
        /// The Load is kept by reference; FillInputForm selects it by SelectedItem, so it has to be
        /// the same object held in the load list.
        /// </summary>
        protected Load load;
        protected ProductionPlanningType pdScenario;
        /// <summary>
        /// True means the chosen half hours must be one unbroken run; false lets the analyser pick
        /// the cheapest periods wherever they fall.
        /// </summary>
        protected bool contiguous;

		/// <summary>
        /// Constructor for a PPInput.
		/// </summary>
        /// <param name="startDate">The starting time of the series.</param>
        /// <param name="endDate">The ending time of the series.</param>
        /// <param name="numWidgets">The number of production units to use in the calculation.</param>
        /// <param name="widgetType">The type of production unit to use in the calculation.</param>
        /// <param name="load">The load for which you wish to perform the calculation.</param>
        /// <param name="pdScenario">The type of predispatch scenario you wish to use.</param>
        /// <param name="contiguous">True if the production schedule needs to be contiguous.</param>
        public PPInput(DateTime startDate, DateTime endDate, int numWidgets, string widgetType, Load load, ProductionPlanningType pdScenario, bool contiguous)
            : base(startDate, endDate)
		{
			// Start and end dates are stored by the base class; Calculate treats their difference
			// as the time available.
			this.numWidgets = numWidgets;
			this.widgetType = widgetType;
			this.load = load;
            this.pdScenario = pdScenario;
            this.contiguous = contiguous;
		}

        /// <summary>
        /// Access to the widget type you want to use in the calculation
        /// </summary>
		public string WidgetType
		{
			get
			{
				return widgetType;
			}
		}

        /// <summary>
        /// Access to the load you want to look at
        /// </summary>
		public Load Load
		{
			get
			{
				return load;
			}
		}

        /// <summary>
        /// Access to the number of production units you want to use in the calculation
        /// </summary>
		public int NumWidgets
		{
			get
			{
				return numWidgets;
			}
			set
			{
				numWidgets = value;
			}
		}

        /// <summary>
        /// Access to the predispatch scenario used to perform the calculation
        /// </summary>
        public ProductionPlanningType PDScenario
        {
            get
            {
                return pdScenario;
            }
            set
            {
                pdScenario = value;
            }
        }

        /// <summary>
        /// True if contiguous schedule is required.
        /// </summary>
        public bool Contiguous
        {
            get
            {
                return contiguous;
            }
            set
            {
                contiguous = value;
            }
        }
    }
}
