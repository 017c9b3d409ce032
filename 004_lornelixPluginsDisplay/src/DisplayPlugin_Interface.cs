using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace lornelix.Plugins.Display
{
    /// <summary>
    /// The main part of the display control: the charts of the configuration with their series, the
    /// chart settings kept on disk, the options dialog and the Save Config button.
    /// </summary>
    public partial class DisplayPlugin_Interface
    {
        // Bounds a price axis starts with in Static mode until the user sets its own.
        private const decimal DEFAULT_PRICE_AXIS_MIN = 0;
        private const decimal DEFAULT_PRICE_AXIS_MAX = 300;

        // Nothing creates price thresholds yet; the charts and the editor get the list as it is.
        private List<PriceThreshold> _PriceThresholds = new List<PriceThreshold>();

        // Chart settings by chart Title, as read from and written to the state file.
        private Dictionary<string, ChartSettings> _ChartSettings;
        private bool _ChartsLoaded = false;

        // The map label being dragged in edit mode (AllowDisplayEdit), between mouse down and up.
        private Control _DraggedControl = null;

        private string ChartSettingsFilePath
        {
            get { return Path.Combine(this.stateFileDirectory, STATE_FILENAME); }
        }

        // Runs once, when the control is first created and before OnLoad starts the date checkers.
        protected override void OnCreateControl()
        {
            if (!_ChartsLoaded)
            {
                _ChartsLoaded = true;
                this.button_SaveConfig.Click += new EventHandler(this.button_SaveConfig_Click);
                this.Disposed += new EventHandler(this.DisplayPlugin_Interface_Disposed);
                foreach (Control control in this._Controls.Values)
                {
                    if (control is MapLabel)
                    {
                        control.MouseDown += new MouseEventHandler(this.MapLabel_MouseDown);
                        control.MouseUp += new MouseEventHandler(this.MapLabel_MouseUp);
                        control.LocationChanged += new EventHandler(this.MapLabel_LocationChanged);
                    }
                }

                LoadCharts();

                foreach (TimeSpanValueChecker tvChecker in this.timeSpanCheckers.Values)
                {
                    tvChecker.CurrentDataChanged += new EventHandler(this.ThreadSafe_timeSpanValueChecker_CurrentDataChanged);
                    tvChecker.EnableChecking = true;
                }
            }
            base.OnCreateControl();
        }

        private void DisplayPlugin_Interface_Disposed(object sender, EventArgs e)
        {
            // stop the time span value checkers with the date checkers
            foreach (TimeSpanValueChecker tvChecker in this.timeSpanCheckers.Values)
            {
                tvChecker.EnableChecking = false;
            }
        }

        // A chart sits in the control whose Id is the chart's Title (a Controls row of type
        // lornelix.Plugins.Display.DisplayTChart, which LoadControls makes a plain Panel).
        private void LoadCharts()
        {
            _ChartSettings = new Dictionary<string, ChartSettings>();
            if (File.Exists(ChartSettingsFilePath))
            {
                try
                {
                    _ChartSettings = LoadChartSettingsFromDisk(ChartSettingsFilePath);
                }
                catch (CouldNotLoadSettingsException)
                {   // logged by LoadChartSettingsFromDisk; the charts start with the defaults
                }
            }

            foreach (DisplayPluginConfig.TeeChartsRow teeChartRow in this.config.TeeCharts)
            {
                ChartSettings settings;
                if (!_ChartSettings.TryGetValue(teeChartRow.Title, out settings))
                    settings = GetDefaultChartSettings();

                DisplayTChart displayTChart = new DisplayTChart(teeChartRow, settings, _PriceThresholds);
                displayTChart.Dock = DockStyle.Fill;
                displayTChart.TChart.Enabled = !this.Locked;
                this._Charts[teeChartRow.Title] = displayTChart;

                if (this._Controls.Contains(teeChartRow.Title))
                    ((Control)this._Controls[teeChartRow.Title]).Controls.Add(displayTChart);

                CreateSeries(displayTChart);

                displayTChart.SeriesNeedRebinding += new EventHandler(this.DisplayTChart_SeriesNeedRebinding);
                displayTChart.ChartChanged += new EventHandler(this.DisplayTChart_ChartChanged);
                displayTChart.ResetButtonClicked += new EventHandler(this.DisplayTChart_ResetButtonClicked);
            }
        }

        // Makes (or, after a template load, finds) the chart's series and binds each to its checker's data.
        private void CreateSeries(DisplayTChart displayTChart)
        {
            foreach (DisplayPluginConfig.SeriesRow seriesRow in displayTChart.ChartsRow.GetSeriesRows())
            {
                Steema.TeeChart.Styles.Series s = ConfigureSeries(displayTChart, seriesRow, !displayTChart.SeriesAlreadyCreated);
                if (s == null)  // a saved template without this series
                    s = ConfigureSeries(displayTChart, seriesRow, true);

                TimeSpanValueChecker tvChecker = (TimeSpanValueChecker)this.timeSpanCheckers[seriesRow.TimeSpanValueCheckerId];
                if (tvChecker != null)
                {
                    s.DataSource = tvChecker.CurrentDataTable;
                    s.XValues.DataMember = "XValue";
                    s.YValues.DataMember = "YValue";
                    s.XValues.DateTime = true;
                    s.CheckDataSource();
                }
            }
            displayTChart.SeriesAlreadyCreated = true;
            displayTChart.RefreshPriceThresholds();
        }

        private ChartSettings GetDefaultChartSettings()
        {
            return new ChartSettings(new AxisSettings(DEFAULT_PRICE_AXIS_MIN, DEFAULT_PRICE_AXIS_MAX, ChartAxisMode.Automatic), null, GetDefaultThresholdDisplayStatuses(_PriceThresholds));
        }

        private void SaveChartSettings()
        {
            if (!_ChartsLoaded)     // Options used before the display was first shown: no charts, keep the file as it is
                return;

            foreach (KeyValuePair<string, DisplayTChart> pair in this._Charts)
                _ChartSettings[pair.Key] = pair.Value.UserSettings;

            try
            {
                SaveChartSettingsToDisk(ChartSettingsFilePath, _ChartSettings);
            }
            catch (CouldNotSaveSettingsException)
            {   // logged by SaveChartSettingsToDisk
            }
        }

        private void DisplayTChart_SeriesNeedRebinding(object sender, EventArgs e)
        {
            CreateSeries((DisplayTChart)sender);
        }

        private void DisplayTChart_ChartChanged(object sender, EventArgs e)
        {
            SaveChartSettings();
        }

        private void DisplayTChart_ResetButtonClicked(object sender, EventArgs e)
        {
            DisplayTChart displayTChart = (DisplayTChart)sender;
            displayTChart.resetTChart(displayTChart.ChartsRow, GetDefaultChartSettings(), _PriceThresholds);
            displayTChart.TChart.Enabled = !this.Locked;
            CreateSeries(displayTChart);
            SaveChartSettings();
        }

        /// <summary>
        /// Display -> Options: colour scales and chart settings, applied on OK and kept for the next start.
        /// </summary>
        public void ShowOptions()
        {
            Dictionary<ChartInfo, ChartSettings> chartToChartSettingsMappings = new Dictionary<ChartInfo, ChartSettings>();
            foreach (DisplayTChart displayTChart in this._Charts.Values)
            {
                ChartInfo chartInfo = new ChartInfo(new List<string>(new string[] { displayTChart.ParentTab }), displayTChart.Title, displayTChart.ShortDisplayName);
                chartToChartSettingsMappings.Add(chartInfo, displayTChart.UserSettings);
            }

            using (DisplayPluginOptions options = new DisplayPluginOptions(this, chartToChartSettingsMappings, _PriceThresholds, GetDefaultChartSettings()))
            {
                if (options.ShowDialog(this) == DialogResult.OK)
                    ApplyEditedChartSettings(options.ChartToChartSettingsMappings);
            }
        }

        public void ApplyEditedChartSettings(Dictionary<ChartInfo, ChartSettings> chartToChartSettingsMappings)
        {
            foreach (KeyValuePair<ChartInfo, ChartSettings> pair in chartToChartSettingsMappings)
            {
                DisplayTChart displayTChart;
                if (this._Charts.TryGetValue(pair.Key.ID, out displayTChart))
                    displayTChart.UserSettings = pair.Value;
            }
            SaveChartSettings();
        }

        private void MapLabel_MouseDown(object sender, MouseEventArgs e)
        {
            _DraggedControl = (Control)sender;
        }

        private void MapLabel_MouseUp(object sender, MouseEventArgs e)
        {
            _DraggedControl = null;
        }

        // A dragged label moves on mouse up (MapLabel's own handler runs first). Its new place goes into
        // its Controls row at once, or the next layout (resizeControl) would put it back.
        private void MapLabel_LocationChanged(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            if (control != _DraggedControl)
                return;

            DisplayPluginConfig.ControlsRow controlRow = (DisplayPluginConfig.ControlsRow)control.Tag;

            if (controlRow.RelativeSize)
            {
                controlRow.Left = control.Left * 100.0 / control.Parent.ClientSize.Width;
                controlRow.Top = control.Top * 100.0 / control.Parent.ClientSize.Height;
            }
            else
            {
                controlRow.Left = control.Left;
                controlRow.Top = control.Top;
            }
        }

        // Saves the configuration, with the dragged positions, as the local configuration.
        private void button_SaveConfig_Click(object sender, EventArgs e)
        {
            string localConfigFile = Path.Combine(this.stateFileDirectory, CONFIG_FILENAME);
            this.config.WriteXml(localConfigFile, System.Data.XmlWriteMode.WriteSchema);
        }
    }
}
