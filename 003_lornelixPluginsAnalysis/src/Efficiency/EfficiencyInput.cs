/*
 * Carries the chosen Load and the dollar and MW band sizes alongside the base start date, end date
 * and validity flag; all are set once in the constructor and exposed read-only.
 */
using System;

using lornelix.Plugins.LoadProfiles;

namespace lornelix.Plugins.Analysis.Efficiency {
    [Serializable]
    public class EfficiencyInput : AnalysisInput
    {
        // LoadProfile to include in cost calc
        protected Load load;
        /// <summary>
        /// EfficiencyControl fills these from its numeric controls and resets them to 10 and 100.
        /// </summary>
        protected double dollarBandSize;
        protected double mwBandSize;

        /// <summary>
        /// Load may be null, in which case EfficiencyControl passes validInput as false.
        /// </summary>
        public EfficiencyInput(DateTime startDate, DateTime endDate, Load load, double dollarBandSize, double mwBandSize, bool validInput)
           : base(startDate, endDate, validInput)
        {
            this.load = load;
            this.dollarBandSize = dollarBandSize;
            this.mwBandSize = mwBandSize;
        }

        public Load Load
        {
            get{return load;}
        }

        public double DollarBandSize
        {
            get{return dollarBandSize;}
        }

        public double MWBandSize
        {
            get{return mwBandSize;}
        }

    } //End EfficiencyInput
}
