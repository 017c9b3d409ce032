/*
 * Modal options dialog with two editor tabs. The constructor gives the colour scale editor its
 * scales and the chart settings editor its thresholds and defaults. The chart mappings are handed
 * over only when the Charts tab first loads. OK passes the edited colour scales back to the
 * manager, and Cancel closes the dialog without that call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace lornelix.Plugins.Display
{
    /// <summary>
    /// Display -> Options: the colour scales and the per-chart settings. On OK the edited colour
    /// scales are applied through the IColourScaleManager; the caller applies the chart settings.
    /// </summary>
    public class DisplayPluginOptions : Form
    {
        private IColourScaleManager _ColourScaleManager;
        /// <summary>
        /// This dictionary is the caller's own, not a copy, so the editor's changes land in the
        /// caller's dictionary.
        /// </summary>
        private Dictionary<ChartInfo, ChartSettings> _ChartToChartSettingsMappings;

        private System.Windows.Forms.TabControl tabcOptions;
        private System.Windows.Forms.TabPage tabpColourScales;
        private System.Windows.Forms.TabPage tabpCharts;
        private ColourScaleEditor colourScaleEditor;
        private ChartSettingsEditor chartSettingsEditor;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public DisplayPluginOptions(IColourScaleManager colourScaleManager, Dictionary<ChartInfo, ChartSettings> chartToChartSettingsMappings, List<PriceThreshold> priceThresholds, ChartSettings defaultChartSettings)
        {
            InitializeComponent();

            _ColourScaleManager = colourScaleManager;
            _ChartToChartSettingsMappings = chartToChartSettingsMappings;
            // The editor works on the scales the manager returns for editing. The manager gets
            // them back only in btnOK_Click.
            colourScaleEditor.ColourScales = colourScaleManager.GetEditableColourScales();

            // the thresholds must be set before the mappings select a chart
            chartSettingsEditor.PriceThresholds = priceThresholds;
            chartSettingsEditor.DefaultChartSettings = defaultChartSettings;
        }

        // The editor selects the first chart when given the mappings, and a chart's settings load
        // only once its tree has a handle: so they are given when the Charts tab is first shown.
        private void chartSettingsEditor_Load(object sender, EventArgs e)
        {
            // Load is raised once, when the editor is first shown, so a dialog whose Charts tab is
            // never opened never passes the mappings to the editor.
            chartSettingsEditor.ChartToChartSettingsMappings = _ChartToChartSettingsMappings;
        }

        // The editor writes its edits into the mappings it was given.
        public Dictionary<ChartInfo, ChartSettings> ChartToChartSettingsMappings
        {
            get { return _ChartToChartSettingsMappings; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK's DialogResult is OK, so the form closes after this handler returns.
            _ColourScaleManager.ApplyEditedColourScales(colourScaleEditor.ColourScales);
        }

        private void InitializeComponent()
        {
            this.tabcOptions = new System.Windows.Forms.TabControl();
            this.tabpColourScales = new System.Windows.Forms.TabPage();
            this.tabpCharts = new System.Windows.Forms.TabPage();
            this.colourScaleEditor = new ColourScaleEditor();
            this.chartSettingsEditor = new ChartSettingsEditor();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabcOptions.SuspendLayout();
            this.tabpColourScales.SuspendLayout();
            this.tabpCharts.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabcOptions
            // 
            this.tabcOptions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabcOptions.Controls.Add(this.tabpColourScales);
            this.tabcOptions.Controls.Add(this.tabpCharts);
            this.tabcOptions.Location = new System.Drawing.Point(6, 6);
            this.tabcOptions.Name = "tabcOptions";
            this.tabcOptions.Size = new System.Drawing.Size(776, 416);
            this.tabcOptions.TabIndex = 0;
            // 
            // tabpColourScales
            // 
            this.tabpColourScales.Controls.Add(this.colourScaleEditor);
            this.tabpColourScales.Name = "tabpColourScales";
            this.tabpColourScales.Text = "Colour Scales";
            // 
            // colourScaleEditor
            // 
            this.colourScaleEditor.Location = new System.Drawing.Point(3, 3);
            this.colourScaleEditor.Name = "colourScaleEditor";
            // 
            // tabpCharts
            // 
            this.tabpCharts.Controls.Add(this.chartSettingsEditor);
            this.tabpCharts.Name = "tabpCharts";
            this.tabpCharts.Text = "Charts";
            // 
            // chartSettingsEditor
            // 
            this.chartSettingsEditor.Location = new System.Drawing.Point(3, 3);
            this.chartSettingsEditor.Name = "chartSettingsEditor";
            this.chartSettingsEditor.Load += new System.EventHandler(this.chartSettingsEditor_Load);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(626, 428);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(707, 428);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // DisplayPluginOptions
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(788, 457);
            this.Controls.Add(this.tabcOptions);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "DisplayPluginOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Display Options";
            this.tabcOptions.ResumeLayout(false);
            this.tabpColourScales.ResumeLayout(false);
            this.tabpCharts.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
