using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace lornelix.Plugins.Display
{
    using System.Collections.Specialized;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Xml.Serialization;

    public partial class DisplayPlugin_Interface: System.Windows.Forms.UserControl, IColourScaleManager
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList treeData_ImageList;
        private System.Windows.Forms.ImageList Toolbar_ImageList;
        private System.Windows.Forms.Button button_SaveConfig;
        private System.Windows.Forms.ToolTip toolTip_Display;
        private const string KEY_CONFIGID = "DisplayPluginConfigId";
        private string _ConfigID = string.Empty;
        private const string COLOUR_SCALE_OVERRIDES_FILE = "DisplayPlugin.ColourScales.overrides.xml";

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DisplayPlugin_Interface));
            this.button_SaveConfig = new System.Windows.Forms.Button();
            this.treeData_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.Toolbar_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip_Display = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // button_SaveConfig
            // 
            this.button_SaveConfig.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.button_SaveConfig.Location = new System.Drawing.Point(955, 4);
            this.button_SaveConfig.Name = "button_SaveConfig";
            this.button_SaveConfig.Size = new System.Drawing.Size(74, 22);
            this.button_SaveConfig.TabIndex = 2;
            this.button_SaveConfig.Text = "Save Config";
            // 
            // treeData_ImageList
            // 
            this.treeData_ImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.treeData_ImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("treeData_ImageList.ImageStream");
            this.treeData_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Toolbar_ImageList
            // 
            this.Toolbar_ImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.Toolbar_ImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("Toolbar_ImageList.ImageStream");
            this.Toolbar_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DisplayPlugin_Interface
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.button_SaveConfig);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DisplayPlugin_Interface";
            this.Size = new System.Drawing.Size(1033, 768);
            this.ResumeLayout(false);
        }

        private string stateFileDirectory = Directory.GetParent(System.Windows.Forms.Application.UserAppDataPath).FullName;

        public DisplayPlugin_Interface(DisplayPluginConfig config)
        {
            InitializeComponent();

            _Charts = new Dictionary<string, DisplayTChart>();
            _Pages = new HybridDictionary();
            _Controls = new HybridDictionary();

            string allowDisplayEdit = System.Configuration.ConfigurationManager.AppSettings["AllowDisplayEdit"];
            if (allowDisplayEdit != null && allowDisplayEdit.ToLower() == "true")
                button_SaveConfig.Visible = true;
            else
                button_SaveConfig.Visible = false;

            this.config = config;
            if (this.config == null)
                this.config = GetConfig();

            InitialiseConfig();
            LoadPages();
            LoadControls();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (dateCheckers != null)
            {
                // stop evaluation of date checkers
                foreach (DateChecker dc in dateCheckers.Values)
                {
                    dc.EnableChecking = false;
                }
                dateCheckers = null;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // for reading - to find where config is
        private string ConfigID
        {
            get
            {
                if (_ConfigID == string.Empty)
                { // if not set already
                    try
                    {
                        _ConfigID = System.Configuration.ConfigurationManager.AppSettings[KEY_CONFIGID];    // try to get value from appsettings
                    }
                    catch (Exception except)
                    {
                        _logger.Error(except, "Error while retrieving ConfigID from AppSettings.");
                    }
                }

                return _ConfigID;
            }
        }

        private const string COLUMN_SETTING_TYPE = "SettingType";
        private const string COLUMN_SETTING_ID = "SettingID";
        private const string COLUMN_SERIALIZED_VALUE = "SerializedValue";
        private const string COLUMN_LAST_CHANGED = "LastChanged";
        private bool Locked = false;
        private System.Windows.Forms.TabControl display_TabControl;
        private HybridDictionary _Pages;
        private HybridDictionary _Controls;
        private Dictionary<string, DisplayTChart> _Charts;
        private const string CONFIG_FILENAME = "DisplayPlugin.config.xml";    // filename of newest config
        private const string STATE_FILENAME = "DisplayPlugin.xml";  // filename of user state file in appdata
        private DisplayPluginConfig config;

        private Hashtable dateCheckers;
        private Hashtable timeSpanCheckers;
    
        private static readonly Serilog.ILogger _logger = Serilog.Log.ForContext<DisplayPlugin_Interface>();

        public List<Tuple<ColourScale, SettingsInfo>> ColourScalesAndInfo { get; set; }

        // contains the scales and the time they were last modified.
        // the last modified time may be useful when multiple users use the same Display folder. It can be used
        // to compare two scales to see which one is newer.

        public Dictionary<string, bool> GetDefaultThresholdDisplayStatuses(List<PriceThreshold> thresholds)
        {
            Dictionary<string, bool> defaultStatuses = null;
            if (thresholds != null)
            {
                defaultStatuses = new Dictionary<string, bool>();
                foreach (PriceThreshold threshold in thresholds)
                    defaultStatuses.Add(threshold.ID, false);
            }
            return defaultStatuses;
        }

        protected List<Tuple<ColourScale, SettingsInfo>> MergeScaleAndInfoLists(List<Tuple<ColourScale, SettingsInfo>> first, List<Tuple<ColourScale, SettingsInfo>> second)
        {
            List<Tuple<ColourScale, SettingsInfo>> merged = new List<Tuple<ColourScale, SettingsInfo>>();

            if (first == null && second == null)
                return null;

            if (first != null && second == null)
            {
                foreach (Tuple<ColourScale, SettingsInfo> scaleAndInfo in first)
                    merged.Add(new Tuple<ColourScale, SettingsInfo>(scaleAndInfo.First.Clone(), new SettingsInfo(scaleAndInfo.Second.LastChanged, scaleAndInfo.Second.State)));
                return merged;
            }

            if (first == null && second != null)
            {
                foreach (Tuple<ColourScale, SettingsInfo> scaleAndInfo in second)
                    merged.Add(new Tuple<ColourScale, SettingsInfo>(scaleAndInfo.First.Clone(), new SettingsInfo(scaleAndInfo.Second.LastChanged, scaleAndInfo.Second.State)));
                return merged;
            }

            // Both not null. therefore merge scale lists

            // add items in "first" into the merged list
            foreach (Tuple<ColourScale, SettingsInfo> scaleAndInfo in first)
                merged.Add(new Tuple<ColourScale, SettingsInfo>(scaleAndInfo.First.Clone(), new SettingsInfo(scaleAndInfo.Second.LastChanged, scaleAndInfo.Second.State)));

            // for all the items in second list
            foreach (Tuple<ColourScale, SettingsInfo> scaleAndInfo in second)
            {
                // See if this scale is already in the first list
                Tuple<ColourScale, SettingsInfo> foundScaleAndInfo = merged.Find(a => a.First.ID == scaleAndInfo.First.ID);

                if (foundScaleAndInfo == null) // scale item not already in list of scales?
                    merged.Add(new Tuple<ColourScale, SettingsInfo>(scaleAndInfo.First.Clone(), new SettingsInfo(scaleAndInfo.Second.LastChanged, SettingsState.New)));
                else if (scaleAndInfo.Second.LastChanged > foundScaleAndInfo.Second.LastChanged)  // scale item already in list of scales. See if this item in Second list is newer than the one in First list.
                {
                    if (scaleAndInfo.First.IsDefault)
                        foundScaleAndInfo.First.ResetToDefault();
                    else
                    {
                        foundScaleAndInfo.First.Min = scaleAndInfo.First.Min;
                        foundScaleAndInfo.First.Max = scaleAndInfo.First.Max;
                    }
                    foundScaleAndInfo.Second.LastChanged = scaleAndInfo.Second.LastChanged;
                    foundScaleAndInfo.Second.State = SettingsState.Modified;
                }
            }

            return merged;
        }        

        protected List<Tuple<T1, SettingsInfo>> TransformDataTableIntoList<T1>(string requiredSettingType, DataTable table) where T1 : ISetting
        {
            List<Tuple<T1, SettingsInfo>> scaleAndInfoList = new List<Tuple<T1, SettingsInfo>>();

            foreach (DataRow dataRow in table.Rows)
            {
                if (dataRow.ItemArray.Length != 4)
                    throw new ArgumentException(String.Format("One of the rows in the supplied data table did not have exactly 4 column values in it."));

                // get values out of data row
                string settingType = (string)dataRow.ItemArray[0];
                if (settingType != requiredSettingType)
                    throw new ArgumentException(String.Format("One of the rows in the supplied data table had an invalid SettingType. SettingType must be [{0}].", requiredSettingType));

                string settingID = (string)dataRow.ItemArray[1];
                string serialisedValue = (string)dataRow.ItemArray[2];
                DateTime lastChangedTime = (DateTime)dataRow.ItemArray[3];

                // deserialise scale
                XmlSerializer deserializer = new XmlSerializer(typeof(T1));
                byte[] encodedData = new UTF8Encoding().GetBytes(serialisedValue);

                using (MemoryStream ms = new MemoryStream(encodedData))
                {
                    T1 setting = (T1)deserializer.Deserialize(ms);
                    if (setting.GetID() != settingID)
                        throw new ArgumentException(String.Format("One of the rows in the supplied data table had a SettingID that did not match the ID of the deserialized object."));

                    // by default set the time to the time saved in the dataRow
                    // the minimum datetime time may be adjusted when the timestamps are compared. Especially in the case
                    // merging a settings class

                    Tuple<T1, SettingsInfo> scaleAndInfo = new Tuple<T1, SettingsInfo>(setting, new SettingsInfo(lastChangedTime, SettingsState.Unchanged));
                    scaleAndInfoList.Add(scaleAndInfo);
                }
            }

            return scaleAndInfoList;
        }

        protected static DataTable TransformListIntoDataTable<T1>(string settingsType, List<Tuple<T1, SettingsInfo>> settingsAndInfo) where T1 : ISetting
        {
            DataTable table = new DataTable();
            table.Columns.Add(COLUMN_SETTING_TYPE, typeof(string));
            table.Columns.Add(COLUMN_SETTING_ID, typeof(string));
            table.Columns.Add(COLUMN_SERIALIZED_VALUE, typeof(string));
            table.Columns.Add(COLUMN_LAST_CHANGED, typeof(DateTime));

            // Note: The datatable is used by another class to track setting changes and possibly save it to the database.
            //       It is also used when loading settings from the database. It was determined that this scale that is
            //       stored in the tuple, be saved in its entirety. For saving a file save the entire settings object
            //       containing information like Settings State and Last Changed time stamp. Perhaps rename to settings object
            //       rather than scale object.

            foreach (Tuple<T1, SettingsInfo> settingAndInfo in settingsAndInfo)
            {
                string serialization = String.Empty;
                Byte[] encodedData = null;

                // serialise the actualScale object
                using (MemoryStream ms = new MemoryStream())
                {
                    XmlSerializer serialiser = new XmlSerializer(typeof(T1));
                    serialiser.Serialize(ms, settingAndInfo.First);

                    encodedData = new byte[ms.Length];      // serialise colourScale object into a UTF8 encoded byte array.
                    ms.Seek(0, SeekOrigin.Begin);
                    ms.Read(encodedData, 0, Convert.ToInt32(ms.Length));
                    serialization = new UTF8Encoding().GetString(encodedData);
                }

                // For each ColourScale on the system create a corresponding data row
                DataRow row = table.Rows.Add(settingsType, settingAndInfo.First.GetID(),
                            serialization, settingAndInfo.Second.LastChanged);                        

                // Set the flag to indicate new / modifed rows so these scales are saved
                switch (settingAndInfo.Second.State)
                {
                    case SettingsState.Modified:
                        row.AcceptChanges();    // first commit the row to set accepted status
                        row.SetModified();      // then mark it as modified
                        break;
                    case SettingsState.Unchanged:
                        row.AcceptChanges();    // commit the row
                        break;
                    case SettingsState.Deleted:
                        row.AcceptChanges();    // must commit the row first
                        row.Delete();           // to mark the row as deleted
                        break;
                    case SettingsState.New:
                        break;
                    default:
                        throw new NotSupportedException(String.Format("The SettingsState: [{0}] is not supported in the function [{1}].", settingAndInfo.Second.State, System.Reflection.MethodBase.GetCurrentMethod().Name));
                }
            }

            return table;
        }                        

        // Attempt to merge the settings from toMerge into mergeInto.
        // Note: this function does not implement out settings as subject to merge logic
        //       if a conflict was to occur. The merge conflicts are intentionally ignored when dealing
        //       with low value settings like our Price Thresholds.. In the unlikely event they change
        //       and we notify the user of the change the worst thing that could happen is the user might
        //       change percentage value and decide he doesn't want to deal with the new message.
        // toMerge override contains the information we want to merge 
        // mergeInto original contains the information we want to take precedence
        protected bool MergePriceThresholds(Tuple<PriceThreshold, SettingsInfo> mergeInto, Tuple<PriceThreshold, SettingsInfo> toMerge)
        {
            bool modified = false;
            if (toMerge.Second.LastChanged > mergeInto.Second.LastChanged)  // Did overrides come after?
            {
                mergeInto.First.Name = toMerge.First.Name;
                mergeInto.First.Value = toMerge.First.Value;
                mergeInto.First.Colour = toMerge.First.Colour;
                mergeInto.Second.LastChanged = toMerge.Second.LastChanged;
                modified = true;
            }
            if (modified)
                mergeInto.Second.State = SettingsState.Modified;
            return modified;
        }

        private static readonly object _ColourScalesLock = new object();
        
        // chart settings are loaded in the chart area and a BindingList is maintained for Dates / Spans etc.
        // This corresponds the ChartSettings serialisation.
        // The Colour Scales are maintained entirely separately (they can be updated between scale)
        // However, the way Spans / Dates are dynamically read off- chart means that they cannot be handled similarly.
        public Dictionary<string, ChartSettings> LoadChartSettingsFromDisk(string pathToStateFile)
        {
            DictionaryEntry[] stateData = null;

            try
            {
                using (StreamReader reader = new StreamReader(pathToStateFile))
                {
                    stateData = (DictionaryEntry[])serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "{0}: Error while reading chart settings from disk. Path was: [{1}].", System.Reflection.MethodBase.GetCurrentMethod().Name, pathToStateFile);
                throw new CouldNotLoadSettingsException(String.Format("Could not read ChartSettings from file [{0}].", pathToStateFile), e);
            }

            if (stateData != null)
            {
                Dictionary<string, ChartSettings> settings = new Dictionary<string, ChartSettings>();
                foreach (DictionaryEntry data in stateData)
                    settings.Add((string)data.Key, (ChartSettings)data.Value);
                return settings;
            }
            throw new CouldNotLoadSettingsException(String.Format("ChartSettings collection was null, but read from disk did not fail."));
        }

        public void SaveChartSettingsToDisk(string pathToStateFile, Dictionary<string, ChartSettings> chartToChartSettingsMappings)
        {
            DictionaryEntry[] settingsToSave = new DictionaryEntry[chartToChartSettingsMappings.Count];
            int i = 0;
            foreach (KeyValuePair<string, ChartSettings> pair in chartToChartSettingsMappings)
            {
                DictionaryEntry entry = new DictionaryEntry();
                entry.Key = pair.Key;
                entry.Value = pair.Value;
                settingsToSave[i] = entry;
                i++;
            }
            
            try
            {
                using (StreamWriter writer = new StreamWriter(pathToStateFile, false))
                {
                    serializer.Serialize(writer, settingsToSave);
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "{0}: Error while saving chart settings to disk. Path was: [{1}].", System.Reflection.MethodBase.GetCurrentMethod().Name, pathToStateFile);
                throw new CouldNotSaveSettingsException(String.Format("Could not write ChartSettings to file [{0}].", pathToStateFile), e);
            }
        }
        
        private XmlSerializer serializer = new XmlSerializer(typeof(DictionaryEntry[]), new System.Type[]{typeof(ChartSettings)});

        // Returns a list of editable (non-locked) colour scales.
        // Clones the actual colour scale objects before sending back so that they cannot be modified.
        // They must be modfied via an approved programmatic way - in this case the function ApplyEditedColourScales()
        public List<ColourScale> GetEditableColourScales()
        {
            lock(_ColourScalesLock)
            {
                List<ColourScale> editableScales = new List<ColourScale>();
                foreach (Tuple<ColourScale, SettingsInfo> scaleAndInfo in this.ColourScalesAndInfo)
                {
                    if (scaleAndInfo.First.Locked == false)
                    {
                        if (scaleAndInfo.Second.State != SettingsState.Deleted)
                            editableScales.Add(scaleAndInfo.First.Clone());
                    }
                }
                return editableScales;
            }           
        }
   
        // Accepts a list of edited colour scales, which are compared to the colour scales used by the plugin, and overrides
        // as required. After changes are made to the colour scale list, the scales are saved to disk.
        public void ApplyEditedColourScales(List<ColourScale> editedScales)
        {
            lock(_ColourScalesLock)
            {
                foreach (ColourScale scale in editedScales)
                {
                    Tuple<ColourScale, SettingsInfo> scaleAndInfo = this.ColourScalesAndInfo.Find(a => a.First.ID == scale.ID);
                    if (scaleAndInfo != null)
                    {
                        bool modified = false;
                        if (!(scale.Equals(scaleAndInfo.First)))
                        {
                            if (scale.IsDefault)
                                scaleAndInfo.First.ResetToDefault();
                            else
                            {
                                scaleAndInfo.First.Min = scale.Min;
                                scaleAndInfo.First.Max = scale.Max;
                            }
                            modified = true;
                        }

                        if (modified)
                        {
                            scaleAndInfo.Second.LastChanged = DateTime.Now.ToUniversalTime();
                            if (scaleAndInfo.Second.State == SettingsState.Unchanged)
                                scaleAndInfo.Second.State = SettingsState.Modified;
                        }
                    }
                    // changes scale items that have the same id accordingly, if present in
                    // this.ColourScales
                    // The ID should never change
                }
                try
                {
                    this.SaveColourScales();
                }
                catch (Exception e)
                {
                    throw new Exception("Error while saving Colour Scales.", e);
                }
            }             
        }

        public IColourGetter GetColourScale(string scaleID)
        {
            lock(_ColourScalesLock)
            {
                Tuple<ColourScale, SettingsInfo> scaleAndInfo = this.ColourScalesAndInfo.Find(a => a.First.ID == scaleID);
                if (scaleAndInfo != null)
                    return scaleAndInfo.First;
                throw new System.ArgumentException(String.Format("The ColourScale with ID [{0}] was not found.", scaleID));
            }
        }

        public void SaveColourScales()
        {
            SaveColourScales(this.ColourScalesAndInfo);
        }

        public static void SaveColourScales(List<Tuple<ColourScale, SettingsInfo>> colourScalesAndInfo)
        {
            lock (_ColourScalesLock)
            {
                DisplayPlugin_Interface.SaveColourScalesToDisk(_ColourScalesFilePath, colourScalesAndInfo);
            }
        }
        
        public void LoadColourScales()
        {
            lock(_ColourScalesLock)
            {
                List<Tuple<ColourScale, SettingsInfo>> overrides = null;
                if (File.Exists(_ColourScalesFilePath))
                {
                    try
                    {
                        overrides = LoadColourScalesFromDisk(_ColourScalesFilePath);
                    }
                    catch (CouldNotLoadSettingsException e)
                    {
                        System.Windows.Forms.MessageBox.Show(String.Format(lornelix.Plugins.Display.Properties.Resources.FORMAT_ERROR_LOADING_LOCAL_SETTINGS, e.Message), "Error Loading Settings", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
                List<Tuple<ColourScale, SettingsInfo>>[] scaleLists = new List<Tuple<ColourScale, SettingsInfo>>[2];
                scaleLists[0] = overrides;

                scaleLists[1] = LoadColourScalesFromConfig(this.config);

                List<Tuple<ColourScale, SettingsInfo>> scaleList = null;

                for (int counter = 0; counter < scaleLists.Length; counter++)
                    scaleList = this.MergeScaleAndInfoLists(scaleList, scaleLists[counter]);

                this.ColourScalesAndInfo = scaleList;
            }            
        }

        protected List<Tuple<ColourScale, SettingsInfo>> LoadColourScalesFromConfig(DisplayPluginConfig config)
        {
            List<Tuple<ColourScale, SettingsInfo>> scaleList = new List<Tuple<ColourScale, SettingsInfo>>();

            foreach (DisplayPluginConfig.ScaleRow row in config.Scale)
            {
                string id = row.Id;
                string name = row.IsNameNull() ? row.Id : row.Name;
                bool locked = row.Locked;
                long min = row.Start;
                long max = row.End;
                byte alpha = row.Alpha;
                string image = row.IsImageNull() ? "" : row.Image;

                ColourScale scale = new ColourScale(id, name, locked, min, max, alpha, image);

                SettingsInfo info = new SettingsInfo((DateTime)System.Data.SqlTypes.SqlDateTime.MinValue, SettingsState.New);
                
                scaleList.Add(new Tuple<ColourScale, SettingsInfo>(scale, info));
            }
            return scaleList;
        }

        protected void LoadState()
        {
            LoadColourScales();
        }

        protected static void SaveColourScalesToDisk(string filePath, List<Tuple<ColourScale, SettingsInfo>> scalesToSave)
        {
            XmlSerializer serialiser = new XmlSerializer(typeof(List<Tuple<ColourScale, SettingsInfo>>));
            
            try
            {
                using (StreamWriter writer = new StreamWriter(filePath, false))     // don't append file, as we want to write the overrides
                {
                    serialiser.Serialize(writer, scalesToSave);
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "{0}: Error while saving colour scales to disk. Path was: [{1}].", System.Reflection.MethodBase.GetCurrentMethod().Name, filePath);
                throw new CouldNotSaveSettingsException(String.Format("Could not write Colour Scales to file [{0}].", filePath), e);
            }    
        }



        protected List<Tuple<ColourScale, SettingsInfo>> LoadColourScalesFromDisk(string filePath)
        {
            List<Tuple<ColourScale, SettingsInfo>> scalesFromDisk = null;          
            XmlSerializer serializer = new XmlSerializer(typeof(List<Tuple<ColourScale, SettingsInfo>>));
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(filePath);    // held open whilst reading the file
                scalesFromDisk = (List<Tuple<ColourScale, SettingsInfo>>)serializer.Deserialize(reader);    
            }
            catch(Exception e)
            {
                throw new CouldNotLoadSettingsException(String.Format("Could not read Colour Scales from file [{0}].", filePath), e);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }

            if(scalesFromDisk != null)
                return scalesFromDisk;

            throw new CouldNotLoadSettingsException(String.Format("Colour Scales collection was null, but read from disk did not fail."));

        }

        private void LoadControls()
        {
            Control newControl;
            foreach (DisplayPluginConfig.ControlsRow controlRow in this.config.Controls)
            {
                newControl = null;
                
                switch (controlRow.Type)
                {
                    case "System.Windows.Forms.PictureBox":
                        newControl = createPictureBox(this.config.PictureBoxes.FindById(controlRow.Id));
                        break;
                    case "System.Windows.Forms.Panel":
                        newControl = createPanel(this.config.Panels.FindById(controlRow.Id));
                        break;
                    case "lornelix.Plugins.Display.TiledPanel":
                        newControl = createTiledPanel(this.config.TiledPanels.FindById(controlRow.Id));
                        break;
                    case "lornelix.Plugins.Display.MapLabel":
                        newControl = this.CreateMapLabel(this.config.MapLabels.FindById(controlRow.Id));
                        break;
                    case "lornelix.Plugins.Display.MapInterconnector":
                        newControl = this.CreateMapInterconnector(this.config.MapInterconnectors.FindById(controlRow.Id));
                        break;
                    case "lornelix.Plugins.Display.SynchLabel":
                        newControl = this.CreateSynchLabel(this.config.SynchLabels.FindById(controlRow.Id));
                        break;
                    default:
                        newControl = new System.Windows.Forms.Panel();
                        break;
                }

                if (newControl != null)
                {
                    Control parentControl = null;

                    newControl.Tag = controlRow;
                    newControl.Dock = controlRow.IsDockStyleNull() ? System.Windows.Forms.DockStyle.None : (System.Windows.Forms.DockStyle)System.Windows.Forms.DockStyle.Parse(typeof(System.Windows.Forms.DockStyle), controlRow.DockStyle, true);
                    newControl.BackColor = controlRow.IsBackColorNull() ? System.Windows.Forms.Control.DefaultBackColor : System.Drawing.Color.FromName(controlRow.BackColor);
                    newControl.BackColor = controlRow.IsBackAlphaNull() ? newControl.BackColor : System.Drawing.Color.FromArgb(controlRow.BackAlpha, newControl.BackColor);
                    newControl.ForeColor = controlRow.IsForeColorNull() ? System.Windows.Forms.Control.DefaultForeColor : System.Drawing.Color.FromName(controlRow.ForeColor);
                    newControl.ForeColor = controlRow.IsForeAlphaNull() ? newControl.ForeColor : System.Drawing.Color.FromArgb(controlRow.ForeAlpha, newControl.ForeColor);
                    newControl.Text = controlRow.IsTextNull() ? string.Empty : controlRow.Text;
                    newControl.Name = controlRow.Id;

                    _Controls.Add(controlRow.Id, newControl);

                    if (this._Pages.Contains(controlRow.Parent))
                        parentControl = (Control)_Pages[controlRow.Parent];
                    if (this._Controls.Contains(controlRow.Parent))
                        parentControl = (Control)_Controls[controlRow.Parent];
                    if (parentControl != null)
                        parentControl.Controls.Add(newControl);
                    if (!controlRow.IsToolTipNull())
                        this.toolTip_Display.SetToolTip(newControl, controlRow.ToolTip);
                }
            }
        }

        private void LoadPages()
        {
            if (this.config.Pages.Count == 1)
            {
                this._Pages.Add(this.config.Pages[0].Id, this);
                //To get resize events
                Resize += new EventHandler(this.Control_Resize);
            }
            else
            {
                this.display_TabControl = new System.Windows.Forms.TabControl();
                this.display_TabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.display_TabControl_Selecting);
                this.display_TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.Controls.Add(display_TabControl);
                foreach (DisplayPluginConfig.PagesRow pageRow in this.config.Pages)
                {
                    System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(pageRow.Name);
                    this.display_TabControl.TabPages.Add(page);
                    this._Pages.Add(pageRow.Id, page);
                    //To get resize events
                    page.Resize += new EventHandler(this.Control_Resize);
                }
            }
        }

        private MapLabel CreateMapLabel(DisplayPluginConfig.MapLabelsRow mapLabelRow)
        {
            DateChecker[] cleanDateCheckers = null;
            TimeSpanValueChecker[] timeSpanChecker = null;
            IColourGetter colourScale = null;
            if (mapLabelRow != null)
            {
                ArrayList timeSpanCheckersList = new ArrayList();
                ArrayList cleanDateCheckersList = new ArrayList();

                DisplayPluginConfig.MapLabelsDateCheckersRow[] mapLabelsDateCheckersRowList = mapLabelRow.GetMapLabelsDateCheckersRows();
                foreach (DisplayPluginConfig.MapLabelsDateCheckersRow mapLabelsDateCheckersRow in mapLabelsDateCheckersRowList)
                {
                    cleanDateCheckersList.Add((DateChecker)this.dateCheckers[mapLabelsDateCheckersRow.DateCheckerId]);
                }
                cleanDateCheckers = new DateChecker[cleanDateCheckersList.Count];
                cleanDateCheckersList.CopyTo(cleanDateCheckers);

                DisplayPluginConfig.MapLabelsTimeSpanValueCheckersRow[] mapLabelsTimeSpanValueCheckersRowList = mapLabelRow.GetMapLabelsTimeSpanValueCheckersRows();
                foreach (DisplayPluginConfig.MapLabelsTimeSpanValueCheckersRow mapLabelsTimeSpanValueCheckersRow in mapLabelsTimeSpanValueCheckersRowList)
                {
                    timeSpanCheckersList.Add((TimeSpanValueChecker)this.timeSpanCheckers[mapLabelsTimeSpanValueCheckersRow.TimeSpanValueCheckerId]);
                }
                timeSpanChecker = new TimeSpanValueChecker[timeSpanCheckersList.Count];
                timeSpanCheckersList.CopyTo(timeSpanChecker);

                if (!mapLabelRow.IsScaleIdNull())
                {
                    try
                    {
                        colourScale = this.GetColourScale(mapLabelRow.ScaleId);
                    }
                    catch (ArgumentException e)
                    {
                        _logger.Error(e, "The colour scale with ID [{0}], for MapLabel [{1}] was not found in the ColourScaleManager.", mapLabelRow.ScaleId, mapLabelRow.Id);
                    }
                }
            }

            return new MapLabel(mapLabelRow, timeSpanChecker, cleanDateCheckers, colourScale);
        }

        private SynchLabel CreateSynchLabel(DisplayPluginConfig.SynchLabelsRow synchLabelRow)
        {
            DateChecker[] cleanDateCheckers = null;
            TimeSpanValueChecker[] timeSpanChecker = null;
            bool[] subtractArray = null;
            IColourGetter colourScale = null;
            
            if (synchLabelRow != null)
            {
                ArrayList timeSpanCheckersList = new ArrayList();
                ArrayList cleanDateCheckersList = new ArrayList();
                ArrayList subtractList = new ArrayList();

                DisplayPluginConfig.SynchLabelsDateCheckersRow[] synchLabelsDateCheckersRowList = synchLabelRow.GetSynchLabelsDateCheckersRows();
                foreach (DisplayPluginConfig.SynchLabelsDateCheckersRow synchLabelsDateCheckersRow in synchLabelsDateCheckersRowList)
                {
                    cleanDateCheckersList.Add((DateChecker)this.dateCheckers[synchLabelsDateCheckersRow.DateCheckerId]);
                }
                cleanDateCheckers = new DateChecker[cleanDateCheckersList.Count];
                cleanDateCheckersList.CopyTo(cleanDateCheckers);

                DisplayPluginConfig.SynchLabelsTimeSpanValueCheckersRow[] synchLabelsTimeSpanValueCheckersRowList = synchLabelRow.GetSynchLabelsTimeSpanValueCheckersRows();
                foreach (DisplayPluginConfig.SynchLabelsTimeSpanValueCheckersRow synchLabelsTimeSpanValueCheckersRow in synchLabelsTimeSpanValueCheckersRowList)
                {
                    timeSpanCheckersList.Add((TimeSpanValueChecker)this.timeSpanCheckers[synchLabelsTimeSpanValueCheckersRow.TimeSpanValueCheckerId]);
                    if (synchLabelsTimeSpanValueCheckersRow.IsSubtractNull())
                    {
                        subtractList.Add(false);
                    }
                    else
                    {
                        subtractList.Add(synchLabelsTimeSpanValueCheckersRow.Subtract);
                    }
                }
                timeSpanChecker = new TimeSpanValueChecker[timeSpanCheckersList.Count];
                timeSpanCheckersList.CopyTo(timeSpanChecker);
                subtractArray = new bool[subtractList.Count];
                subtractList.CopyTo(subtractArray);

                if (!synchLabelRow.IsScaleIdNull())
                {
                    try
                    {
                        colourScale = this.GetColourScale(synchLabelRow.ScaleId);
                    }
                    catch (ArgumentException e)
                    {
                        _logger.Error(e, "The colour scale with ID [{0}] for SynchLabel [{1}] was not found in the ColourScaleManager.", synchLabelRow.ScaleId, synchLabelRow.Id);
                    }
                }
            }
            return new SynchLabel(synchLabelRow, timeSpanChecker, cleanDateCheckers, subtractArray, colourScale);
        }

        private MapInterconnector CreateMapInterconnector(DisplayPluginConfig.MapInterconnectorsRow mapInterconnectorRow)
        {
            TimeSpanValueChecker mwflowTimeSpanChecker = (TimeSpanValueChecker) this.timeSpanCheckers[mapInterconnectorRow.MWFLOWTimeSpanValueCheckerId];
            TimeSpanValueChecker importlimitTimeSpanChecker = (TimeSpanValueChecker) this.timeSpanCheckers[mapInterconnectorRow.IMPORTLIMITTimeSpanValueCheckerId];
            TimeSpanValueChecker exportlimitTimeSpanChecker = (TimeSpanValueChecker) this.timeSpanCheckers[mapInterconnectorRow.EXPORTLIMITTimeSpanValueCheckerId];

            return new MapInterconnector(mapInterconnectorRow, mwflowTimeSpanChecker, importlimitTimeSpanChecker, exportlimitTimeSpanChecker);
        }

        private System.Windows.Forms.PictureBox createPictureBox(DisplayPluginConfig.PictureBoxesRow pbRow)
        {
            System.Windows.Forms.PictureBox pictureBox = null;
            string imagePath = string.Empty;
            
            if (pbRow != null)
            {
                pictureBox = new System.Windows.Forms.PictureBox();
                imagePath = string.Empty;
                if (System.IO.Path.IsPathRooted(pbRow.ImagePath))
                    imagePath = pbRow.ImagePath;
                else
                    imagePath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), pbRow.ImagePath);
                pictureBox.Image = new System.Drawing.Bitmap(imagePath);
                pictureBox.SizeMode = (System.Windows.Forms.PictureBoxSizeMode)System.Windows.Forms.PictureBoxSizeMode.Parse(typeof(System.Windows.Forms.PictureBoxSizeMode), pbRow.SizeMode, true);
            }

            return pictureBox;
        }

        private System.Windows.Forms.Panel createPanel(DisplayPluginConfig.PanelsRow pRow)
        {
            System.Windows.Forms.Panel panel = null;

            if (pRow != null)
            {
                panel = new System.Windows.Forms.Panel();
                panel.AutoScroll = pRow.AutoScroll;
            }

            return panel;
        }

        private TiledPanel createTiledPanel(DisplayPluginConfig.TiledPanelsRow tiledPanelRow)
        {
            TiledPanel tiledPanel = null;

            if (tiledPanelRow != null)
            {
                tiledPanel = new TiledPanel(tiledPanelRow);
                tiledPanel.AutoScroll = tiledPanelRow.AutoScroll;
                tiledPanel.AutoArrange = tiledPanelRow.AutoArrange;
                tiledPanel.Columns = tiledPanelRow.Columns;
                tiledPanel.Rows = tiledPanelRow.Rows;
            }

            return tiledPanel;
        }

        private void InitialiseConfig()
        {
            DateChecker dateChecker = null;
            TimeSpanValueChecker timeSpanChecker = null;
            
            this.dateCheckers = new Hashtable();
            this.timeSpanCheckers = new Hashtable();

            foreach (DisplayPluginConfig.DateCheckersRow dcRow in this.config.DateCheckers)
            {
                dateChecker = new DateChecker(dcRow);
                this.dateCheckers.Add(dcRow.Id, dateChecker);
            }
            foreach (DisplayPluginConfig.TimeSpanValueCheckersRow tvRow in this.config.TimeSpanValueCheckers)
            {
                System.Collections.ArrayList dateCheckerList = new ArrayList();
                DisplayPluginConfig.DateCheckersTimeSpanValueCheckersRow[] dateCheckerLinkRows = tvRow.GetDateCheckersTimeSpanValueCheckersRows();
                foreach (DisplayPluginConfig.DateCheckersTimeSpanValueCheckersRow dateCheckerLinkRow in dateCheckerLinkRows)
                {
                    dateCheckerList.Add((DateChecker)dateCheckers[dateCheckerLinkRow.DateCheckerId]);
                }
                DateChecker[] tvRowDateCheckers = new DateChecker[dateCheckerList.Count];
                dateCheckerList.CopyTo(tvRowDateCheckers);

                timeSpanChecker = new TimeSpanValueChecker(tvRow, tvRowDateCheckers);
                this.timeSpanCheckers.Add(tvRow.Id, timeSpanChecker);
            }

            LoadState();
        }

        private void TimeSpanValueChecker_CurrentDataChanged(object sender, EventArgs e)
        {
            DisplayTChart displayTChart = null;
            DataTable currentDataTable = null;
            Steema.TeeChart.Styles.Series s = null;

            if (sender is TimeSpanValueChecker)
            {
                TimeSpanValueChecker tvChecker = (TimeSpanValueChecker)sender;

                DisplayPluginConfig.SeriesRow[] tvSeriesRows = (DisplayPluginConfig.SeriesRow[])this.config.Series.Select("[TimeSpanValueCheckerId]='" + tvChecker.Id + "'");
                foreach (DisplayPluginConfig.SeriesRow tvSeriesRow in tvSeriesRows)
                {
                    if (this._Charts.ContainsKey(tvSeriesRow.TeeChartsRow.Title))
                    {
                        displayTChart = this._Charts[tvSeriesRow.TeeChartsRow.Title];
                        s = displayTChart.TChart.Series.WithTitle(tvSeriesRow.Title);

                        if (s == null)
                            continue;

                        // tell consumer not to update the chart on CheckDataSource() until we do
                        s.Chart.AutoRepaint = false;

                        currentDataTable = tvChecker.CurrentDataTable;

                        // first time through DataSource must be assigned
                        if (s.DataSource == null || s.XValues.Count == 0)
                        {
                            s.DataSource = tvChecker.CurrentDataTable;
                            s.XValues.DataMember = "XValue";
                            s.YValues.DataMember = "YValue";
                            s.XValues.DateTime = true;
                        }

                        try
                        {
                            s.CheckDataSource();
                        }
                        catch (ArgumentException argException)
                        {
                            _logger.Error(argException, "Error while attempting to check Series data source in data refresh method.");
                        }
                        s.Chart.AutoRepaint = true;
                        s.Repaint();
                        displayTChart.RefreshPriceThresholds();
                    }
                }
            }
        }

        // Used to invoke Windows User Interface operations on a background thread.
        private delegate void timeSpanValueChecker_CurrentDataChangedDelegate(object sender, System.EventArgs e);
        private void ThreadSafe_timeSpanValueChecker_CurrentDataChanged(object sender, System.EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new timeSpanValueChecker_CurrentDataChangedDelegate(this.TimeSpanValueChecker_CurrentDataChanged), new Object[] { sender, e });
                return;
            }
            this.TimeSpanValueChecker_CurrentDataChanged(sender, e);
        }

        #region IDisplayLockable Members

        public void LockDisplay(bool locked)
        {
            if (locked)
            {
                this.Locked = true;
                try
                {
                    foreach (KeyValuePair<string, DisplayTChart> dtc in this._Charts)
                    {
                        DisplayTChart chart = dtc.Value;
                        chart.TChart.Enabled = false;
                    }
                }
                catch (System.InvalidCastException)
                { }
            }
            else
            {
                this.Locked = false;
                foreach (KeyValuePair<string, DisplayTChart> dtc in this._Charts)
                {
                    DisplayTChart chart = dtc.Value;
                    chart.TChart.Enabled = true;
                }
            }
        }

        #endregion IDisplayLockable Members

        private DisplayPluginConfig GetConfig()
        {
            string localConfigFile = string.Empty;
            DisplayPluginConfig currentConfig = null;
            DataSet networkConfig = null;
            string configPreference = string.Empty;
            bool hasPreference = false;

            localConfigFile = Path.Combine(this.stateFileDirectory, DisplayPlugin_Interface.CONFIG_FILENAME);
            configPreference = System.Configuration.ConfigurationManager.AppSettings["PreferLocalDisplayConfig"];

            try
            {   // first see if there's a newer local one
                if (File.Exists(localConfigFile))
                {
                    currentConfig = new DisplayPluginConfig();
                    currentConfig.ReadXml(localConfigFile, System.Data.XmlReadMode.IgnoreSchema);
                }
            }
            catch (System.Exception)
            {   // schema fails validation
                foreach (DataTable dataTable in currentConfig.Tables)
                    foreach (DataRow dataRow in dataTable.GetErrors())
                        Console.WriteLine(dataRow.RowError);
                currentConfig = null;   // a partly read set is not used: the served one is fetched
            }

            hasPreference = configPreference != null && configPreference.ToLower() == "true" && currentConfig != null;
            if (!hasPreference)
            {
                if (currentConfig == null || !LorneLix.Configuration.ConfigurationManager.IsConfigCurrent(ConfigID, currentConfig, lornelix.Plugins.Display.DisplayPlugin.Licence()))
                    networkConfig = LorneLix.Configuration.ConfigurationManager.GetConfig(ConfigID, true, this, lornelix.Plugins.Display.DisplayPlugin.Licence());
            }
            else
                networkConfig = null;

            if (networkConfig != null)
            {
                currentConfig = new DisplayPluginConfig();
                currentConfig.Merge(networkConfig);

                // Save config to file
                Directory.CreateDirectory(Path.GetDirectoryName(localConfigFile));
                currentConfig.WriteXml(localConfigFile, System.Data.XmlWriteMode.WriteSchema);
            }

            return currentConfig;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            // enable evaluation of date checkers
            try
            {
                foreach (DateChecker dc in dateCheckers.Values)
                {
                    dc.EnableChecking = true;
                }
            }
            catch (Exception except)
            {
                _logger.Error(except, "OnLoad error");
            }
        }

        private void display_TabControl_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
        {
            if (this.Locked)
                e.Cancel = true;
        }

        public Steema.TeeChart.Styles.Series ConfigureSeries(DisplayTChart displayTChart, DisplayPluginConfig.SeriesRow seriesRow, bool createSeries)
        {
            Steema.TeeChart.Styles.Series s = null;

            if (createSeries)
            {
                switch (seriesRow.Style)
                {
                    case "Line":
                        Steema.TeeChart.Styles.Line line = new Steema.TeeChart.Styles.Line(displayTChart.TChart.Chart);
                        line.LinePen.Width = 3;
                        s = line;
                        break;
                    case "Area":
                        Steema.TeeChart.Styles.Area area = new Steema.TeeChart.Styles.Area(displayTChart.TChart.Chart);
                        area.AreaLines.Visible = false;
                        area.LinePen.Visible = false;
                        s = area;
                        if (!seriesRow.IsStackedNull() && seriesRow.Stacked)
                        {
                            ((Steema.TeeChart.Styles.Area)s).Stacked = Steema.TeeChart.Styles.CustomStack.Stack;
                        }
                        break;
                    case "FastLine":
                        Steema.TeeChart.Styles.FastLine fastLine = new Steema.TeeChart.Styles.FastLine(displayTChart.TChart.Chart);
                        fastLine.LinePen.Width = 4;
                        s = fastLine;
                        break;
                }
                s.Title = seriesRow.Title; //For referencing the series by name
                s.XValues.DateTime = true;

                System.Drawing.Color color = System.Drawing.Color.Empty;
                if (!seriesRow.IsColourNull())
                {
                    color = System.Drawing.Color.FromName(seriesRow.Colour);
                }
                if (!seriesRow.IsAlphaNull())
                {
                    color = System.Drawing.Color.FromArgb(seriesRow.Alpha, color);
                }
                if (!color.IsEmpty)
                {
                    s.Color = color;
                }

                switch (seriesRow.Axis)
                {
                    case "Left":    
                        s.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Left;
                        break;
                    case "Right":    
                        s.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
                        break;
                    case "Custom":
                        s.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Custom;
                        s.CustomVertAxis = displayTChart.TChart.Axes.Custom[0];
                        break;
                }

                // add tool tip to chart from supplied data
                if (!seriesRow.IsNull("ShowToolTip"))
                {
                    if (seriesRow.ShowToolTip) // if the tag exists and showing tool tip = true
                    {
                        Steema.TeeChart.Tools.MarksTip marksTip = new Steema.TeeChart.Tools.MarksTip();
                        marksTip.Series = s;
                        // style "XY" = X Value + Y Value
                        marksTip.Style = Steema.TeeChart.Styles.MarksStyles.XY;
                        s.Chart.Tools.Add(marksTip);

                        marksTip.HideDelay = int.MaxValue;
                        marksTip.MouseDelay = 0;
                    }
                }
            }
            else
            {
                for (int i = 0; i < displayTChart.TChart.Series.Count; i++)
                {
                    if (displayTChart.TChart.Series[i].Title == seriesRow.Title)
                    {
                        s = displayTChart.TChart.Series[i];
                        break;
                    }
                }
            }

            return s;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout (levent);
            foreach ( System.Windows.Forms.Control thisControl in this.Controls)
            {
                resizeControl(thisControl);
            }
        }

        private void Control_Resize(object sender, System.EventArgs e)
        {
            if (sender is System.Windows.Forms.Control)
            {
                System.Windows.Forms.Control senderControl = (System.Windows.Forms.Control)sender;

                foreach (System.Windows.Forms.Control childControl in senderControl.Controls)
                {
                    this.resizeControl(childControl);
                }
            }
        }

        private void resizeControl(System.Windows.Forms.Control _control)
        {
            if (_control.Tag is DisplayPluginConfig.ControlsRow)
            {
                DisplayPluginConfig.ControlsRow controlRow = (DisplayPluginConfig.ControlsRow)_control.Tag;
                if (controlRow.RelativeSize)
                {
                    if (_control.Parent != null)
                    {
                        switch (_control.Dock)
                        {
                            case System.Windows.Forms.DockStyle.None:
                                _control.Left = (int)(_control.Parent.ClientSize.Width * (controlRow.Left / 100.0));
                                _control.Top = (int)(_control.Parent.ClientSize.Height * (controlRow.Top / 100.0));
                                _control.Width = (int)(_control.Parent.ClientSize.Width * (controlRow.Width / 100.0));
                                _control.Height = (int)(_control.Parent.ClientSize.Height * (controlRow.Height / 100.0));
                                break;
                            case System.Windows.Forms.DockStyle.Bottom:
                                _control.Height = (int)(_control.Parent.ClientSize.Height * (controlRow.Height / 100.0));
                                break;
                            case System.Windows.Forms.DockStyle.Left:
                                _control.Width = (int)(_control.Parent.ClientSize.Width * (controlRow.Width / 100.0));
                                break;
                            case System.Windows.Forms.DockStyle.Right:
                                _control.Width = (int)(_control.Parent.ClientSize.Width * (controlRow.Width / 100.0));
                                break;
                            case System.Windows.Forms.DockStyle.Top:
                                _control.Height = (int)(_control.Parent.ClientSize.Height * (controlRow.Height / 100.0));
                                break;
                        }
                    }
                }
                else
                {
                    switch (_control.Dock)
                    {
                        case System.Windows.Forms.DockStyle.None:
                            _control.Left = (int)(controlRow.Left);
                            _control.Top = (int)(controlRow.Top);
                            _control.Width = (int)(controlRow.Width);
                            _control.Height = (int)(controlRow.Height);
                            break;
                        case System.Windows.Forms.DockStyle.Bottom:
                            _control.Height = (int)(controlRow.Height);
                            break;
                        case System.Windows.Forms.DockStyle.Left:
                            _control.Width = (int)(controlRow.Width);
                            break;
                        case System.Windows.Forms.DockStyle.Right:
                            _control.Width = (int)(controlRow.Width);
                            break;
                        case System.Windows.Forms.DockStyle.Top:
                            _control.Height = (int)(controlRow.Height);
                            break;
                    }
                }
            }
        }

        // Path to the locally stored and locally modifiable Colour Scales.
        static string _ColourScalesFilePath = Path.Combine(Directory.GetParent(System.Windows.Forms.Application.UserAppDataPath).FullName, COLOUR_SCALE_OVERRIDES_FILE);
    }
}
