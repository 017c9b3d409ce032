namespace lornelix.Plugins.Display
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// A label showing the combined value of several TimeSpanValueCheckers: each checker's value
    /// is added, or subtracted where its subtract flag is set, at the latest time for which every
    /// checker has a value ("No Data" when there is none). The format is the row's Format, else
    /// the first checker's. A DateChecker's new date is shown in its own format instead. With a
    /// colour scale the background follows the value and the fore colour is inverted on dark
    /// backgrounds, as in MapLabel.
    /// </summary>
    public class SynchLabel : System.Windows.Forms.Label
    {
        private TimeSpanValueChecker[] _TimeSpanValueCheckers;
        private bool[] _Subtract;
        private string _Format = string.Empty;
        private IColourGetter _GetterToUse;
        private double _ScaleValue = double.NaN;
        private Color _OriginalBackColor;
        private bool _foreColourSwapped = false;

        public SynchLabel(DisplayPluginConfig.SynchLabelsRow synchLabelRow, TimeSpanValueChecker[] timeSpanValueCheckers, DateChecker[] dateCheckers, bool[] subtract, IColourGetter getterToUse)
        {
            this.AutoSize = false;
            this.TextAlign = ContentAlignment.MiddleCenter;

            if (synchLabelRow != null && !synchLabelRow.IsFormatNull())
                _Format = synchLabelRow.Format;

            _TimeSpanValueCheckers = timeSpanValueCheckers ?? new TimeSpanValueChecker[0];
            _Subtract = subtract ?? new bool[0];
            foreach (TimeSpanValueChecker timeSpanValueChecker in _TimeSpanValueCheckers)
                timeSpanValueChecker.CurrentDataChanged += new EventHandler(threadSafe_timeSpanValueChecker_CurrentDataChanged);

            if (dateCheckers != null)
            {
                foreach (DateChecker dateChecker in dateCheckers)
                    dateChecker.DateChanged += new EventHandler(threadSafe_dateChecker_DateChanged);
            }

            _GetterToUse = getterToUse;
            if (_GetterToUse != null)
                _GetterToUse.Changed += new EventHandler(GetterToUse_Changed);
        }

        /// <summary>
        /// The combined value at the latest time every checker has a value for; NaN if there is none.
        /// </summary>
        private double GetSynchronisedValue()
        {
            if (_TimeSpanValueCheckers.Length == 0)
                return double.NaN;

            DataTable firstTable = _TimeSpanValueCheckers[0].CurrentDataTable;
            DataRow[] latestFirst;
            lock (firstTable)
            {
                latestFirst = firstTable.Select(string.Empty, "XValue DESC");
            }
            foreach (DataRow row in latestFirst)
            {
                DateTime time = (DateTime)row["XValue"];
                double total = 0;
                for (int i = 0; i < _TimeSpanValueCheckers.Length; i++)
                {
                    double value = _TimeSpanValueCheckers[i].getValueAt(time);
                    if (double.IsNaN(value))
                    {
                        total = double.NaN;
                        break;
                    }
                    total += (i < _Subtract.Length && _Subtract[i]) ? -value : value;
                }
                if (!double.IsNaN(total))
                    return total;
            }
            return double.NaN;
        }

        private void timeSpanValueChecker_CurrentDataChanged(object sender, EventArgs e)
        {
            double value = GetSynchronisedValue();
            if (double.IsNaN(value))
            {
                SetValue("No Data", value);
            }
            else
            {
                string formatToUse = _Format.Length == 0 ? _TimeSpanValueCheckers[0].Format : _Format;
                SetValue(value.ToString(formatToUse, CultureInfo.CurrentCulture), value);
            }
        }

        private void threadSafe_timeSpanValueChecker_CurrentDataChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(this.timeSpanValueChecker_CurrentDataChanged), new object[] { sender, e });
                return;
            }
            this.timeSpanValueChecker_CurrentDataChanged(sender, e);
        }

        private void dateChecker_DateChanged(object sender, EventArgs e)
        {
            DateChecker dateChecker = (DateChecker)sender;
            SetValue(dateChecker.Date.ToString(dateChecker.Format, CultureInfo.CurrentCulture), double.NaN);
        }

        private void threadSafe_dateChecker_DateChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(this.dateChecker_DateChanged), new object[] { sender, e });
                return;
            }
            this.dateChecker_DateChanged(sender, e);
        }

        private void GetterToUse_Changed(object sender, EventArgs e)
        {
            SetBackColour();
        }

        private void SetValue(string textValue, double scaleValue)
        {
            this._ScaleValue = scaleValue;
            this.Text = textValue;
            SetBackColour();
        }

        private void SetBackColour()
        {
            if (this._GetterToUse == null)
                return;

            if (!double.IsNaN(this._ScaleValue))
            {
                if (this._OriginalBackColor.IsEmpty)
                    this._OriginalBackColor = this.BackColor;
                this.BackColor = this._GetterToUse.GetColour(this._ScaleValue);
            }
            else if (!this._OriginalBackColor.IsEmpty)
            {
                this.BackColor = this._OriginalBackColor;
            }

            Color backColor = this.BackColor;
            if (backColor.R == 0 && backColor.G == 0 && backColor.B == 0)
                return;
            // Same weighted brightness as MapLabel: the fore colour is inverted once on a dark background.
            bool dark = (backColor.R + (0.7 * backColor.B) + backColor.G) < 350;
            if (dark != _foreColourSwapped)
            {
                ForeColor = Color.FromArgb(255 - ForeColor.R, 255 - ForeColor.G, 255 - ForeColor.B);
                _foreColourSwapped = dark;
            }
        }
    }
}
