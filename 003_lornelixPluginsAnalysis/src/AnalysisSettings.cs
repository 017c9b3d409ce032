using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using LorneLix;

using Serilog;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Summary description for AnalysisSettings.
	/// </summary>
	internal sealed class AnalysisSettings
	{
        private static readonly ILogger _logger = Serilog.Log.ForContext<AnalysisSettings>();

        #region Constants
				/// <summary>
				/// The state is written by SoapFormatter, which produces XML.
				/// </summary>
				private const string STATE_FILENAME = "AnalysisSettings.xml";
				#endregion
				#region Variables
				/// <summary>
				/// path to state file
				/// </summary>
				static string stateLocalPath = Path.Combine(AssemblyHelpers.GetUserRoamingApplicationDataDirectory(), STATE_FILENAME);
		/// <summary>
		/// The state stays null until Load runs. Every accessor dereferences it without a check, so
		/// Load must come first.
		/// </summary>
		static AnalysisSettingsState state = null;
		#endregion Variables
		#region Accessors


		/// <summary>
		/// A changed value is written only by Save.
		/// </summary>
		static internal string SelectedAnalyserName
		{
			get
			{
				return state.SelectedAnalyserName;
			}
			set
			{
				if (state.SelectedAnalyserName != value)
				{
					state.SelectedAnalyserName = value;
					// Don't save here, otherwise if the user doesn't shut down cleanly, the selected analyser will always be wrong.
				}
			}
		}
		#endregion
		#region Inits
		/// <summary>
		/// Prevent instantiation
		/// </summary>
		private AnalysisSettings()
		{
		}

		static bool isLoaded = false;
		
		/// <summary>
		/// All inits are done in this method
		/// </summary>
		static internal void Load()
		{
			SoapFormatter formatter = null;
			// Later calls do nothing, so changes made in memory survive a repeated Load.
			if (!isLoaded)
			{
				isLoaded = true;
				// Defaults are set before the file is read, so a missing file or a failed read
				// leaves every setting at its default.
				state = new AnalysisSettingsState();
				if (File.Exists(stateLocalPath))
				{
					// Errors opening the file occur outside the try and propagate to the caller.
					using (Stream s = File.Open(stateLocalPath, FileMode.Open))
					{
						formatter = new SoapFormatter();
						formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
						try
						{
							state = (AnalysisSettingsState)formatter.Deserialize(s);
						}
						catch (Exception e)
						{
                            // A failed read leaves the default state in place and the plugin
                            // carries on.
                            _logger.Error(e, "Deserialization of the AnalysisSettings has failed.");
						}
					}
				}
			}
		}

		#endregion

		#region Engine Settings
		internal static bool ShowDataWarnings
		{
			get
			{
				return state.ShowDataWarnings;
			}
			set
			{
				state.ShowDataWarnings = value;
			}
		}
        #endregion
        #region Price and Time Curtailment Charts
        /// <summary>
        /// Sets price curtailment charts to display contract price or usage on vertical pad axis.
        /// </summary>
        internal static bool PriceCurtailViewContract
        {
          get
            {
              return state.PriceCurtailViewContract;
            }
          set
            {
              state.PriceCurtailViewContract = value;
            }
        }

        /// <summary>
        /// Use rolling average on Contract Price or Usage on Price curtailment charts.
        /// </summary>
        internal static bool PriceCurtailViewRollingAverage
        {
            get
            {
                return state.PriceCurtailViewRollingAverage;
            }
            set
            {
                state.PriceCurtailViewRollingAverage = value;
            }
        }

        /// <summary>
        /// Sets Time curtailment charts to display contract price or usage on vertical pad axis.
        /// </summary>
        internal static bool TimeCurtailViewContract
        {
            get
            {
                return state.TimeCurtailViewContract;
            }
            set
            {
                state.TimeCurtailViewContract = value;
            }
        }

        /// <summary>
        /// Use rolling average on Contract Price or Usage on Time curtailment charts.
        /// </summary>
        internal static bool TimeCurtailViewRollingAverage
        {
            get
            {
                return state.TimeCurtailViewRollingAverage;
            }
            set
            {
                state.TimeCurtailViewRollingAverage = value;
            }
        }
        #endregion
        

        #region PlanningSettings
        internal static bool PlanningViewAsArea
        {
            get
            {
                return state.PlanningViewAsArea;
            }
            set
            {
                state.PlanningViewAsArea = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Save the current state
        /// </summary>
        internal static void Save()
		{
			// Throws MethodAccessException if Load has never run.
			CheckLoaded();
			SoapFormatter f = null;

			// Create overwrites the whole file. Errors propagate to the caller, which during
			// plugin disposal means after the interface has already been read.
			using (Stream s = File.Open(stateLocalPath, FileMode.Create))
			{
				f = new SoapFormatter();
				f.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				f.Serialize(s, state);
			}
		}
		#endregion

		private static void CheckLoaded()
		{
			if (!isLoaded)
			{
				throw new MethodAccessException("Analysis settings not loaded yet.  Please call Load()");
				
			}
		}
	}
}
