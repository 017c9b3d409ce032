/*
 * Serializable record of plugin settings that AnalysisSettings saves and loads whole with a
 * SoapFormatter. The constructor's defaults apply when no saved file exists or deserializing it
 * fails.
 */
using System;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Holds the states of the various controls
	/// </summary>
	[Serializable]
	internal class AnalysisSettingsState
	{
        internal bool ShowDataWarnings;
        internal string SelectedAnalyserName;
        internal bool PriceCurtailViewContract;
        internal bool PriceCurtailViewRollingAverage;
        internal bool TimeCurtailViewContract;
        internal bool TimeCurtailViewRollingAverage;
        internal bool PlanningViewAsArea;

        /// <summary>
        /// Default Constructor
        /// </summary>
        internal AnalysisSettingsState()
		{
            ShowDataWarnings = false;
            // An empty name matches no analyser unless one has an empty Name, so SelectAnalyser
            // leaves the tab selection unchanged.
            SelectedAnalyserName = string.Empty;
            PriceCurtailViewContract = true;
            PriceCurtailViewRollingAverage = true;
            TimeCurtailViewContract = true;
            TimeCurtailViewRollingAverage = true;
            PlanningViewAsArea = true;
        }
    }
}
