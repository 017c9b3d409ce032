namespace lornelix.Plugins.Display
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// A Panel that tiles its child controls, in their Controls order, row by row in a grid of
    /// Columns x Rows equal cells filling its client area. With AutoArrange the grid is chosen
    /// from the number of children (as square as it goes, wider than tall). Docked children are
    /// left to the Panel.
    /// </summary>
    public class TiledPanel : Panel
    {
        private bool _AutoArrange;
        private int _Columns;
        private int _Rows;

        public TiledPanel(DisplayPluginConfig.TiledPanelsRow tiledPanelRow)
        {
            _AutoArrange = tiledPanelRow.AutoArrange;
            _Columns = tiledPanelRow.Columns;
            _Rows = tiledPanelRow.Rows;
        }

        public bool AutoArrange
        {
            get { return _AutoArrange; }
            set { _AutoArrange = value; PerformLayout(); }
        }

        public int Columns
        {
            get { return _Columns; }
            set { _Columns = value; PerformLayout(); }
        }

        public int Rows
        {
            get { return _Rows; }
            set { _Rows = value; PerformLayout(); }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            int count = 0;
            foreach (Control child in Controls)
                if (child.Dock == DockStyle.None)
                    count++;

            int columns = _Columns;
            int rows = _Rows;
            if (_AutoArrange)
            {
                columns = (int)Math.Ceiling(Math.Sqrt(count));
                rows = columns == 0 ? 0 : (int)Math.Ceiling(count / (double)columns);
            }
            if (count == 0 || columns < 1 || rows < 1)
                return;

            int cellWidth = ClientSize.Width / columns;
            int cellHeight = ClientSize.Height / rows;
            int index = 0;
            foreach (Control child in Controls)
            {
                if (child.Dock != DockStyle.None)
                    continue;
                // Children beyond the grid are placed in further rows below it.
                child.SetBounds((index % columns) * cellWidth, (index / columns) * cellHeight, cellWidth, cellHeight);
                index++;
            }
        }
    }
}
