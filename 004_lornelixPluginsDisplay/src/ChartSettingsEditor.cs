/*
 * Edits per-chart display settings: a tree on the left lists charts grouped under parent nodes
 * built from each chart's path segments, and a panel on the right shows the settings of the first
 * selected chart in a price axis tab and a displayed price thresholds tab. Setting
 * ChartToChartSettingsMappings rebuilds the tree and restores the selection, and each selection
 * change loads settings into the panel through LoadChartSettingsIntoDisplay. Changes raised by
 * either sub-editor go to every selected chart as a fresh deep copy put back into the shared
 * dictionary, and the chart's node text gets an edit marker. PriceThresholds should be set before
 * charts are selected, since the thresholds tab is filled from it, and the reset buttons appear
 * only once DefaultChartSettings is not null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace lornelix.Plugins.Display
{
    /// <summary>
    /// Tree nodes are matched by Name, which holds the chart's full path joined with
    /// NODE_NAME_SEPARATOR, while Text holds only the display name plus any edit marker, so marking
    /// a node never breaks a lookup.
    /// </summary>
    public class ChartSettingsEditor : UserControl
    {
        #region Private Members
        /// <summary>
        /// Prefixed to a chart node's Text once its settings change; TreeNodeIndicatesEdit tests
        /// for it so the prefix is added only once.
        /// </summary>
        protected const string EDITED_INDICATOR = "* ";
        /// <summary>
        /// Joins path segments into node Names, e.g. segments Stocks and Tech with chart ABC give
        /// the Name Stocks:Tech:ABC.
        /// </summary>
        protected const char NODE_NAME_SEPARATOR = ':';

        /// <summary>
        /// This holds the index each tab page had before DisableTab first removed a page.
        /// </summary>
        private Dictionary<System.Windows.Forms.TabPage, int> _TabPageToOriginalPositionMappings = new Dictionary<System.Windows.Forms.TabPage, int>();

        /// <summary>
        /// Supplied by the caller and shared: the change and reset handlers replace values in this
        /// same dictionary, so the caller sees edits through the dictionary it passed in.
        /// </summary>
        private Dictionary<ChartInfo, ChartSettings> _ChartToChartSettingsMappings;
        /// <summary>
        /// Handed to the thresholds editor on each load; stays null until the PriceThresholds
        /// setter runs.
        /// </summary>
        private List<PriceThreshold> _PriceThresholds;
        private bool _ChartSettingsPanelVisible;
        /// <summary>
        /// Deep-copied into charts by the reset buttons; null hides those buttons.
        /// </summary>
        private ChartSettings _DefaultChartSettings;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabcChartSettings_ChartOptions;
        private System.Windows.Forms.TabPage tabpChartSettings_PriceAxis;
        private System.Windows.Forms.Button btnResetAll;
        private System.Windows.Forms.Button btnChartSettings_Reset;
        private System.Windows.Forms.Panel pnlChartSettings;
        private System.Windows.Forms.Label lblChartSettings_ChartName;
        private AxisSettingsEditor axisChartSettings_PriceAxis;
        private MultiSelectTreeView trevCharts;
        private System.Windows.Forms.TabPage tabpDisplayedPriceThresholds;
        private PriceThresholdDisplayStatusEditor displayedPriceThresholdsEditor;
        private System.Windows.Forms.Label lblInstructions;
        #endregion

        public ChartSettingsEditor()
        {
            InitializeComponent();
        }

        #region Properties
        public Dictionary<ChartInfo, ChartSettings> ChartToChartSettingsMappings
        {
            get
            {
                return _ChartToChartSettingsMappings;
            }
            // Selection is remembered by node Name, the full path, because clearing and rebuilding
            // the tree discards the old TreeNode objects.
            set
            {
                // Store currently selected charts
                List<string> selectedNodes = null;
                if (trevCharts.SelectedNodes.Count > 0)
                {
                    selectedNodes = new List<string>();
                    foreach (TreeNode node in trevCharts.SelectedNodes)
                    {
                        selectedNodes.Add(node.Name);
                    }
                }

                _ChartToChartSettingsMappings = value;
                LoadChartToChartSettingsMappingsIntoTreeView(trevCharts, _ChartToChartSettingsMappings);

                // Reselect charts that were selected before reloading mappings, or select first one if none were selected
                if (selectedNodes == null)
                {
                    this.SelectFirstLeafNode(trevCharts, trevCharts.Nodes);
                    return;
                }

                // The first match is set through SelectedNode, the tree's single-selection path,
                // and later matches are added to the multi-selection. Names no longer in the new
                // tree are skipped, so if none of them survive nothing is selected.
                bool firstSelected = false;
                foreach (string key in selectedNodes)
                {
                    TreeNode[] nodes = trevCharts.Nodes.Find(key, true);
                    foreach (TreeNode node in nodes)
                    {
                        // Skips a node that is already selected so it is not added to the
                        // multi-selection a second time.
                        if (node.IsSelected)
                        {
                            continue;
                        }
                        if (!firstSelected)
                        {
                            trevCharts.SelectedNode = node;
                            firstSelected = true;
                        }
                        else
                        {
                            trevCharts.SelectAdditionalNode(node);
                        }
                    }
                }
                
            }
        }

        public List<PriceThreshold> PriceThresholds
        {
            set
            {
                _PriceThresholds = value;
            }
        }
        protected string DisplayedChartName
        {
            get
            {
                return lblChartSettings_ChartName.Text;
            }
            set
            {
                lblChartSettings_ChartName.Text = value;
            }
        }
        protected bool ChartSettingsPanelVisible
        {
            get
            {
                return _ChartSettingsPanelVisible;
            }
            // Application.DoEvents pumps pending window messages so the panel repaints at once; it
            // can also run other queued event handlers before the setter returns.
            set
            {
                _ChartSettingsPanelVisible = value;
                if (_ChartSettingsPanelVisible)
                {
                    pnlChartSettings.Show();
                }
                else
                {
                    pnlChartSettings.Hide();
                }
                Application.DoEvents();
            }
        }
        public ChartSettings DefaultChartSettings
        {
            get
            {
                return _DefaultChartSettings;
            }
            // Both reset buttons follow this value because their click handlers deep-copy it
            // without a null check.
            set
            {
                _DefaultChartSettings = value;
                if (_DefaultChartSettings != null)
                {
                    btnChartSettings_Reset.Visible = true;
                    btnChartSettings_Reset.Enabled = true;
                    btnResetAll.Visible = true;
                    btnResetAll.Enabled = true;
                }
                else
                {
                    btnChartSettings_Reset.Visible = false;
                    btnChartSettings_Reset.Enabled = false;
                    btnResetAll.Visible = false;
                    btnResetAll.Enabled = false;
                }
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Builds the full Name of a chart node: the parent path from GetParentNodeName, then
        /// separator and name, or just name when there are no segments. Segments A and B with name
        /// C and ':' give A:B:C; no segments give C.
        /// </summary>
        public string GetNodeName(List<string> nodes, string name, char separator)
        {
            string parentNodeName = GetParentNodeName(nodes, NODE_NAME_SEPARATOR);
            if (parentNodeName == string.Empty)
            {
                return name;
            }
            else
            {
                return string.Format("{0}{1}{2}", parentNodeName, separator, name);
            }
        }
        /// <summary>
        /// Appends every segment followed by the separator, then drops the trailing one: A and B
        /// give A:B. An empty list gives string.Empty, which callers treat as the top level.
        /// </summary>
        public string GetParentNodeName(List<string> nodes, char separator)
        {
            if (nodes.Count <= 0)
            {
                return string.Empty;
            }
            else
            {
                StringBuilder builder = new StringBuilder();
                foreach (string node in nodes)
                {
                    builder.Append(string.Format("{0}{1}", node, separator));
                }
                builder.Remove(builder.Length - 1, 1);
                return builder.ToString();
            }
        }
        /// <summary>
        /// Returns one pair per level, from the root down: the segment itself, used as node Text,
        /// and the path up to it, used as node Name. Segments A and B give {A, A} and {B, A:B}; an
        /// empty list gives an empty result.
        /// </summary>
        public List<string[]> GetAllParentNodeNames(List<string> nodes, char separator)
        {
            List<string[]> allParentNodeNames = new List<string[]>();

            if (nodes.Count <= 0)
            {
                return allParentNodeNames;
            }
            else
            {
                StringBuilder builder = new StringBuilder();
                foreach (string node in nodes)
                {
                    builder.Append(string.Format("{0}{1}", node, separator));
                    // The path so far is the builder minus its trailing separator, taken without
                    // changing the builder so the next segment is appended after it.
                    string[] currNodeNames = { node, builder.ToString().Remove(builder.Length - 1, 1) };
                    allParentNodeNames.Add(currNodeNames);
                }
                builder.Remove(builder.Length - 1, 1);
                return allParentNodeNames;
            }
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Rebuilds the whole tree from the dictionary: each chart becomes a leaf whose Tag is its
        /// ChartInfo, so only chart nodes carry a Tag and parent nodes have Tag null. The parent is
        /// found by its full path anywhere in the tree, created level by level if missing, and used
        /// directly if exactly one match exists. BeginUpdate and EndUpdate keep the view from
        /// repainting for each added node.
        /// </summary>
        protected void LoadChartToChartSettingsMappingsIntoTreeView(TreeView toLoadInto, Dictionary<ChartInfo, ChartSettings> chartToChartSettingsMappings)
        {
            toLoadInto.BeginUpdate();
            toLoadInto.Nodes.Clear();

            foreach (KeyValuePair<ChartInfo, ChartSettings> pair in chartToChartSettingsMappings)
            {
                ChartInfo currChart = pair.Key;

                TreeNode currChartNode = new TreeNode(pair.Key.DisplayName);
                // Name is the full path plus display name, the key later given to Find to restore
                // selections.
                currChartNode.Name = GetNodeName(currChart.Nodes, currChart.DisplayName, NODE_NAME_SEPARATOR);
                currChartNode.Tag = pair.Key;

                string parentNodeName = GetParentNodeName(currChart.Nodes, NODE_NAME_SEPARATOR);
                // With no parent path there is nothing to look up (Find refuses an empty key), and
                // the chart goes at the top level.
                TreeNode[] parentNodes = (parentNodeName == string.Empty) ? new TreeNode[0] : toLoadInto.Nodes.Find(parentNodeName, true);
                if (parentNodes.Length == 0)
                {
                    // Create the parent nodes not in the tree yet, reusing the ancestors that are there
                    TreeNode currTreeNode = null;
                    List<string[]> allParentNodeNames = GetAllParentNodeNames(currChart.Nodes, NODE_NAME_SEPARATOR);
                    foreach (string[] nodeNames in allParentNodeNames)
                    {
                        // Each level is searched only among the children of the level above, by
                        // path Name, so an ancestor created by an earlier chart is reused and only
                        // the missing tail of the path is added. For segments A and B where A
                        // exists, A is reused and B is created under it.
                        TreeNode[] existingNodes = ((currTreeNode == null) ? toLoadInto.Nodes : currTreeNode.Nodes).Find(nodeNames[1], false);
                        if (existingNodes.Length > 0)
                        {
                            currTreeNode = existingNodes[0];
                            continue;
                        }
                        TreeNode newNode = new TreeNode(nodeNames[0]);
                        newNode.Name = nodeNames[1];
                        if (currTreeNode == null)
                        {
                            toLoadInto.Nodes.Add(newNode);
                        }
                        else
                        {
                            currTreeNode.Nodes.Add(newNode);
                        }
                        currTreeNode = newNode;
                    }

                    // All parent nodes have been created and added to the tree nodes currTreeNode stores the previous parent to add the node
                    // to
                    if (currTreeNode == null)
                    {
                        toLoadInto.Nodes.Add(currChartNode);
                    }
                    else
                    {
                        currTreeNode.Nodes.Add(currChartNode);
                    }
                }
                else if (parentNodes.Length == 1)
                {

                    parentNodes[0].Nodes.Add(currChartNode);
                }
                else
                {
                    throw new ArgumentException("The ChartToChartSettings mapping supplied has ChartInfo objects in it that create multiple " +
                        "identically named nodes.");
                }
            }

            toLoadInto.EndUpdate();
        }
        /// <summary>
        /// Depth-first search for the first node with no children, in tree order; returns true once
        /// one is selected so the recursive calls and the caller stop. An empty collection returns
        /// false and leaves the selection as it was.
        /// </summary>
        protected bool SelectFirstLeafNode(TreeView treeView, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count == 0)
                {
                    if (treeView.Nodes.Find(node.Name, true).Length > 0)
                    {
                        treeView.SelectedNode = node;
                        return true;
                    }
                }
                else if (SelectFirstLeafNode(treeView, node.Nodes))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Collects all descendants in pre-order, not including the node itself: for A with
        /// children B, which holds C, and D, it returns B, C, D. A node with no children gives an
        /// empty list.
        /// </summary>
        protected List<TreeNode> GetAllNodesUnderNode(TreeNode node)
        {
            List<TreeNode> allNodesUnderNode = new List<TreeNode>();
            foreach (TreeNode currNode in node.Nodes)
            {
                allNodesUnderNode.Add(currNode);
                allNodesUnderNode.AddRange(GetAllNodesUnderNode(currNode));
            }
            return allNodesUnderNode;
        }
        /// <summary>
        /// Only the price axis editor is attached and detached here; the thresholds editor's
        /// Changed handler is wired once in InitializeComponent and stays attached.
        /// </summary>
        protected void EnableChangedEventHandlers()
        {
            axisChartSettings_PriceAxis.Changed += new EventHandler(axisChartSettings_PriceAxis_Changed);
        }
        protected void DisableChangedEventHandlers()
        {
            axisChartSettings_PriceAxis.Changed -= new EventHandler(axisChartSettings_PriceAxis_Changed);
        }
        /// <summary>
        /// The axis handler is detached first so that, should the editor raise Changed while its
        /// settings are being set, no node is marked and no dictionary entry is overwritten. When
        /// chartSettings is null the method returns with the handler still detached, and the next
        /// non-null load attaches it again. A null part removes its tab and a present part brings
        /// its tab back.
        /// </summary>
        protected void LoadChartSettingsIntoDisplay(ChartSettings chartSettings)
        {
            DisableChangedEventHandlers();
            if (chartSettings == null)
            {
                ChartSettingsPanelVisible = false;
                return;
            }

            if (chartSettings.PriceAxis != null)
            {
                EnableTab(tabcChartSettings_ChartOptions, tabpChartSettings_PriceAxis);
                axisChartSettings_PriceAxis.AxisSettings = chartSettings.PriceAxis;
            }
            else
            {
                DisableTab(tabcChartSettings_ChartOptions, tabpChartSettings_PriceAxis);
            }

            if (chartSettings.PriceThresholdDisplayStatuses == null)
            {
                DisableTab(tabcChartSettings_ChartOptions, tabpDisplayedPriceThresholds);
            }
            else
            {
                EnableTab(tabcChartSettings_ChartOptions, tabpDisplayedPriceThresholds);
                // Uses whatever _PriceThresholds holds at this moment, null if PriceThresholds was
                // never set.
                displayedPriceThresholdsEditor.SetPriceThresholdsAndThresholdDisplayStatuses(_PriceThresholds, chartSettings.PriceThresholdDisplayStatuses);
            }

            ChartSettingsPanelVisible = true;
            EnableChangedEventHandlers();
        }
        /// <summary>
        /// Only Text is changed, never Name, so lookups by path still find the node after it is
        /// marked.
        /// </summary>
        protected void UpdateTreeNodeToIndicateEdit(TreeNode nodeToEdit)
        {
            if (!TreeNodeIndicatesEdit(nodeToEdit))
            {
                nodeToEdit.Text = EDITED_INDICATOR + nodeToEdit.Text;
            }
        }
        protected bool TreeNodeIndicatesEdit(TreeNode toCheck)
        {
            return toCheck.Text.StartsWith(EDITED_INDICATOR);
        }
        /// <summary>
        /// The pages' indexes are recorded before the first is removed so that EnableTab can put
        /// each back in the same place. For example, the price axis page records 0. The whole
        /// control is hidden once no pages remain.
        /// </summary>
        protected void DisableTab(TabControl tabControl, TabPage toDisable)
        {
            if (tabControl.TabPages.Contains(toDisable))
            {
                // Store the position of every page, before the first one is removed
                foreach (TabPage page in tabControl.TabPages)
                {
                    // Store in mappings if not already there
                    if (!_TabPageToOriginalPositionMappings.ContainsKey(page))
                    {
                        _TabPageToOriginalPositionMappings.Add(page, tabControl.TabPages.IndexOf(page));
                    }
                }

                // Remove tab
                tabControl.TabPages.Remove(toDisable);

                // Hide tab control if all its pages are disabled
                if (tabControl.TabPages.Count <= 0)
                {
                    tabControl.Visible = false;
                }
            }
        }
        /// <summary>
        /// A page with no recorded index is inserted at 0, any other after the shown pages that came
        /// before it. The tab control is made visible before the insert because DisableTab hides it
        /// when it is empty.
        /// </summary>
        protected void EnableTab(TabControl tabControl, TabPage toEnable)
        {
            if (!tabControl.TabPages.Contains(toEnable))
            {
                // Find original position: after each shown page that came before it
                int position = 0;
                if (_TabPageToOriginalPositionMappings.ContainsKey(toEnable))
                {
                    foreach (TabPage page in tabControl.TabPages)
                    {
                        // Counting shown pages whose recorded index is lower puts the page back in
                        // order: with the price axis page shown, recorded at 0, the thresholds
                        // page recorded at 1 gets position 1.
                        if (_TabPageToOriginalPositionMappings[page] < _TabPageToOriginalPositionMappings[toEnable])
                        {
                            position++;
                        }
                    }
                }

                // Show tab control if not visible
                tabControl.Visible = true;

                // Re-add page at its original index
                tabControl.TabPages.Insert(position, toEnable);
                tabControl.Invalidate(true);
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Applies the editor's axis to every selected chart node; parent nodes have no ChartInfo
        /// in Tag and are skipped. Each chart's settings are deep-copied and the copy replaces the
        /// entry, so the earlier settings object is not changed even if other charts hold it.
        /// </summary>
        private void axisChartSettings_PriceAxis_Changed(object sender, EventArgs e)
        {
            ArrayList selectedNodes = this.trevCharts.SelectedNodes;
            foreach (TreeNode node in selectedNodes)
            {
                ChartInfo chart = node.Tag as ChartInfo;
                if (chart != null)
                {
                    UpdateTreeNodeToIndicateEdit(node);
                    ChartSettings chartSettings = _ChartToChartSettingsMappings[chart].DeepCopy();
                    chartSettings.PriceAxis = axisChartSettings_PriceAxis.AxisSettings;
                    _ChartToChartSettingsMappings[chart] = chartSettings;
                }
            }
            
        }
        /// <summary>
        /// Same per-chart copy-and-replace as the axis handler, taking the threshold display
        /// statuses from the editor instead.
        /// </summary>
        private void displayedPriceThresholdsEditor_Changed(object sender, EventArgs e)
        {
            ArrayList selectedNodes = this.trevCharts.SelectedNodes;
            foreach (TreeNode node in selectedNodes)
            {
                ChartInfo chart = node.Tag as ChartInfo;
                if (chart != null)
                {
                    UpdateTreeNodeToIndicateEdit(node);
                    ChartSettings chartSettings = _ChartToChartSettingsMappings[chart].DeepCopy();
                    chartSettings.PriceThresholdDisplayStatuses = displayedPriceThresholdsEditor.PriceThresholdDisplayStatuses;
                    _ChartToChartSettingsMappings[chart] = chartSettings;
                }
            }
        }
        /// <summary>
        /// Selecting a parent node expands it and adds every node below it to the selection, so
        /// edits reach all charts in that group. The panel then shows the first selected chart's
        /// settings; with two or more charts selected the label says changes go to all of them.
        /// With no chart in the selection the panel is hidden and the label cleared.
        /// </summary>
        private void trevCharts_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (trevCharts.SelectedNode.Tag == null)
            {
                trevCharts.SelectedNode.ExpandAll();
                foreach (TreeNode node in this.GetAllNodesUnderNode(trevCharts.SelectedNode))
                {
                    trevCharts.SelectAdditionalNode(node);
                }
            }
            ArrayList selectedNodes = this.trevCharts.SelectedNodes;
            if (selectedNodes.Count <= 0)
            {
                LoadChartSettingsIntoDisplay(null);
                DisplayedChartName = string.Empty;
            }
            else if (selectedNodes.Count == 1)
            {
                // The cast lets a null Tag through as null, which leads to the hidden-panel branch
                // below.
                ChartInfo firstFoundChart = (ChartInfo)(selectedNodes[0] as TreeNode).Tag;
                if (firstFoundChart != null)
                {
                    ChartSettings currChartSettings = _ChartToChartSettingsMappings[firstFoundChart];
                    LoadChartSettingsIntoDisplay(currChartSettings);
                    DisplayedChartName = firstFoundChart.DisplayName;
                }
                else
                {
                    LoadChartSettingsIntoDisplay(null);
                    DisplayedChartName = string.Empty;
                }
            }
            else
            {
                // Counts charts in the selection, skipping parent nodes, and keeps the first in
                // selection order as the one whose settings are shown. For a parent with two chart
                // leaves selected, numChartsFound is 2 and the multiple-charts text is shown.
                int numChartsFound = 0;
                ChartInfo firstChartFound = null;
                {
                    foreach (TreeNode node in selectedNodes)
                    {
                        ChartInfo nodeChart = node.Tag as ChartInfo;
                        if (nodeChart != null)
                        {
                            ++numChartsFound;
                            if (firstChartFound == null)
                            {
                                firstChartFound = nodeChart;
                            }
                        }
                    }
                    if (firstChartFound == null)
                    {
                        LoadChartSettingsIntoDisplay(null);
                        DisplayedChartName = string.Empty;
                        return;
                    }
                    {
                        ChartSettings currChartSettings = _ChartToChartSettingsMappings[firstChartFound];
                        LoadChartSettingsIntoDisplay(currChartSettings);
                        if (numChartsFound >= 2)
                        {
                            DisplayedChartName = "Multiple Charts Selected. Changes will be applied to all selected charts.";
                        }
                        else
                        {
                            DisplayedChartName = firstChartFound.DisplayName;
                        }
                    }
                }
                
            }
        }
        /// <summary>
        /// Each selected chart gets its own deep copy of the defaults so a later edit to one chart
        /// cannot change another chart or the defaults. The panel then shows the default settings
        /// object itself.
        /// </summary>
        private void btnChartSettings_Reset_Click(object sender, EventArgs e)
        {
            ArrayList nodes = trevCharts.SelectedNodes;

            foreach (TreeNode node in nodes)
            {
                ChartInfo currChart = node.Tag as ChartInfo;
                if (currChart == null)
                {
                    continue;
                }
                UpdateTreeNodeToIndicateEdit(node);
                ChartSettings defaultSettingsForChart = _DefaultChartSettings.DeepCopy();
                _ChartToChartSettingsMappings[currChart] = defaultSettingsForChart;

            }

            LoadChartSettingsIntoDisplay(_DefaultChartSettings);

        }
        /// <summary>
        /// Gathers every node from each root down, so every chart in the tree is reset and marked
        /// as edited, selected or not.
        /// </summary>
        private void btnResetAll_Click(object sender, EventArgs e)
        {
            List<TreeNode> allNodes = new List<TreeNode>();
            foreach (TreeNode node in trevCharts.Nodes)
            {
                allNodes.Add(node);
                allNodes.AddRange(GetAllNodesUnderNode(node));
            }

            foreach (TreeNode node in allNodes)
            {
                ChartInfo currChart = node.Tag as ChartInfo;
                if (currChart == null)
                {
                    continue;
                }
                UpdateTreeNodeToIndicateEdit(node);
                ChartSettings defaultSettingsForChart = _DefaultChartSettings.DeepCopy();
                _ChartToChartSettingsMappings[currChart] = defaultSettingsForChart;

            }

            LoadChartSettingsIntoDisplay(_DefaultChartSettings);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer's component container when managed resources are being released,
        /// then lets the base control release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls and wires the handlers. The reset buttons start hidden and
        /// disabled until DefaultChartSettings is set, and the axis editor starts in Automatic mode
        /// with a range of 0 to 100, the value the four-int decimal constructor gives for {100, 0,
        /// 0, 0}.
        /// </summary>
        private void InitializeComponent()
        {
            AxisSettings axisSettings1 = new AxisSettings();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartSettingsEditor));
            this.tabcChartSettings_ChartOptions = new System.Windows.Forms.TabControl();
            this.tabpChartSettings_PriceAxis = new System.Windows.Forms.TabPage();
            this.axisChartSettings_PriceAxis = new AxisSettingsEditor();
            this.tabpDisplayedPriceThresholds = new System.Windows.Forms.TabPage();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.displayedPriceThresholdsEditor = new PriceThresholdDisplayStatusEditor();
            this.btnResetAll = new System.Windows.Forms.Button();
            this.btnChartSettings_Reset = new System.Windows.Forms.Button();
            this.pnlChartSettings = new System.Windows.Forms.Panel();
            this.lblChartSettings_ChartName = new System.Windows.Forms.Label();
            this.trevCharts = new MultiSelectTreeView();
            this.tabcChartSettings_ChartOptions.SuspendLayout();
            this.tabpChartSettings_PriceAxis.SuspendLayout();
            this.tabpDisplayedPriceThresholds.SuspendLayout();
            this.pnlChartSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabcChartSettings_ChartOptions
            // 
            this.tabcChartSettings_ChartOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabcChartSettings_ChartOptions.Controls.Add(this.tabpChartSettings_PriceAxis);
            this.tabcChartSettings_ChartOptions.Controls.Add(this.tabpDisplayedPriceThresholds);
            this.tabcChartSettings_ChartOptions.Location = new System.Drawing.Point(5, 30);
            this.tabcChartSettings_ChartOptions.Name = "tabcChartSettings_ChartOptions";
            this.tabcChartSettings_ChartOptions.SelectedIndex = 0;
            this.tabcChartSettings_ChartOptions.Size = new System.Drawing.Size(423, 236);
            this.tabcChartSettings_ChartOptions.TabIndex = 7;
            // 
            // tabpChartSettings_PriceAxis
            // 
            this.tabpChartSettings_PriceAxis.Controls.Add(this.axisChartSettings_PriceAxis);
            this.tabpChartSettings_PriceAxis.Location = new System.Drawing.Point(4, 22);
            this.tabpChartSettings_PriceAxis.Name = "tabpChartSettings_PriceAxis";
            this.tabpChartSettings_PriceAxis.Padding = new System.Windows.Forms.Padding(3);
            this.tabpChartSettings_PriceAxis.Size = new System.Drawing.Size(415, 210);
            this.tabpChartSettings_PriceAxis.TabIndex = 0;
            this.tabpChartSettings_PriceAxis.Text = "Price Axis";
            this.tabpChartSettings_PriceAxis.UseVisualStyleBackColor = true;
            // 
            // axisChartSettings_PriceAxis
            // 
            this.axisChartSettings_PriceAxis.AxisMode = ChartAxisMode.Automatic;
            axisSettings1.Max = new decimal(new int[] {
            100,
            0,
            0,
            0});
            axisSettings1.Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            axisSettings1.Mode = ChartAxisMode.Automatic;
            this.axisChartSettings_PriceAxis.AxisSettings = axisSettings1;
            this.axisChartSettings_PriceAxis.Location = new System.Drawing.Point(6, 6);
            this.axisChartSettings_PriceAxis.MaxAxisValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.axisChartSettings_PriceAxis.MinAxisValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.axisChartSettings_PriceAxis.Name = "axisChartSettings_PriceAxis";
            this.axisChartSettings_PriceAxis.Size = new System.Drawing.Size(141, 101);
            this.axisChartSettings_PriceAxis.TabIndex = 0;
            // 
            // tabpDisplayedPriceThresholds
            // 
            this.tabpDisplayedPriceThresholds.Controls.Add(this.lblInstructions);
            this.tabpDisplayedPriceThresholds.Controls.Add(this.displayedPriceThresholdsEditor);
            this.tabpDisplayedPriceThresholds.Location = new System.Drawing.Point(4, 22);
            this.tabpDisplayedPriceThresholds.Name = "tabpDisplayedPriceThresholds";
            this.tabpDisplayedPriceThresholds.Size = new System.Drawing.Size(415, 210);
            this.tabpDisplayedPriceThresholds.TabIndex = 1;
            this.tabpDisplayedPriceThresholds.Text = "Displayed Price Thresholds";
            this.tabpDisplayedPriceThresholds.UseVisualStyleBackColor = true;
            // 
            // lblInstructions
            // 
            this.lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Location = new System.Drawing.Point(3, 181);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(407, 26);
            this.lblInstructions.TabIndex = 1;
            this.lblInstructions.Text = "Checking a Price Threshold here displays that threshold on the selected chart(s).\r\nUse the \"Price Thresholds\" tab to create new thresholds that can then be used here.";
            // 
            // displayedPriceThresholdsEditor
            // 
            this.displayedPriceThresholdsEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.displayedPriceThresholdsEditor.Location = new System.Drawing.Point(0, 0);
            this.displayedPriceThresholdsEditor.Name = "displayedPriceThresholdsEditor";
            this.displayedPriceThresholdsEditor.Padding = new System.Windows.Forms.Padding(2);
            this.displayedPriceThresholdsEditor.Size = new System.Drawing.Size(412, 179);
            this.displayedPriceThresholdsEditor.TabIndex = 0;
            this.displayedPriceThresholdsEditor.Changed += new System.EventHandler(this.displayedPriceThresholdsEditor_Changed);
            // 
            // btnResetAll
            // 
            this.btnResetAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnResetAll.Enabled = false;
            this.btnResetAll.Location = new System.Drawing.Point(3, 275);
            this.btnResetAll.Name = "btnResetAll";
            this.btnResetAll.Size = new System.Drawing.Size(120, 23);
            this.btnResetAll.TabIndex = 9;
            this.btnResetAll.Text = "Reset All to Default";
            this.btnResetAll.UseVisualStyleBackColor = true;
            this.btnResetAll.Visible = false;
            this.btnResetAll.Click += new System.EventHandler(this.btnResetAll_Click);
            // 
            // btnChartSettings_Reset
            // 
            this.btnChartSettings_Reset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChartSettings_Reset.Enabled = false;
            this.btnChartSettings_Reset.Location = new System.Drawing.Point(281, 269);
            this.btnChartSettings_Reset.Name = "btnChartSettings_Reset";
            this.btnChartSettings_Reset.Size = new System.Drawing.Size(147, 23);
            this.btnChartSettings_Reset.TabIndex = 8;
            this.btnChartSettings_Reset.Text = "Reset Selected to Default";
            this.btnChartSettings_Reset.UseVisualStyleBackColor = true;
            this.btnChartSettings_Reset.Visible = false;
            this.btnChartSettings_Reset.Click += new System.EventHandler(this.btnChartSettings_Reset_Click);
            // 
            // pnlChartSettings
            // 
            this.pnlChartSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlChartSettings.Controls.Add(this.lblChartSettings_ChartName);
            this.pnlChartSettings.Controls.Add(this.tabcChartSettings_ChartOptions);
            this.pnlChartSettings.Controls.Add(this.btnChartSettings_Reset);
            this.pnlChartSettings.Location = new System.Drawing.Point(130, 3);
            this.pnlChartSettings.Name = "pnlChartSettings";
            this.pnlChartSettings.Size = new System.Drawing.Size(431, 295);
            this.pnlChartSettings.TabIndex = 10;
            // 
            // lblChartSettings_ChartName
            // 
            this.lblChartSettings_ChartName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblChartSettings_ChartName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChartSettings_ChartName.Location = new System.Drawing.Point(6, 5);
            this.lblChartSettings_ChartName.Name = "lblChartSettings_ChartName";
            this.lblChartSettings_ChartName.Size = new System.Drawing.Size(422, 18);
            this.lblChartSettings_ChartName.TabIndex = 9;
            this.lblChartSettings_ChartName.Text = "Chart Name";
            // 
            // trevCharts
            // 
            this.trevCharts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.trevCharts.HideSelection = false;
            this.trevCharts.Location = new System.Drawing.Point(3, 3);
            this.trevCharts.Name = "trevCharts";
            this.trevCharts.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("trevCharts.SelectedNodes")));
            this.trevCharts.Size = new System.Drawing.Size(121, 266);
            this.trevCharts.TabIndex = 11;
            this.trevCharts.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trevCharts_AfterSelect);
            // 
            // ChartSettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trevCharts);
            this.Controls.Add(this.pnlChartSettings);
            this.Controls.Add(this.btnResetAll);
            this.MinimumSize = new System.Drawing.Size(355, 264);
            this.Name = "ChartSettingsEditor";
            this.Size = new System.Drawing.Size(564, 301);
            this.tabcChartSettings_ChartOptions.ResumeLayout(false);
            this.tabpChartSettings_PriceAxis.ResumeLayout(false);
            this.tabpDisplayedPriceThresholds.ResumeLayout(false);
            this.tabpDisplayedPriceThresholds.PerformLayout();
            this.pnlChartSettings.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
