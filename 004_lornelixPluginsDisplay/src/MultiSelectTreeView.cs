namespace lornelix.Plugins.Display
{
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A TreeView whose selection can hold several nodes. Selecting a node (by click or through
    /// SelectedNode) makes it the only selected node, unless Ctrl is held, which adds it.
    /// SelectAdditionalNode adds a node from code. Selected nodes are shown highlighted.
    /// </summary>
    public class MultiSelectTreeView : TreeView
    {
        private ArrayList _SelectedNodes = new ArrayList();

        public ArrayList SelectedNodes
        {
            get { return _SelectedNodes; }
            set
            {
                foreach (TreeNode node in _SelectedNodes)
                    HighlightNode(node, false);
                _SelectedNodes = value ?? new ArrayList();
                foreach (TreeNode node in _SelectedNodes)
                    HighlightNode(node, true);
            }
        }

        public void SelectAdditionalNode(TreeNode node)
        {
            if (!_SelectedNodes.Contains(node))
            {
                _SelectedNodes.Add(node);
                HighlightNode(node, true);
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            // The selection is settled before AfterSelect subscribers run, so they see it.
            if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
            {
                foreach (TreeNode node in _SelectedNodes)
                    HighlightNode(node, false);
                _SelectedNodes.Clear();
            }
            if (e.Node != null)
                SelectAdditionalNode(e.Node);
            base.OnAfterSelect(e);
        }

        private static void HighlightNode(TreeNode node, bool selected)
        {
            node.BackColor = selected ? SystemColors.Highlight : Color.Empty;
            node.ForeColor = selected ? SystemColors.HighlightText : Color.Empty;
        }
    }
}
