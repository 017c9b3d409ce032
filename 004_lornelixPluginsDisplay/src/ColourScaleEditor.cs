using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace lornelix.Plugins.Display
{
    /// <summary> 
    /// This control provides a ColourScaleEditor to display ColourScale objects.
    /// </summary>
    public class ColourScaleEditor : UserControl
    {
		#region Constants
        /// <summary>
        /// This is a string that is stuffed in fromt of the Name of each scale
        /// by <see cref="UpdateListViewItemToIndicateEdit(ListViewItem)"/> to indicate
        /// to the user which ColourScales have been edited.
        /// </summary>
        protected const string EDITED_SCALE_INDICATOR = "* ";

        /// <summary>Format string for the header under the sample image.</summary>
        protected const string FORMAT_SAMPLE_HEADER = "The {0} applies to all data like the highlighted areas.";

        // These are used elsewhere as the MinMax allowed.
        // So the NumericUpDowns are set to these to default in the constructor
        /// <summary>UpDown Increment.</summary>
        protected static readonly decimal SCALE_VALUE_INCREMENT = 1;
        /// <summary>UpDown min for Minimum.</summary>
        protected static readonly decimal SCALE_VALUE_MINIMUM_MIN = -500000;
        /// <summary>UpDown max for Minimum.</summary>
        protected static readonly decimal SCALE_VALUE_MINIMUM_MAX = 499999;
        /// <summary>UpDown min for Maximum.</summary>
        protected static readonly decimal SCALE_VALUE_MAXIMUM_MIN = -499999;
        /// <summary>UpDown max for Maximum.</summary>
        protected static readonly decimal SCALE_VALUE_MAXIMUM_MAX = 500000;
        #endregion

        /// <summary>
        /// The current dictionary of ColourScales.
        /// </summary>
        protected Dictionary<string, ColourScale> colourScalesDictionary;

        /// <summary>
        /// The scale currently being edited.
        /// </summary>
        protected ColourScale scaleBeingEdited;

        /// <summary>
        /// The backing store for <see cref="ScaleInfoPanelVisible"/> property.
        /// </summary>
        private bool _ScaleInfoPanelVisible;

        /// <summary>
        /// Get / set the currently selected ListViewItem.
        /// </summary>
        protected System.Windows.Forms.ListViewItem ListViewItemSelectedOnForm
        {
            get
            {
                // With MultiSelect off at most one item is selected, so the first match is the
                // only one.
                foreach (System.Windows.Forms.ListViewItem item in lstvColourScales_AvailableScales.Items)
                {
                    if (item.Selected)
                        return item;
                }
                return null;
            }
            set
            {
                // Detaching the handler first matters: with nothing selected the handler sees no
                // single selection and calls LoadColourScaleIntoDisplay(null), which would clear
                // scaleBeingEdited and hide the panel partway through loading a scale.
                lstvColourScales_AvailableScales.SelectedIndexChanged -= new System.EventHandler(LstvColourScales_AvailableScales_SelectedIndexChanged);

                foreach (System.Windows.Forms.ListViewItem item in lstvColourScales_AvailableScales.Items)
                {
                    item.Selected = false;
                }

                // The handler is attached again before the new item is selected, so that selection
                // does fire it. The handler then finds the item's scale equal to scaleBeingEdited
                // and does not reload it.
                this.lstvColourScales_AvailableScales.SelectedIndexChanged += new System.EventHandler(LstvColourScales_AvailableScales_SelectedIndexChanged);

                // The value must be an item of this ListView. Otherwise this throws, after every
                // item has already been deselected.
                if (lstvColourScales_AvailableScales.Items.Contains(value))
                {
                    value.Selected = true;
                    lstvColourScales_AvailableScales.Select(); // Ensures the ListView fires its event at the main event handler.
                }
                else
                {
                    throw new ArgumentException("Supplied ListViewItem does not belong to the ListView on this control.");
                }
            }
        }

        /// <summary>
        /// Get / set the Visible property of <see cref="pnlColourScales_ScaleInfo"/>.
        /// Convinience to avoid doing numerous Panel.Hide() Panel.Show() every time the ColourScale to display is set to null.
        /// </summary>
        protected bool ScaleInfoPanelVisible
        {
            get { return _ScaleInfoPanelVisible; }
            set
            {
                _ScaleInfoPanelVisible = value;
                if (_ScaleInfoPanelVisible)
                {
                    pnlColourScales_ScaleInfo.Show();
                }
                else
                {
                    pnlColourScales_ScaleInfo.Hide();
                }
                // DoEvents processes pending window messages, so other event handlers can run
                // before this setter returns.
                Application.DoEvents(); // Ensures form redraws. See <see cref="LoadColourScaleIntoDisplay(ColourScale)"/> comment.
            }
        }

        /// <summary>
        /// Get the string on <see cref="lblColourScales_ScaleInfo_Name"/>.
        /// </summary>
        protected string ScaleNameOnForm => lblColourScales_ScaleInfo_Name.Text;

        /// <summary>
        /// Get the decimal in <see cref="numColourScales_ScaleInfo_Min"/>.
        /// </summary>
        protected decimal MinScaleValueOnForm => numColourScales_ScaleInfo_Min.Value;

        /// <summary>
        /// Get the decimal in <see cref="numColourScales_ScaleInfo_Max"/>.
        /// </summary>
        protected decimal MaxScaleValueOnForm => numColourScales_ScaleInfo_Max.Value;

        /// <summary>
        /// Get / set the ColourScale objects to edit.
        /// </summary>
        [Browsable(false)]
        public List<ColourScale> ColourScales
        {
            // This returns a new list holding the same ColourScale objects that the control edits.
            // It throws if the setter has never run, because the dictionary is still null.
            get { return TransformDictionaryToList(colourScalesDictionary); }
            set
            {
                // Sort ourselves.
                value.Sort(delegate (ColourScale a, ColourScale b) { return string.Compare(a.Name, b.Name); });

                colourScalesDictionary = TransformListToDictionary(value);

                // Need to update the controls on the form.
                InitaliseWithColourScales(colourScalesDictionary);
            }
        }
        #region Static Constructor
		private static readonly Serilog.ILogger _logger = Serilog.Log.ForContext<ColourScaleEditor>();
        #endregion

        #region Constructor
        public ColourScaleEditor()
        {
            InitializeComponent();

            // We set the min / max on the UpDowns to get them behaving sensibly when the form is visible.
            numColourScales_ScaleInfo_Min.Minimum = SCALE_VALUE_MINIMUM_MIN;
            numColourScales_ScaleInfo_Min.Maximum = SCALE_VALUE_MINIMUM_MAX;
            numColourScales_ScaleInfo_Min.Increment = SCALE_VALUE_INCREMENT;

            numColourScales_ScaleInfo_Max.Minimum = SCALE_VALUE_MAXIMUM_MIN;
            numColourScales_ScaleInfo_Max.Maximum = SCALE_VALUE_MAXIMUM_MAX;
            numColourScales_ScaleInfo_Max.Increment = SCALE_VALUE_INCREMENT;
        }
		#endregion

		#region Event Handlers
        /// <summary>
        /// Reset all the ColourScales to their defaults.
        /// </summary>
        private void BtnColourScales_ResetAll_Click(object sender, System.EventArgs e)
        {
            ResetAllScalesToDefault();
        }

        /// <summary>
        /// Reset the current scale to its default.
        /// </summary>
        private void BtnColourScales_ScaleInfo_Reset_Click(object sender, System.EventArgs e)
        {
            ResetScaleToDefault(scaleBeingEdited);
        }

        /// <summary>
        /// The user selected a different item in the ListView on the form.
        /// Load it in for editing.
        /// </summary>
        private void LstvColourScales_AvailableScales_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lstvColourScales_AvailableScales.SelectedItems.Count == 1)
            {
                System.Windows.Forms.ListViewItem item = lstvColourScales_AvailableScales.SelectedItems[0];
                if (item.Tag is not null && item.Tag is ColourScale)
                {
                    ColourScale colourScale = (ColourScale)item.Tag;

                    // Reloading only a different scale stops a loop: LoadColourScaleIntoDisplay
                    // selects the item, which fires this handler again with the same scale.
                    if (colourScale != scaleBeingEdited)
                    {
                        this.LoadColourScaleIntoDisplay(colourScale);
                    }
                }
            }
            else
            {
                // With MultiSelect off this means nothing is selected. Clearing scaleBeingEdited
                // makes later box changes do nothing until a scale is loaded.
                LoadColourScaleIntoDisplay(null);
            }
        }

        /// <summary>
        /// The <see cref="NumericUpDown"/> for the scale's minimum value changed.
        /// </summary>
        private void NumColourScales_ScaleInfo_Min_ValueChanged(object sender, System.EventArgs e)
        {
            // Each handler acts only for its own box, so it ignores any other control wired to it.
            if (sender == numColourScales_ScaleInfo_Min)
            {
                ChangeMinValueOfScaleBeingEdited(Convert.ToInt64(numColourScales_ScaleInfo_Min.Value), false);
            }
        }

        /// <summary>
        /// The <see cref="NumericUpDown"/> for the scale's maximum value changed.
        /// </summary>
        private void NumColourScales_ScaleInfo_Max_ValueChanged(object sender, System.EventArgs e)
        {
            if (sender == numColourScales_ScaleInfo_Max)
            {
                ChangeMaxValueOfScaleBeingEdited(Convert.ToInt64(numColourScales_ScaleInfo_Max.Value), false);
            }
        }
        #endregion

        #region Display Methods
        /// <summary>
        /// Loads the given collection of <see cref="ColourScale"/>s into the
        /// <see cref="lstvColourScales_AvailableScales"/>. Doesn't show the 
        /// <see cref="ColourScaleEditor"/> form.
        /// </summary>
        protected void InitaliseWithColourScales(Dictionary<string, ColourScale> colourScales)
        {
            // Null is rejected before the list is cleared, so the existing items stay in place.
            if (colourScales is null)
                throw new System.ArgumentException("The supplied ColourScales collection was null. Thats bad.");

            // Load it into the list
            lstvColourScales_AvailableScales.Items.Clear();
            foreach (var colourScale in colourScales)
            {
                System.Windows.Forms.ListViewItem newItem = new System.Windows.Forms.ListViewItem(colourScale.Value.Name)
                    { Name = colourScale.Value.ID };
                // Italic only marks scales that were not default when the list was loaded. Edits
                // made afterwards are shown with EDITED_SCALE_INDICATOR instead.
                if (!colourScale.Value.IsDefault)
                {
                    newItem.Font = new Font(newItem.Font, FontStyle.Italic);
                }
                newItem.Tag = colourScale.Value;
                lstvColourScales_AvailableScales.Items.Add(newItem);
            }

            // Set the control to the first item
            bool selected = false;
            // With an empty collection nothing is loaded and only the panel is hidden.
            if (lstvColourScales_AvailableScales.Items.Count > 0)
            {
                System.Windows.Forms.ListViewItem item = lstvColourScales_AvailableScales.Items[0];
                if (item.Tag is not null && item.Tag is ColourScale)
                {
                    ColourScale colourScale = (ColourScale)item.Tag;
                    LoadColourScaleIntoDisplay(colourScale);
                    selected = true;
                }
            }
            if (!selected)
            {
                ScaleInfoPanelVisible = false;
            }
        }

        /// <summary>
        /// Loads the given <see cref="ColourScale"/> into the display and set it to be editable.
        /// </summary>
        protected void LoadColourScaleIntoDisplay(ColourScale scale)
        {
            // could be used to clear the display panel.
            if (scale is null)
            {
                scaleBeingEdited = null;
                ScaleInfoPanelVisible = false;
                return;
            }
            // This must be set before the NumericUpDown values are assigned. Each assignment
            // raises ValueChanged, and the handlers write into scaleBeingEdited. Setting it later
            // would copy this scale's bounds into the previously edited scale and mark that one as
            // edited.
            scaleBeingEdited = scale;

            // Update the sample images
            lblColourScales_ScaleInfo_Name.Text = scale.Name;
            // The scale's Min must lie within the box's range (-500000 to 499999), or setting
            // Value throws. Max must likewise lie within -499999 to 500000. The ValueChanged this
            // raises finds the value equal to scale.Min, so nothing is marked as edited.
            numColourScales_ScaleInfo_Min.Value = Convert.ToDecimal(scale.Min);
            numColourScales_ScaleInfo_Max.Value = Convert.ToDecimal(scale.Max);
            try
            {
                // Path.Combine returns ImagePath unchanged when it is rooted; otherwise the path
                // is taken relative to the application folder. Only a missing file is handled
                // here; other load errors propagate to the caller.
                Image oldSample = picColourScales_ScaleInfo_Sample_Sample.Image;
                picColourScales_ScaleInfo_Sample_Sample.Image = Image.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, scale.ImagePath));
                if (oldSample is not null)
                    oldSample.Dispose();
                lblColourScales_ScaleInfo_Sample_SampleHeader.Text = string.Format(FORMAT_SAMPLE_HEADER, scaleBeingEdited.Name);
                pnlColourScales_ScaleInfo_Sample.Show();
            }
            catch (FileNotFoundException)
            {
                // A scale without a sample image still loads. Only the sample area is hidden.
                pnlColourScales_ScaleInfo_Sample.Hide();
            }

            // Active the item in the list
            System.Windows.Forms.ListViewItem item = FindListViewItemForColourScale(scale);
            // If no item carries this scale's ID, the lookup returns null and the selection setter
            // throws.
            ListViewItemSelectedOnForm = item;

            // Display the Panel
            ScaleInfoPanelVisible = true;
            // Wierdness: that last line (ScaleInfoPanelVisible = true) has to be there. Otherwise this control
            // doesn't  redraw itself on the call to Show() when it is already visible.
        }

        /// <summary>
        /// Stuffs <see cref="EDITED_SCALE_INDICATOR"/> in front of the text of the item, if it doesn't already have it.
        /// </summary>
        protected void UpdateListViewItemToIndicateEdit(System.Windows.Forms.ListViewItem itemToEdit)
        {
            // The check keeps the prefix from repeating, e.g. "Depth" becomes "* Depth" once and
            // stays that way on later edits.
            if (!ListViewItemIndicatesEdit(itemToEdit))
            {
                itemToEdit.Text = EDITED_SCALE_INDICATOR + itemToEdit.Text;
            }
        }

        /// <summary>
        /// Check if the supplied item already prefixes <see cref="EDITED_SCALE_INDICATOR"/>
        /// </summary>
        protected bool ListViewItemIndicatesEdit(System.Windows.Forms.ListViewItem toCheck)
        {
            return toCheck.Text.StartsWith(EDITED_SCALE_INDICATOR);
        }

        /// <summary>
        /// If the supplied value is different from the current <see cref="ColourScale.Min"/> updates
        /// the scale and changes the <see cref="ListViewItem"/> to show that its been edited.
        /// </summary>
        protected void ChangeMinValueOfScaleBeingEdited(long newMin, bool updateUpDown)
        {
            if (scaleBeingEdited is not null)
            {
                var currentMin = scaleBeingEdited.Min;

                // Check and ensure that the value is within the range.
                if (newMin < Convert.ToInt64(SCALE_VALUE_MINIMUM_MIN))
                {
                    newMin = Convert.ToInt64(SCALE_VALUE_MINIMUM_MIN);
                }
                if (newMin > Convert.ToInt64(SCALE_VALUE_MINIMUM_MAX))
                {
                    newMin = Convert.ToInt64(SCALE_VALUE_MINIMUM_MAX);
                }

                if (currentMin != newMin)
                {
                    scaleBeingEdited.Min = newMin;
                    UpdateListViewItemToIndicateEdit(FindListViewItemForColourScale(scaleBeingEdited));

                    // Handlers pass false because the box already shows the value. When this is
                    // true, setting Value raises ValueChanged again. That call sees currentMin
                    // equal to newMin and stops, so it does not recurse.
                    if (updateUpDown)
                    {
                        numColourScales_ScaleInfo_Min.Value = Convert.ToDecimal(newMin);
                    }
                }
            }
        }

        /// <summary>
        /// If the supplied value is different from the current <see cref="ColourScale.Max"/> updates
        /// the scale and changes the <see cref="ListViewItem"/> to show that its been edited.
        /// </summary>
        protected void ChangeMaxValueOfScaleBeingEdited(long newMax, bool updateUpDown)
        {
            if (scaleBeingEdited is not null)
            {
                var currentMax = scaleBeingEdited.Max;

                // Check and ensure that the value is within the range.
                if (newMax < Convert.ToInt64(SCALE_VALUE_MAXIMUM_MIN))
                {
                    newMax = Convert.ToInt64(SCALE_VALUE_MAXIMUM_MIN);
                }
                if (newMax > Convert.ToInt64(SCALE_VALUE_MAXIMUM_MAX))
                {
                    newMax = Convert.ToInt64(SCALE_VALUE_MAXIMUM_MAX);
                }

                if (currentMax != newMax)
                {
                    scaleBeingEdited.Max = newMax;
                    UpdateListViewItemToIndicateEdit(FindListViewItemForColourScale(scaleBeingEdited));

                    if (updateUpDown)
                    {
                        numColourScales_ScaleInfo_Max.Value = Convert.ToDecimal(newMax);
                    }
                }
            }
        }

        /// <summary>
        /// Helper method to find the <see cref="ListViewItem"/> with the given <see cref="ColourScale.ID"/>
        /// in the <see cref="ListView"/> <see cref="lstvColourScales_AvailableScales"/>.
        /// </summary>
        /// <returns>The ListViewItem if one is found. NULL otherwise.</returns>
        protected System.Windows.Forms.ListViewItem FindListViewItemForColourScale(ColourScale scale)
        {
            // Its stored in the collection with a key of its ID so we can just use that.
            try
            {
                // The string indexer matches ListViewItem.Name, which InitaliseWithColourScales
                // sets to the scale's ID. The edit marker changes only Text, so this lookup still
                // finds edited items.
                return lstvColourScales_AvailableScales.Items[scale.ID];
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Error while attempting to find the ListViewItem for the specified ColourScale " +
                        "with {Id}.", scale.ID);
                return null;
            }
        }

        /// <summary>
        /// Helper method for resetting the supplied scale to default AND
        /// ensuring the ListView is updated if the scale had to be changed.
        /// </summary>
        protected void ResetScaleToDefault(ColourScale scale)
        {
            bool wasDefault = scale.IsDefault;

            scale.ResetToDefault();

            // Check if we have to call UpdateListViewItemToIndicateEdit.
            if (wasDefault != scale.IsDefault)
            {
                // The edit marker is added whenever a reset changes IsDefault. Nothing in this
                // class ever removes it.
                UpdateListViewItemToIndicateEdit(FindListViewItemForColourScale(scale));

                // If the affected scale is the one being edited, also need to refresh the display
                // so the controls display the defaults.
                if (scaleBeingEdited == scale)
                {
                    LoadColourScaleIntoDisplay(scale);
                }
            }
        }

        /// <summary>
        /// Convinience method to reset ALL ColourScales to Default.
        /// </summary>
        protected void ResetAllScalesToDefault()
        {
            // ResetScaleToDefault does not add to or remove from the dictionary, so enumerating it
            // here is allowed. The ColourScales setter must have run first.
            foreach (var item in colourScalesDictionary)
            {
                ResetScaleToDefault(item.Value);
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Converts given <see cref="Dictionary{TKey, TValue}"/> to a <see cref="List{T}"/>.
        /// </summary>
        protected List<ColourScale> TransformDictionaryToList(Dictionary<string, ColourScale> toTransform)
        {
            List<ColourScale> ret = new List<ColourScale>();
            foreach (var item in toTransform)
            {
                ret.Add(item.Value);
            }

            return ret;
        }

        /// <summary>
        /// Converts the given <see cref="List{T}"/> to <see cref="Dictionary{TKey, TValue}"/>.
        /// Duplicate ID values are checked for and ignored.
        /// </summary>
        protected Dictionary<string, ColourScale> TransformListToDictionary(List<ColourScale> toTransform)
        {
            Dictionary<string, ColourScale> ret = new Dictionary<string, ColourScale>();
            foreach (var item in toTransform)
            {
                // When an ID repeats, the first scale is kept and later ones are dropped, so the
                // getter can return fewer scales than were set. A null ID makes ContainsKey throw.
                if (!ret.ContainsKey(item.ID))
                {
                    ret.Add(item.ID, item);
                }
                else
                {
                    _logger.Warning("DisplayPluginOptions.TransformListToDictionary: Non-unique ColourScale ID supplied " +
                        "in List. Ignoring.");

                    continue;
                }
            }

            return ret;
        }
        #endregion

        #region Windows Designer Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
        {
            if (disposing && (components is not null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Scale 1");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Scale 2");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            "Scale 3"}, -1, System.Drawing.Color.Empty, System.Drawing.Color.Empty, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
            this.lstvColourScales_AvailableScales = new System.Windows.Forms.ListView();
            this.clmhScaleName = new System.Windows.Forms.ColumnHeader();
            this.btnColourScales_ResetAll = new System.Windows.Forms.Button();
            this.pnlColourScales_ScaleInfo = new System.Windows.Forms.Panel();
            this.pnlColourScales_ScaleInfo_Sample = new System.Windows.Forms.Panel();
            this.picColourScales_ScaleInfo_Sample_Sample = new System.Windows.Forms.PictureBox();
            this.lblColourScales_ScaleInfo_Sample_SampleHeader = new System.Windows.Forms.Label();
            this.btnColourScales_ScaleInfo_Reset = new System.Windows.Forms.Button();
            this.picColourScales_ScaleInfo_ColorScale = new System.Windows.Forms.PictureBox();
            this.numColourScales_ScaleInfo_Max = new System.Windows.Forms.NumericUpDown();
            this.numColourScales_ScaleInfo_Min = new System.Windows.Forms.NumericUpDown();
            this.lblColourScales_ScaleInfo_Name = new System.Windows.Forms.Label();
            this.pnlColourScales_ScaleInfo.SuspendLayout();
            this.pnlColourScales_ScaleInfo_Sample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picColourScales_ScaleInfo_Sample_Sample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picColourScales_ScaleInfo_ColorScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColourScales_ScaleInfo_Max)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColourScales_ScaleInfo_Min)).BeginInit();
            this.SuspendLayout();
            // 
            // lstvColourScales_AvailableScales
            // 
            this.lstvColourScales_AvailableScales.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstvColourScales_AvailableScales.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmhScaleName});
            this.lstvColourScales_AvailableScales.FullRowSelect = true;
            this.lstvColourScales_AvailableScales.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstvColourScales_AvailableScales.HideSelection = false;
            this.lstvColourScales_AvailableScales.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3});
            this.lstvColourScales_AvailableScales.Location = new System.Drawing.Point(3, 3);
            this.lstvColourScales_AvailableScales.MultiSelect = false;
            this.lstvColourScales_AvailableScales.Name = "lstvColourScales_AvailableScales";
            this.lstvColourScales_AvailableScales.Size = new System.Drawing.Size(121, 314);
            this.lstvColourScales_AvailableScales.TabIndex = 5;
            this.lstvColourScales_AvailableScales.UseCompatibleStateImageBehavior = false;
            this.lstvColourScales_AvailableScales.View = System.Windows.Forms.View.Details;
            this.lstvColourScales_AvailableScales.SelectedIndexChanged += LstvColourScales_AvailableScales_SelectedIndexChanged;
            // 
            // clmhScaleName
            // 
            this.clmhScaleName.Text = "ColourScale Name";
            this.clmhScaleName.Width = 119;
            // 
            // btnColourScales_ResetAll
            // 
            this.btnColourScales_ResetAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnColourScales_ResetAll.Location = new System.Drawing.Point(3, 323);
            this.btnColourScales_ResetAll.Name = "btnColourScales_ResetAll";
            this.btnColourScales_ResetAll.Size = new System.Drawing.Size(120, 23);
            this.btnColourScales_ResetAll.TabIndex = 6;
            this.btnColourScales_ResetAll.Text = "Reset All to Default";
            this.btnColourScales_ResetAll.UseVisualStyleBackColor = true;
            this.btnColourScales_ResetAll.Click += BtnColourScales_ResetAll_Click;
            // 
            // pnlColourScales_ScaleInfo
            // 
            this.pnlColourScales_ScaleInfo.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.pnlColourScales_ScaleInfo.Controls.Add(this.pnlColourScales_ScaleInfo_Sample);
            this.pnlColourScales_ScaleInfo.Controls.Add(this.btnColourScales_ScaleInfo_Reset);
            this.pnlColourScales_ScaleInfo.Controls.Add(this.picColourScales_ScaleInfo_ColorScale);
            this.pnlColourScales_ScaleInfo.Controls.Add(this.numColourScales_ScaleInfo_Max);
            this.pnlColourScales_ScaleInfo.Controls.Add(this.numColourScales_ScaleInfo_Min);
            this.pnlColourScales_ScaleInfo.Controls.Add(this.lblColourScales_ScaleInfo_Name);
            this.pnlColourScales_ScaleInfo.Location = new System.Drawing.Point(127, 3);
            this.pnlColourScales_ScaleInfo.Name = "pnlColourScales_ScaleInfo";
            this.pnlColourScales_ScaleInfo.Size = new System.Drawing.Size(513, 343);
            this.pnlColourScales_ScaleInfo.TabIndex = 4;
            // 
            // pnlColourScales_ScaleInfo_Sample
            // 
            this.pnlColourScales_ScaleInfo_Sample.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.pnlColourScales_ScaleInfo_Sample.Controls.Add(this.picColourScales_ScaleInfo_Sample_Sample);
            this.pnlColourScales_ScaleInfo_Sample.Controls.Add(this.lblColourScales_ScaleInfo_Sample_SampleHeader);
            this.pnlColourScales_ScaleInfo_Sample.Location = new System.Drawing.Point(13, 56);
            this.pnlColourScales_ScaleInfo_Sample.Name = "pnlColourScales_ScaleInfo_Sample";
            this.pnlColourScales_ScaleInfo_Sample.Size = new System.Drawing.Size(488, 255);
            this.pnlColourScales_ScaleInfo_Sample.TabIndex = 7;
            // 
            // picColourScales_ScaleInfo_Sample_Sample
            // 
            this.picColourScales_ScaleInfo_Sample_Sample.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.picColourScales_ScaleInfo_Sample_Sample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picColourScales_ScaleInfo_Sample_Sample.Location = new System.Drawing.Point(4, 31);
            this.picColourScales_ScaleInfo_Sample_Sample.Name = "picColourScales_ScaleInfo_Sample_Sample";
            this.picColourScales_ScaleInfo_Sample_Sample.Size = new System.Drawing.Size(481, 221);
            this.picColourScales_ScaleInfo_Sample_Sample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picColourScales_ScaleInfo_Sample_Sample.TabIndex = 7;
            this.picColourScales_ScaleInfo_Sample_Sample.TabStop = false;
            // 
            // lblColourScales_ScaleInfo_Sample_SampleHeader
            // 
            this.lblColourScales_ScaleInfo_Sample_SampleHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblColourScales_ScaleInfo_Sample_SampleHeader.BackColor = System.Drawing.Color.White;
            this.lblColourScales_ScaleInfo_Sample_SampleHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblColourScales_ScaleInfo_Sample_SampleHeader.Location = new System.Drawing.Point(4, 6);
            this.lblColourScales_ScaleInfo_Sample_SampleHeader.Name = "lblColourScales_ScaleInfo_Sample_SampleHeader";
            this.lblColourScales_ScaleInfo_Sample_SampleHeader.Size = new System.Drawing.Size(481, 26);
            this.lblColourScales_ScaleInfo_Sample_SampleHeader.TabIndex = 0;
            this.lblColourScales_ScaleInfo_Sample_SampleHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnColourScales_ScaleInfo_Reset
            // 
            this.btnColourScales_ScaleInfo_Reset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnColourScales_ScaleInfo_Reset.Location = new System.Drawing.Point(381, 317);
            this.btnColourScales_ScaleInfo_Reset.Name = "btnColourScales_ScaleInfo_Reset";
            this.btnColourScales_ScaleInfo_Reset.Size = new System.Drawing.Size(120, 23);
            this.btnColourScales_ScaleInfo_Reset.TabIndex = 6;
            this.btnColourScales_ScaleInfo_Reset.Text = "Reset to Default";
            this.btnColourScales_ScaleInfo_Reset.UseVisualStyleBackColor = true;
            this.btnColourScales_ScaleInfo_Reset.Click += BtnColourScales_ScaleInfo_Reset_Click;
            // 
            // picColourScales_ScaleInfo_ColorScale
            // 
            this.picColourScales_ScaleInfo_ColorScale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picColourScales_ScaleInfo_ColorScale.Image = global::lornelix.Plugins.Display.Properties.Resources.ColourScale;
            this.picColourScales_ScaleInfo_ColorScale.Location = new System.Drawing.Point(82, 30);
            this.picColourScales_ScaleInfo_ColorScale.Name = "picColourScales_ScaleInfo_ColorScale";
            this.picColourScales_ScaleInfo_ColorScale.Size = new System.Drawing.Size(350, 20);
            this.picColourScales_ScaleInfo_ColorScale.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picColourScales_ScaleInfo_ColorScale.TabIndex = 3;
            this.picColourScales_ScaleInfo_ColorScale.TabStop = false;
            // 
            // numColourScales_ScaleInfo_Max
            // 
            this.numColourScales_ScaleInfo_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numColourScales_ScaleInfo_Max.Location = new System.Drawing.Point(438, 30);
            this.numColourScales_ScaleInfo_Max.Maximum = new decimal(new int[] {
            500000,
            0,
            0,
            0});
            this.numColourScales_ScaleInfo_Max.Minimum = new decimal(new int[] {
            500000,
            0,
            0,
            -2147483648});
            this.numColourScales_ScaleInfo_Max.Name = "numColourScales_ScaleInfo_Max";
            this.numColourScales_ScaleInfo_Max.Size = new System.Drawing.Size(63, 20);
            this.numColourScales_ScaleInfo_Max.TabIndex = 5;
            this.numColourScales_ScaleInfo_Max.ValueChanged += NumColourScales_ScaleInfo_Max_ValueChanged;
            // 
            // numColourScales_ScaleInfo_Min
            // 
            this.numColourScales_ScaleInfo_Min.Location = new System.Drawing.Point(13, 30);
            this.numColourScales_ScaleInfo_Min.Maximum = new decimal(new int[] {
            500000,
            0,
            0,
            0});
            this.numColourScales_ScaleInfo_Min.Minimum = new decimal(new int[] {
            500000,
            0,
            0,
            -2147483648});
            this.numColourScales_ScaleInfo_Min.Name = "numColourScales_ScaleInfo_Min";
            this.numColourScales_ScaleInfo_Min.Size = new System.Drawing.Size(63, 20);
            this.numColourScales_ScaleInfo_Min.TabIndex = 4;
            this.numColourScales_ScaleInfo_Min.ValueChanged += NumColourScales_ScaleInfo_Min_ValueChanged;
            // 
            // lblColourScales_ScaleInfo_Name
            // 
            this.lblColourScales_ScaleInfo_Name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblColourScales_ScaleInfo_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColourScales_ScaleInfo_Name.Location = new System.Drawing.Point(6, 6);
            this.lblColourScales_ScaleInfo_Name.Name = "lblColourScales_ScaleInfo_Name";
            this.lblColourScales_ScaleInfo_Name.Size = new System.Drawing.Size(501, 18);
            this.lblColourScales_ScaleInfo_Name.TabIndex = 0;
            this.lblColourScales_ScaleInfo_Name.Text = "Scale Name";
            // 
            // ColourScaleEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lstvColourScales_AvailableScales);
            this.Controls.Add(this.btnColourScales_ResetAll);
            this.Controls.Add(this.pnlColourScales_ScaleInfo);
            this.Name = "ColourScaleEditor";
            this.Size = new System.Drawing.Size(643, 349);
            this.pnlColourScales_ScaleInfo.ResumeLayout(false);
            this.pnlColourScales_ScaleInfo_Sample.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picColourScales_ScaleInfo_Sample_Sample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picColourScales_ScaleInfo_ColorScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColourScales_ScaleInfo_Max)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColourScales_ScaleInfo_Min)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView lstvColourScales_AvailableScales;
        private System.Windows.Forms.ColumnHeader clmhScaleName;
        private System.Windows.Forms.Button btnColourScales_ResetAll;
        private System.Windows.Forms.Panel pnlColourScales_ScaleInfo;
        private System.Windows.Forms.Panel pnlColourScales_ScaleInfo_Sample;
        private System.Windows.Forms.PictureBox picColourScales_ScaleInfo_Sample_Sample;
        private System.Windows.Forms.Label lblColourScales_ScaleInfo_Sample_SampleHeader;
        private System.Windows.Forms.Button btnColourScales_ScaleInfo_Reset;
        private System.Windows.Forms.PictureBox picColourScales_ScaleInfo_ColorScale;
        private System.Windows.Forms.NumericUpDown numColourScales_ScaleInfo_Max;
        private System.Windows.Forms.NumericUpDown numColourScales_ScaleInfo_Min;
        private System.Windows.Forms.Label lblColourScales_ScaleInfo_Name;
        #endregion
    }
}
