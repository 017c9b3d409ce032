/*
 * A WinForms control that shows one TeeChart under a thin title bar holding a price-axis mode
 * drop-down and a reset button, set up from a config row and restored from saved user
 * ChartSettings. The constructor (or resetTChart) applies the row through ConfigureChartSettings;
 * the UserSettings setter then loads the saved chart template, applies the price-axis mode, stores
 * the settings and redraws the price-threshold lines. Threshold lines are ordinary series with a
 * fixed title prefix and a decimal Tag, and RefreshPriceThresholds adds, updates or removes them
 * to match the display statuses held in the applied settings. Shift-clicking the title opens the
 * TeeChart editor; afterwards any price-axis change made there is undone and the user is warned.
 * The UserSettings getter returns a copy carrying the live axis mode and a freshly exported
 * template, and the ChartChanged, ResetButtonClicked and SeriesNeedRebinding events let the host
 * react.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Serilog;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Editors;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace lornelix.Plugins.Display
{
    public class DisplayTChart : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Editor dialog; it is pointed at the current chart only when it is opened, since
        /// resetTChart can replace the chart.
        /// </summary>
        private Steema.TeeChart.Editor _Editor;
        private System.Windows.Forms.Panel pnlControlsAndTitle;
        private System.Windows.Forms.Label title_Label;
        private System.Windows.Forms.ComboBox cmbPriceAxisMode;
        private System.Windows.Forms.Button reset_Button;
        private System.Windows.Forms.Panel pnlChart;
        /// <summary>
        /// The live chart that every method works on; resetTChart replaces it through the TChart
        /// property, which disposes the previous one.
        /// </summary>
        private Steema.TeeChart.TChart _TChart;
        private System.Windows.Forms.ToolTip toolTipper;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Tolerance for comparing the axis range with the stored static range: with a stored Min
        /// of 100, an axis minimum of 100.005 differs by 0.005 and counts as unchanged, while
        /// 100.02 counts as edited.
        /// </summary>
        private const double ACCEPTABLE_DELTA = 0.01;
        /// <summary>
        /// {0} is filled with the configured PriceAxis text, such as "Left".
        /// </summary>
        private const string FORMAT_PRICE_AXIS_NOT_SAVED_MESSAGE = "Your changes to the Price Axis ({0} axis) have not been applied.\n\nPlease edit the Price Axis through the supplied interface (use either the drop down above the chart, or Display -> Options), and not through the TeeChart editor.";
        /// <summary>
        /// Any series whose title starts with this prefix is left out of the min/max X search, even
        /// without a decimal Tag.
        /// </summary>
        private const string THRESHOLD_SERIES_NAME_START = "PriceThreshold";
        /// <summary>
        /// A threshold named "High" gives the series title "PriceThreshold_High"; series are
        /// matched by this title, so thresholds sharing a Name share one series.
        /// </summary>
        private const string FORMAT_THRESHOLD_SERIES_NAME = "PriceThreshold_{0}";

        /// <summary>
        /// Last settings applied through UserSettings; null until then. The combo handler swaps in
        /// a new PriceAxis object and RefreshPriceThresholds prunes its statuses in place.
        /// </summary>
        private ChartSettings _AppliedUserSettings;
        /// <summary>
        /// Set true after a template loads and false at the end of resetTChart.
        /// </summary>
        public bool SeriesAlreadyCreated;
        /// <summary>
        /// Replaced by the constructor, resetTChart and the PriceThresholds setter;
        /// RefreshPriceThresholds enumerates it, so it must not be null.
        /// </summary>
        private List<PriceThreshold> _PriceThresholds;

        private readonly ILogger _logger = Log.ForContext<DisplayTChart>();

        /// <summary>
        /// The editor and tooltip are registered in components and are disposed with it; the panels
        /// and chart are child controls, which base.Dispose disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: a 21-pixel bar docked to the top with the reset button, mode combo and title,
        /// and a panel filling the rest with the chart. The reset button starts hidden, and the
        /// combo items set here are replaced by InitialiseComboBoxWithAxisSettings when settings
        /// are applied.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._Editor = new Steema.TeeChart.Editor(this.components);
            this.toolTipper = new System.Windows.Forms.ToolTip(this.components);
            this.pnlControlsAndTitle = new System.Windows.Forms.Panel();
            this.title_Label = new System.Windows.Forms.Label();
            this.cmbPriceAxisMode = new System.Windows.Forms.ComboBox();
            this.reset_Button = new System.Windows.Forms.Button();
            this.pnlChart = new System.Windows.Forms.Panel();
            this._TChart = new Steema.TeeChart.TChart();
            this.pnlControlsAndTitle.SuspendLayout();
            this.pnlChart.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Editor
            // 
            this._Editor.HighLightTabs = false;
            this._Editor.Location = new System.Drawing.Point(102, 17);
            this._Editor.Name = "_Editor";
            this._Editor.Options = null;
            this._Editor.TabIndex = 0;
            // 
            // pnlControlsAndTitle
            // 
            this.pnlControlsAndTitle.Controls.Add(this.title_Label);
            this.pnlControlsAndTitle.Controls.Add(this.cmbPriceAxisMode);
            this.pnlControlsAndTitle.Controls.Add(this.reset_Button);
            this.pnlControlsAndTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlControlsAndTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlControlsAndTitle.Name = "pnlControlsAndTitle";
            this.pnlControlsAndTitle.Size = new System.Drawing.Size(879, 21);
            this.pnlControlsAndTitle.TabIndex = 5;
            // 
            // title_Label
            // 
            this.title_Label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.title_Label.BackColor = System.Drawing.Color.Transparent;
            this.title_Label.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.title_Label.Location = new System.Drawing.Point(96, 0);
            this.title_Label.Name = "title_Label";
            this.title_Label.Size = new System.Drawing.Size(783, 21);
            this.title_Label.TabIndex = 5;
            this.title_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.title_Label.Click += new System.EventHandler(this.title_Label_Click);
            // 
            // cmbPriceAxisMode
            // 
            this.cmbPriceAxisMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPriceAxisMode.DropDownWidth = 75;
            this.cmbPriceAxisMode.FormattingEnabled = true;
            this.cmbPriceAxisMode.Items.AddRange(new object[] { "Automatic", "Static" });
            this.cmbPriceAxisMode.Location = new System.Drawing.Point(21, 0);
            this.cmbPriceAxisMode.Name = "cmbPriceAxisMode";
            this.cmbPriceAxisMode.Size = new System.Drawing.Size(75, 21);
            this.cmbPriceAxisMode.TabIndex = 7;
            this.cmbPriceAxisMode.SelectedIndexChanged += new System.EventHandler(this.cmbPriceAxisMode_SelectedIndexChanged);
            // 
            // reset_Button
            // 
            this.reset_Button.BackgroundImage = Properties.Resources._default;
            this.reset_Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.reset_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.reset_Button.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.reset_Button.Location = new System.Drawing.Point(2, 1);
            this.reset_Button.Name = "reset_Button";
            this.reset_Button.Size = new System.Drawing.Size(18, 18);
            this.reset_Button.TabIndex = 6;
            this.reset_Button.TabStop = false;
            this.toolTipper.SetToolTip(this.reset_Button, "Reset Graph Settings");
            this.reset_Button.Visible = false;
            this.reset_Button.MouseLeave += new System.EventHandler(this.reset_Button_MouseLeave);
            this.reset_Button.Click += new System.EventHandler(this.reset_Button_Click);
            this.reset_Button.MouseEnter += new System.EventHandler(this.reset_Button_MouseEnter);
            // 
            // pnlChart
            // 
            this.pnlChart.Controls.Add(this._TChart);
            this.pnlChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlChart.Location = new System.Drawing.Point(0, 21);
            this.pnlChart.Name = "pnlChart";
            this.pnlChart.Size = new System.Drawing.Size(879, 494);
            this.pnlChart.TabIndex = 6;
            // 
            // _TChart
            // 
            this._TChart.Aspect.View3D = false;
            this._TChart.Aspect.ZOffset = 0;
            this._TChart.Axes.Bottom.Title.Transparent = true;
            this._TChart.Axes.Depth.Title.Transparent = true;
            this._TChart.Axes.DepthTop.Title.Transparent = true;
            this._TChart.Axes.Left.Labels.ValueFormat = "#,##0.##";
            this._TChart.Axes.Left.Title.Transparent = true;
            this._TChart.Axes.Right.Title.Transparent = true;
            this._TChart.Axes.Top.Title.Transparent = true;
            this._TChart.BackColor = System.Drawing.Color.Transparent;
            this._TChart.Cursor = System.Windows.Forms.Cursors.Default;
            this._TChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TChart.Header.Visible = false;
            this._TChart.Legend.Visible = false;
            this._TChart.Location = new System.Drawing.Point(0, 0);
            this._TChart.Name = "_TChart";
            this._TChart.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            this._TChart.Panel.Bevel.Width = 0;
            this._TChart.Panel.Brush.Color = System.Drawing.Color.Transparent;
            this._TChart.Size = new System.Drawing.Size(879, 494);
            this._TChart.TabIndex = 3;
            this._TChart.Walls.View3D = false;
            this._TChart.Walls.Visible = false;
            // 
            // DisplayTChart
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlChart);
            this.Controls.Add(this.pnlControlsAndTitle);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "DisplayTChart";
            this.Size = new System.Drawing.Size(879, 515);
            this.pnlControlsAndTitle.ResumeLayout(false);
            this.pnlChart.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Constructors

        /// <summary>
        /// Order matters: ChartsRow and the thresholds must be set before UserSettings, because the
        /// setter reads the row for the price axis and redraws the thresholds. A null userSettings
        /// throws ArgumentException.
        /// </summary>
        public DisplayTChart(DisplayPluginConfig.TeeChartsRow teeChartRow, ChartSettings userSettings, List<PriceThreshold> thresholds)
        {
            InitializeComponent();

            ChartsRow = teeChartRow;
            _PriceThresholds = thresholds;

            // Runs before the template is loaded in UserSettings, so settings saved in the
            // template are applied on top of the row's values.
            ConfigureChartSettings(teeChartRow, TChart);

            // With PrettyGraph set, a hidden title also turns zoom off and a shown title brings up
            // the reset button; without PrettyGraph the reset button stays hidden and zoom is left
            // as is.
            if (!teeChartRow.IsPrettyGraphNull())
            {
                if (!teeChartRow.ShowTitle)
                {
                    title_Label.Visible = false;
                    TChart.Zoom.Allow = false; //disable zoom for charts without a title
                }
                else
                    reset_Button.Visible = true; // show the reset button only if not disabled
            }
            else if (!teeChartRow.ShowTitle) //where we have no pretty graph tag and we need to disable the title bar
            {
                title_Label.Visible = false;
            }

            // only show the axis mode selector when there is a price axis
            if (!HasPriceAxis())
            {
                cmbPriceAxisMode.Visible = false;
            }
            else
            {
                cmbPriceAxisMode.Visible = true;
            }

            // Loads the template, sets the axis mode and draws the thresholds on the chart
            // configured above.
            UserSettings = userSettings;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Setting the same instance does nothing. A different instance takes over and the old
        /// chart is disposed, so nothing should keep a reference to it.
        /// </summary>
        internal Steema.TeeChart.TChart TChart
        {
            get
            {
                return _TChart;
            }
            set
            {
                if (value != _TChart)
                {
                    Steema.TeeChart.TChart old = _TChart;
                    _TChart = value;
                    old.Dispose();
                    _TChart.BringToFront();
                }
            }
        }

        /// <summary>
        /// Config row read by the title, axis and threshold code; it must be set before
        /// HasPriceAxis, PriceAxis or the name properties are used.
        /// </summary>
        public DisplayPluginConfig.TeeChartsRow ChartsRow { get; set; }

        #endregion

        #region PublicProperties

        /// <summary>
        /// Falls back to "Unknown" when the row has no ParentTab.
        /// </summary>
        public string ParentTab
        {
            get
            {
                if (!ChartsRow.IsParentTabNull())
                {
                    return ChartsRow.ParentTab;
                }

                return "Unknown";
            }
        }

        /// <summary>
        /// Falls back to the row's Title when no short name is configured.
        /// </summary>
        public string ShortDisplayName
        {
            get
            {
                if (!ChartsRow.IsShortDisplayNameNull())
                {
                    return ChartsRow.ShortDisplayName;
                }

                return ChartsRow.Title;
            }
        }

        /// <summary>
        /// The getter works on a deep copy, so callers cannot change the applied settings. Only the
        /// mode is refreshed from the live axis (the editor can change it); Min and Max stay as
        /// applied. A template is exported on every call. Returns null before any settings were
        /// applied.
        /// </summary>
        public ChartSettings UserSettings
        {
            get
            {
                if (_AppliedUserSettings != null)
                {
                    ChartSettings result = _AppliedUserSettings.DeepCopy();

                    // if we have a price axis, make sure we copy over the latest version when we return the user settings instance
                    if (HasPriceAxis())
                    {
                        if (PriceAxis.Automatic)
                        {
                            result.PriceAxis.Mode = ChartAxisMode.Automatic;
                        }
                        else
                        {
                            result.PriceAxis.Mode = ChartAxisMode.Static;
                        }
                    }
                    else
                    {
                        // Without a price axis, both the axis settings and the threshold statuses
                        // are dropped from the copy.
                        result.PriceAxis = null;
                        result.PriceThresholdDisplayStatuses = null;
                    }

                    result.ChartTemplate = GetChartTemplate();

                    return result;
                }

                return null;
            }
            set
            {
                if (value != null)
                {
                    // Rebuilds the combo items only; the matching item is selected later by
                    // SetChartModeOnControl inside ApplyUserSettings.
                    InitialiseComboBoxWithAxisSettings(cmbPriceAxisMode, value.PriceAxis);

                    ApplyUserSettings(value);
                }
                else
                {
                    throw new ArgumentException("Supplied ChartSettings were null.");
                }
            }
        }


        public bool HasPriceAxis()
        {
            if (ChartsRow.IsPriceAxisNull())
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Maps the configured name to an axis, ignoring case, so "Left" or "LEFT" gives Axes.Left.
        /// Throws when the row has no PriceAxis or names anything else; the row is read again on
        /// every access.
        /// </summary>
        protected Steema.TeeChart.Axis PriceAxis
        {
            get
            {
                if (ChartsRow.IsPriceAxisNull())
                {
                    throw new InvalidOperationException(string.Format("The chart with ID [{0}] does not have a PriceAxis set in its configuration.", this.Title));
                }

                switch (ChartsRow.PriceAxis.ToLower())
                {
                    case "bottom":
                        return _TChart.Axes.Bottom;
                    case "top":
                        return _TChart.Axes.Top;
                    case "left":
                        return _TChart.Axes.Left;
                    case "right":
                        return _TChart.Axes.Right;
                    default:
                        throw new NotSupportedException(string.Format("The value [{0}] specified for the PriceAxis of chart [{1}] is not supported. Value must be one of [Top, Bottom, Left, Right].", ChartsRow.PriceAxis, ChartsRow.Title));
                }
            }
        }

        /// <summary>
        /// Write-only; the new list is drawn at once.
        /// </summary>
        public List<PriceThreshold> PriceThresholds
        {
            set
            {
                _PriceThresholds = value;
                RefreshPriceThresholds();
            }
        }

        #endregion

        #region PublicMethods

        /// <summary>
        /// The template goes first, so the explicit axis mode is applied after it and wins. The
        /// settings are stored before the refresh because RefreshPriceThresholds reads them. A null
        /// template counts as success; a failed load throws and leaves the previously applied
        /// settings in place.
        /// </summary>
        protected void ApplyUserSettings(ChartSettings toApply)
        {
            if (!LoadChartTemplate(toApply.ChartTemplate))
            {
                throw new ArgumentException("The chart template supplied could not be loaded successfully into the chart.");
            }

            ApplyPriceAxisSettings(toApply.PriceAxis);

            _AppliedUserSettings = toApply;
            RefreshPriceThresholds();
        }

        /// <summary>
        /// priceAxis must not be null when the chart has a price axis. Automatic mode makes the
        /// axis recompute its range from the data, and Static mode sets Min and Max converted to
        /// double. The combo is then synced without raising its change handler.
        /// </summary>
        protected void ApplyPriceAxisSettings(AxisSettings priceAxis)
        {
            if (HasPriceAxis())
            {
                switch (priceAxis.Mode)
                {
                    case ChartAxisMode.Automatic:
                        PriceAxis.Automatic = true;
                        PriceAxis.AdjustMaxMin();
                        PriceAxis.Invalidate();
                        break;
                    case ChartAxisMode.Static:
                        PriceAxis.Automatic = false;
                        PriceAxis.Minimum = Convert.ToDouble(priceAxis.Min);
                        PriceAxis.Maximum = Convert.ToDouble(priceAxis.Max);
                        break;
                    default:
                        throw new NotSupportedException(string.Format("The ChartAxisMode [{0}] is not supported by the function [{1}].", priceAxis.Mode, MethodBase.GetCurrentMethod().Name));
                }

                SetChartModeOnControl(priceAxis.Mode);
            }
            else
            {
                // Serilog fills {0} positionally with the chart Title.
                _logger.Warning("Failed to apply PriceAxis settings because the PriceAxis was not specified for chart with ID: [{0}].", this.Title);
            }
        }

        /// <summary>
        /// Works in three steps: list the series titles the current thresholds would use; remove
        /// threshold series whose title is not in that list; then, for each display status whose ID
        /// matches a threshold, update the series when shown, remove it when hidden, or create it
        /// when shown and missing. Thresholds with no status entry get no series, and statuses are
        /// only processed when a price axis exists.
        /// </summary>
        public void RefreshPriceThresholds()
        {
            List<string> allCurrentThresholdSeriesNames = new List<string>();
            foreach (PriceThreshold threshold in _PriceThresholds)
            {
                allCurrentThresholdSeriesNames.Add(string.Format(FORMAT_THRESHOLD_SERIES_NAME, threshold.Name));
            }

            // FindPriceThresholdSeries returns a separate list, so series can be removed from the
            // chart while looping.
            foreach (Series thresholdSeries in FindPriceThresholdSeries(_TChart.Chart))
            {
                if (!allCurrentThresholdSeriesNames.Contains(thresholdSeries.Title))
                {
                    _TChart.Series.Remove(thresholdSeries);
                }
            }

            // Status IDs with no matching threshold are collected and removed after the loop, so
            // the collection is not changed while it is being enumerated.
            List<string> brokenIDsToRemoveFromStatuses = new List<string>();
            if (_AppliedUserSettings != null
                && _AppliedUserSettings.PriceThresholdDisplayStatuses != null
                && HasPriceAxis())
            {
                foreach (KeyValuePair<string, bool> priceThresholdDisplayStatus in _AppliedUserSettings.PriceThresholdDisplayStatuses)
                {
                    PriceThreshold threshold = _PriceThresholds.Find(delegate (PriceThreshold a)
                    {
                        return a.ID == priceThresholdDisplayStatus.Key;
                    });

                    if (threshold != null)
                    {
                        string seriesTitle = string.Format(FORMAT_THRESHOLD_SERIES_NAME, threshold.Name);
                        Series existingSeries = TChart.Series.WithTitle(seriesTitle);

                        if (existingSeries != null)
                        {
                            if (priceThresholdDisplayStatus.Value)
                            {
                                UpdatePriceThresholdSeries(existingSeries, threshold);
                            }
                            else
                            {
                                _TChart.Chart.Series.Remove(existingSeries);
                            }
                        }
                        else if (priceThresholdDisplayStatus.Value)
                        {
                            // The new series has no Tag until UpdatePriceThresholdSeries sets one,
                            // which is what lets FindPriceThresholdSeries recognise it.
                            existingSeries = CreatePriceThresholdSeries(_TChart.Chart, seriesTitle);
                            UpdatePriceThresholdSeries(existingSeries, threshold);
                        }
                    }
                    else //if we end up in this else then we have something in the config that shouldn't be there anymore so clean it up
                    {
                        brokenIDsToRemoveFromStatuses.Add(priceThresholdDisplayStatus.Key);
                    }
                }

                foreach (string brokenID in brokenIDsToRemoveFromStatuses)
                {
                    _AppliedUserSettings.PriceThresholdDisplayStatuses.Remove(brokenID);
                }
            }
        }

        /// <summary>
        /// Needs _AppliedUserSettings and its PriceAxis to be set. Example: Static with Min 10
        /// applied, and the editor sets the minimum to 12; |12 − 10| = 2 &gt; 0.01, so this returns
        /// true. The Min/Max checks are skipped while the axis computes that end automatically.
        /// </summary>
        protected bool HasPriceAxisBeenEditedFromTeeChartEditor()
        {
            // To detect whether the user edited the price axis programatically we first of all detect whether
            // the price axis has a mode. We then detect what mode should apply given the settings the user has
            // applied. We then compare the mode detected against the actual mode as it is right now. If there is 
            // a discrepancy, it means that the user has edited the price axis directly, and not through
            // the axis mode drop down etc.
            if (HasPriceAxis())
            {
                // check if we should be in automatic mode
                if (PriceAxis.Automatic && _AppliedUserSettings.PriceAxis.Mode != ChartAxisMode.Automatic)
                {
                    return true;
                }

                // check if we should be in static mode
                if (!PriceAxis.Automatic && _AppliedUserSettings.PriceAxis.Mode != ChartAxisMode.Static)
                {
                    return true;
                }

                // check if min has been changed away from the applied static value
                if (_AppliedUserSettings.PriceAxis.Mode != ChartAxisMode.Automatic
                    && !PriceAxis.AutomaticMinimum
                    && Math.Abs(PriceAxis.Minimum - Convert.ToDouble(_AppliedUserSettings.PriceAxis.Min)) > ACCEPTABLE_DELTA)
                {
                    return true;
                }

                // check if max has been changed away from the applied static value
                if (_AppliedUserSettings.PriceAxis.Mode != ChartAxisMode.Automatic
                    && !PriceAxis.AutomaticMaximum
                    && Math.Abs(PriceAxis.Maximum - Convert.ToDouble(_AppliedUserSettings.PriceAxis.Max)) > ACCEPTABLE_DELTA)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region ProtectedMethods

        /// <summary>
        /// Items are the enum names, so SetChartModeOnControl can match them by prefix; no item is
        /// selected here.
        /// </summary>
        protected void InitialiseComboBoxWithAxisSettings(ComboBox toInit, AxisSettings axisSettings)
        {
            toInit.Items.Clear();
            toInit.Items.Add(ChartAxisMode.Automatic.ToString());
            toInit.Items.Add(ChartAxisMode.Static.ToString());
        }

        /// <summary>
        /// Exports formatting only, without data points; IncludeData stays false on the chart's
        /// export settings afterwards.
        /// </summary>
        protected byte[] GetChartTemplate()
        {
            _TChart.Export.Template.IncludeData = false;
            using (MemoryStream ms = new MemoryStream())
            {
                _TChart.Export.Template.Save(ms);
                byte[] template = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(template, 0, template.Length);
                return template;
            }
        }

        /// <summary>
        /// A null template returns true without touching the chart. A successful load marks the
        /// series as created and raises SeriesNeedRebinding so the host can reattach data; any
        /// exception is logged and reported as false, which ApplyUserSettings turns into an
        /// ArgumentException.
        /// </summary>
        protected bool LoadChartTemplate(byte[] templateToLoad)
        {
            if (templateToLoad == null)
            {
                return true;
            }

            using (MemoryStream ms = new MemoryStream(templateToLoad))
            {
                try
                {
                    _TChart.Import.Template.Load(ms);
                    SeriesAlreadyCreated = true;
                    DoSeriesNeedRebinding();

                    return true;
                }
                catch (Exception exc)
                {
                    _logger.Error(exc, "{0}: Error while loading saved chart template into chart. Chart Name: [{1}].", MethodBase.GetCurrentMethod().Name, ChartsRow.Title);
                    return false;
                }
            }
        }

        /// <summary>
        /// The handler is detached so this programmatic selection does not reapply the settings or
        /// raise ChartChanged. Items are matched by case-insensitive prefix, so Static selects
        /// "Static"; if nothing matches, the current selection stays.
        /// </summary>
        protected void SetChartModeOnControl(ChartAxisMode mode)
        {
            cmbPriceAxisMode.SelectedIndexChanged -= cmbPriceAxisMode_SelectedIndexChanged;

            object toSelect = null;

            foreach (object item in cmbPriceAxisMode.Items)
            {
                if (item.ToString().ToLower().StartsWith(mode.ToString().ToLower()))
                {
                    toSelect = item;
                    break;
                }
            }

            if (toSelect != null)
            {
                cmbPriceAxisMode.SelectedItem = toSelect;
            }

            cmbPriceAxisMode.SelectedIndexChanged += cmbPriceAxisMode_SelectedIndexChanged;
        }

        /// <summary>
        /// After the modal editor closes, price-axis edits made in it are reverted to the applied
        /// settings with a warning, and ChartChanged is raised in every case so other edits are
        /// picked up. Exceptions are only logged.
        /// </summary>
        protected void ShowTeeChartEditor()
        {
            try
            {
                _Editor.Chart = _TChart;
                _Editor.ShowModal(this);

                if (HasPriceAxisBeenEditedFromTeeChartEditor())
                {
                    ApplyPriceAxisSettings(_AppliedUserSettings.PriceAxis);
                    MessageBox.Show(string.Format(FORMAT_PRICE_AXIS_NOT_SAVED_MESSAGE, ChartsRow.PriceAxis), "Price Axis Changes Not Saved", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                OnChartChanged();
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Error");
            }
        }

        /// <summary>
        /// Draws the threshold as a flat line spanning the data series. Example: data X from 45000
        /// to 45010 and a threshold value of 1.25 give the points (45000, 1.25) and (45010, 1.25).
        /// Repainting is held off until the end.
        /// </summary>
        protected void UpdatePriceThresholdSeries(Series toUpdate, PriceThreshold thresholdToUse)
        {
            toUpdate.Chart.AutoRepaint = false;
            toUpdate.BeginUpdate();

            // The Tag marks the series as a threshold: FindPriceThresholdSeries only picks series
            // whose Tag is a decimal, and the sort below orders them by it.
            toUpdate.Tag = thresholdToUse.Value;
            toUpdate.XValues.Clear();
            toUpdate.YValues.Clear();

            toUpdate.Chart.Axes.Bottom.AdjustMaxMin();

            // When either end of the recomputed bottom axis is 0, no points are added and the
            // series is left empty.
            if (TChart.Axes.Bottom.MinXValue != 0 && TChart.Axes.Bottom.MaxXValue != 0)
            {
                double? minXvalue = GetMinXValueFromNonPriceThresholdSeries(toUpdate.Chart);
                double? maxXvalue = GetMaxXValueFromNonPriceThresholdSeries(toUpdate.Chart);

                if (minXvalue.HasValue)
                {
                    toUpdate.Add(minXvalue.Value, Convert.ToDouble(thresholdToUse.Value));
                }

                if (maxXvalue.HasValue)
                {
                    toUpdate.Add(maxXvalue.Value, Convert.ToDouble(thresholdToUse.Value));
                }

                toUpdate.XValues.DateTime = true;
            }

            // Appearance
            if (toUpdate is Steema.TeeChart.Styles.Line)
            {
                Steema.TeeChart.Styles.Line line = (Steema.TeeChart.Styles.Line)toUpdate;
                line.LinePen.Width = 3;
                toUpdate.Color = thresholdToUse.Colour;
            }
            else if (toUpdate is Steema.TeeChart.Styles.Area)
            {
                Steema.TeeChart.Styles.Area area = (Steema.TeeChart.Styles.Area)toUpdate;
                area.LinePen.Width = 3;
                area.LinePen.Color = thresholdToUse.Colour;
                area.Color = Color.FromArgb(35, thresholdToUse.Colour.R, thresholdToUse.Colour.G, thresholdToUse.Colour.B);
            }

            // Thresholds are kept at the end of the series list, ordered by ascending value.
            // Example: 5 series, thresholds valued 1.0 and 2.0; lastIndex is 4, so the 2.0 series
            // goes to 4 − 1 + 1 = 4 and the 1.0 series to 3. Only the series being updated is
            // moved on each call.
            List<Series> currentThresholdSeries = FindPriceThresholdSeries(toUpdate.Chart);
            currentThresholdSeries.Sort(delegate (Series a, Series b)
            {
                return Decimal.Compare((decimal)a.Tag, (decimal)b.Tag);
            });
            int lastIndex = toUpdate.Chart.Series.Count - 1;
            toUpdate.Chart.Series.MoveTo(toUpdate,
                lastIndex - (currentThresholdSeries.Count - 1) + currentThresholdSeries.IndexOf(toUpdate)//how far from the last series should this one be
                );

            toUpdate.EndUpdate();
            toUpdate.Chart.AutoRepaint = true;
            toUpdate.Repaint();
        }

        /// <summary>
        /// Constructing the Line with the chart adds it to that chart's series.
        /// </summary>
        protected Series CreatePriceThresholdSeries(Steema.TeeChart.Chart toAddTo, string seriesName)
        {
            Series result = new Steema.TeeChart.Styles.Line(toAddTo);
            result.Title = seriesName;
            return result;
        }

        /// <summary>
        /// Returns a new list, so callers can sort it or remove series from the chart while
        /// iterating it.
        /// </summary>
        protected List<Series> FindPriceThresholdSeries(Steema.TeeChart.Chart toFindIn)
        {
            List<Series> result = new List<Series>();

            foreach (Series serie in toFindIn.Series)
            {
                if (serie.Title.StartsWith(THRESHOLD_SERIES_NAME_START)
                    && serie.Tag != null
                    && serie.Tag is decimal)
                {
                    result.Add(serie);
                }
            }

            return result;
        }

        /// <summary>
        /// Smallest series minimum that is not below the axis minimum; non-threshold series only.
        /// Example: axis minimum 10, series minimums 8, 12 and 15; 8 is skipped and the result is
        /// 12. Returns null when no series qualifies.
        /// </summary>
        protected double? GetMinXValueFromNonPriceThresholdSeries(Steema.TeeChart.Chart toFindIn)
        {
            double currentMinX = toFindIn.Axes.Bottom.MinXValue;
            double? result = null;

            foreach (Series serie in toFindIn.Series)
            {
                if (!serie.Title.StartsWith(THRESHOLD_SERIES_NAME_START))
                {
                    double seriesMin = serie.XValues.Minimum;

                    if (seriesMin >= currentMinX)
                    {
                        if (!result.HasValue)
                        {
                            result = seriesMin;
                        }

                        if (seriesMin < result)
                        {
                            result = seriesMin;
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Mirror of the minimum search: the largest series maximum not above the axis maximum.
        /// Example: axis maximum 100, series maximums 120, 90 and 95 give 95.
        /// </summary>
        protected double? GetMaxXValueFromNonPriceThresholdSeries(Steema.TeeChart.Chart toFindIn)
        {
            double currentMaxX = toFindIn.Axes.Bottom.MaxXValue;
            double? result = null;

            foreach (Series serie in toFindIn.Series)
            {
                if (!serie.Title.StartsWith(THRESHOLD_SERIES_NAME_START))
                {
                    double seriesMax = serie.XValues.Maximum;

                    if (seriesMax <= currentMaxX)
                    {
                        if (!result.HasValue)
                        {
                            result = seriesMax;
                        }

                        if (seriesMax > result)
                        {
                            result = seriesMax;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Applies the row to the given chart, which resetTChart passes in before it becomes the
        /// live chart, while the title label, Title and SizePercent belong to this control. All
        /// series are cleared, and optional columns that are unset leave the chart's current
        /// values.
        /// </summary>
        public void ConfigureChartSettings(DisplayPluginConfig.TeeChartsRow teeChartRow, Steema.TeeChart.TChart chartToConfigure)
        {
            //Configure the basic charts settings
            Title = teeChartRow.Title;
            title_Label.Text = teeChartRow.DisplayTitle;
            title_Label.BackColor = !teeChartRow.IsTitleBackColourNull() ? Color.FromName(teeChartRow.TitleBackColour) : Color.White;
            title_Label.ForeColor = !teeChartRow.IsTitleForeColourNull() ? Color.FromName(teeChartRow.TitleForeColour) : Color.Black;

            if (!teeChartRow.IsSizeNull())
            {
                SizePercent = teeChartRow.Size;
            }


            chartToConfigure.Panel.Gradient.Visible = false;
            chartToConfigure.Series.Clear();


            //Set Left Axis Configuration
            if (!teeChartRow.IsLeftAxisFormatNull())
            {
                chartToConfigure.Axes.Left.Labels.ValueFormat = teeChartRow.LeftAxisFormat;
            }

            if (!teeChartRow.IsLeftAxisVisibleNull())
            {
                chartToConfigure.Axes.Left.Visible = teeChartRow.LeftAxisVisible;
            }

            //Set Right Axis Configuration
            if (!teeChartRow.IsRightAxisFormatNull())
            {
                chartToConfigure.Axes.Right.Labels.ValueFormat = teeChartRow.RightAxisFormat;
            }

            if (!teeChartRow.IsRightAxisVisibleNull())
            {
                chartToConfigure.Axes.Right.Visible = teeChartRow.RightAxisVisible;
            }

            //Set up bottom axis settings
            if (!teeChartRow.IsBottomAxisFormatNull())
            {
                chartToConfigure.Axes.Bottom.Labels.ValueFormat = teeChartRow.BottomAxisFormat;
            }

            if (!teeChartRow.IsBottomAxisVisibleNull())
            {
                chartToConfigure.Axes.Bottom.Visible = teeChartRow.BottomAxisVisible;
            }

            if (!teeChartRow.IsBottomAxisDateTimeFormatNull())
            {
                chartToConfigure.Axes.Bottom.Labels.DateTimeFormat = teeChartRow.BottomAxisDateTimeFormat;
            }

            //Set default custom axis to false, i.e. off
            for (int i = 0; i < chartToConfigure.Axes.Custom.Count; i++)
            {
                // Custom axes are hidden before a template can show any again.
                chartToConfigure.Axes.Custom[i].Visible = false;
            }

            //Set wall ON/True(Pretty Graph) or ON/False(Default Chart)
            if (!teeChartRow.IsPrettyGraphNull() && teeChartRow.PrettyGraph == true)
            {
                chartToConfigure.Walls.Visible = true;
            }

            //Set Legend ON/OFF
            if (!teeChartRow.IsLegendNull())
            {
                chartToConfigure.Legend.Visible = teeChartRow.Legend;

                //Set Legend Options
                if (!teeChartRow.IsCheckboxesNull())
                {
                    chartToConfigure.Legend.CheckBoxes = teeChartRow.Checkboxes;
                }
            }

            //Set The position of the Legend
            LegendAlignments thisLegendAlignment = LegendAlignments.Bottom;

            if (!teeChartRow.IsLegendPositionNull() && Enum.IsDefined(typeof(LegendAlignments), teeChartRow.LegendPosition))
            {
                try
                {
                    thisLegendAlignment = ((LegendAlignments)(Enum.Parse(typeof(LegendAlignments), teeChartRow.LegendPosition)));
                }
                catch
                {
                }
            }

            chartToConfigure.Legend.Alignment = thisLegendAlignment;
        }
        #endregion

        #region PrivateMethods

        /// <summary>
        /// Static when the selected text starts with "Static", else Automatic. The axis settings
        /// are copied and stored only after being applied; their saved Min and Max are kept, so
        /// switching to Static reuses the last static range. Needs applied settings with a
        /// PriceAxis.
        /// </summary>
        private void cmbPriceAxisMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChartAxisMode modeToApply = ChartAxisMode.Automatic;

            if (cmbPriceAxisMode.SelectedItem.ToString().StartsWith(ChartAxisMode.Static.ToString()))
            {
                modeToApply = ChartAxisMode.Static;
            }
            AxisSettings priceAxis = _AppliedUserSettings.PriceAxis.DeepCopy();

            priceAxis.Mode = modeToApply;

            ApplyPriceAxisSettings(priceAxis);

            _AppliedUserSettings.PriceAxis = priceAxis;
            OnChartChanged();
        }
        #endregion


        /// <summary>
        /// Raised after a saved template is loaded into the chart.
        /// </summary>
        public event EventHandler SeriesNeedRebinding;

        private void DoSeriesNeedRebinding()
        {
            if (SeriesNeedRebinding != null)
            {
                SeriesNeedRebinding(this, new EventArgs());
            }
        }

        /// <summary>
        /// Swaps in a new chart built from defaults and the row, then applies the user settings to
        /// it. The final Clear removes every series again, including threshold lines and series
        /// from the template, and marks the series as not created.
        /// </summary>
        public void resetTChart(DisplayPluginConfig.TeeChartsRow teeChartRow, ChartSettings userSettings, List<PriceThreshold> thresholds)
        {
            ChartsRow = teeChartRow;
            _PriceThresholds = thresholds;
            this.pnlChart.Controls.Remove(_TChart);


            //Create a new one
            Steema.TeeChart.TChart newChart = new Steema.TeeChart.TChart(this);

            // Applied before the row so the row's values override these defaults.
            DefaultDisplaySettings(newChart);

            ConfigureChartSettings(teeChartRow, newChart);

            newChart.CreateControl();

            this.pnlChart.Controls.Add(newChart);
            newChart.Dock = System.Windows.Forms.DockStyle.Fill;
            newChart.BringToFront();

            // _TChart must point at the new chart before UserSettings is set, because template
            // loading and the price axis work on _TChart. The setter disposes the old chart.
            TChart = newChart;

            UserSettings = userSettings;

            // only show the axis mode selector when there is a price axis
            if (!HasPriceAxis())
            {
                cmbPriceAxisMode.Visible = false;
            }
            else
            {
                cmbPriceAxisMode.Visible = true;
            }

            TChart.Series.Clear();
            SeriesAlreadyCreated = false;
        }

        /// <summary>
        /// Same look as the designer setup, but with a white background and panel instead of
        /// transparent.
        /// </summary>
        private static void DefaultDisplaySettings(Steema.TeeChart.TChart chart)
        {
            chart.Aspect.View3D = false;
            chart.Aspect.ZOffset = 0;
            chart.Axes.Left.Labels.ValueFormat = "#,##0.##";
            chart.BackColor = System.Drawing.Color.White;
            chart.Cursor = System.Windows.Forms.Cursors.Default;
            chart.Dock = System.Windows.Forms.DockStyle.Fill;
            chart.Header.Visible = false;
            chart.Legend.Visible = false;
            chart.Location = new System.Drawing.Point(0, 17);
            chart.Name = "_TChart";
            chart.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            chart.Panel.Bevel.Width = 0;
            chart.Panel.Brush.Color = System.Drawing.Color.White;
            chart.Size = new System.Drawing.Size(879, 498);
            chart.TabIndex = 2;
            chart.Walls.View3D = false;
            chart.Walls.Visible = false;
            chart.Dock = System.Windows.Forms.DockStyle.Fill;
        }
        
        /// <summary>
        /// Set from the row's Title in ConfigureChartSettings and used in log and error messages.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Set only when the row has a Size value.
        /// </summary>
        public int SizePercent { get; set; }

        /// <summary>
        /// Only a Shift+click opens the editor; a plain click does nothing.
        /// </summary>
        private void title_Label_Click(object sender, EventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                ShowTeeChartEditor();
            }
        }

        /// <summary>
        /// Raised after the mode combo changes the axis and after the editor closes.
        /// </summary>
        public event EventHandler ChartChanged;

        private void OnChartChanged()
        {
            if (ChartChanged != null)
            {
                ChartChanged(this, new EventArgs());
            }
        }

        public event EventHandler ResetButtonClicked;

        /// <summary>
        /// Passes on the sender it is given, which is this control when called from the button.
        /// </summary>
        private void OnResetButtonClicked(object sender, EventArgs e)
        {
            if (ResetButtonClicked != null)
            {
                ResetButtonClicked(sender, e);
            }
        }
        private void reset_Button_Click(object sender, EventArgs e)
        {
            OnResetButtonClicked(this, new EventArgs());
        }

        /// <summary>
        /// Hover highlight on the chart and title.
        /// </summary>
        private void reset_Button_MouseEnter(object sender, EventArgs e)
        {
            TChart.BackColor = Color.WhiteSmoke;
            title_Label.BackColor = Color.WhiteSmoke;
        }

        private void reset_Button_MouseLeave(object sender, EventArgs e)
        {
            // Sets both back to White, not to any configured TitleBackColour.
            TChart.BackColor = Color.White;
            title_Label.BackColor = Color.White;
        }

        /// <summary>
        /// A shared System.Diagnostics switch whose level is read from the application's
        /// configuration under the name ErrorLoggingTraceSwitch.
        /// </summary>
        public static TraceSwitch ErrorLoggingTraceSwitch = new TraceSwitch("ErrorLoggingTraceSwitch", "Errors due to Exception Handling");
    }
}
