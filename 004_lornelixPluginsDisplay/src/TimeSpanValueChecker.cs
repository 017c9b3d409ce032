namespace lornelix.Plugins.Display
{
    using System;
    using System.Data;
    using System.Globalization;
    using lornelix.Data.DataAccess;
    using Serilog;

    /// <summary>
    /// Keeps the values of one data type over a window around the date of its DateCheckers.
    /// Whenever one of them reports a new date, the window [date + StartOffsetMinutes,
    /// date + EndOffsetMinutes] (defaults -1440 and 0), taking the latest of their dates, is read
    /// again into CurrentDataTable (XValue, YValue; always the same table, oldest row first) and
    /// CurrentDataChanged is raised, on the DateChecker's thread.
    /// Index 0 is the latest row, 1 the one before, and so on.
    /// </summary>
    public class TimeSpanValueChecker
    {
        private const int DefaultStartOffsetMinutes = -1440;
        private const int DefaultEndOffsetMinutes = 0;

        private string _Id;
        private string _DataTypeId;
        private string _Format;
        private int _StartOffsetMinutes;
        private int _EndOffsetMinutes;
        private DateChecker[] _DateCheckers;
        private DataTable _CurrentDataTable;
        private bool _EnableChecking;
        private static readonly ILogger _logger = Log.ForContext<TimeSpanValueChecker>();

        public TimeSpanValueChecker(DisplayPluginConfig.TimeSpanValueCheckersRow configRow, DateChecker[] dateCheckers)
        {
            _Id = configRow.Id;
            _DataTypeId = configRow.DataTypeId;
            _StartOffsetMinutes = configRow.IsStartOffsetMinutesNull() ? DefaultStartOffsetMinutes : configRow.StartOffsetMinutes;
            _EndOffsetMinutes = configRow.IsEndOffsetMinutesNull() ? DefaultEndOffsetMinutes : configRow.EndOffsetMinutes;
            _Format = configRow.IsFormatNull() ? AppData.GetTimeSpanValueDataTypeFormat(_DataTypeId) : configRow.Format;
            _DateCheckers = dateCheckers ?? new DateChecker[0];

            _CurrentDataTable = new DataTable("CurrentData") { Locale = CultureInfo.InvariantCulture };
            _CurrentDataTable.Columns.Add("XValue", typeof(DateTime));
            _CurrentDataTable.Columns.Add("YValue", typeof(double));

            this.EnableChecking = true;
        }

        public string Id { get { return _Id; } }
        public string Format { get { return _Format; } }
        public DataTable CurrentDataTable { get { return _CurrentDataTable; } }

        public event EventHandler CurrentDataChanged;
        protected void OnCurrentDataChanged(EventArgs e)
        {
            if (this.CurrentDataChanged != null)
            {
                this.CurrentDataChanged(this, e);
            }
        }

        /// <summary>
        /// True while it follows its DateCheckers. Turning it on again reads at once when a
        /// DateChecker already has a date.
        /// </summary>
        public bool EnableChecking
        {
            get { return _EnableChecking; }
            set
            {
                if (value == _EnableChecking)
                    return;
                _EnableChecking = value;
                foreach (DateChecker dateChecker in _DateCheckers)
                {
                    if (value)
                        dateChecker.DateChanged += new EventHandler(dateChecker_DateChanged);
                    else
                        dateChecker.DateChanged -= new EventHandler(dateChecker_DateChanged);
                }
                if (value && LatestDate() != DateTime.MinValue)
                    dateChecker_DateChanged(this, EventArgs.Empty);
            }
        }

        private DateTime LatestDate()
        {
            DateTime latest = DateTime.MinValue;
            foreach (DateChecker dateChecker in _DateCheckers)
            {
                if (dateChecker.Date > latest)
                    latest = dateChecker.Date;
            }
            return latest;
        }

        private void dateChecker_DateChanged(object sender, EventArgs e)
        {
            try
            {
                DateTime date = LatestDate();
                DataTable data = new DataTable { Locale = CultureInfo.InvariantCulture };
                AppData.ReadTimeSpanValueData(_DataTypeId, data, date.AddMinutes(_StartOffsetMinutes), date.AddMinutes(_EndOffsetMinutes));

                lock (_CurrentDataTable)
                {
                    _CurrentDataTable.Clear();
                    foreach (DataRow row in data.Select(string.Empty, "XValue ASC"))
                    {
                        _CurrentDataTable.Rows.Add(row["XValue"], row.IsNull("YValue") ? (object)DBNull.Value : Convert.ToDouble(row["YValue"], CultureInfo.InvariantCulture));
                    }
                    _CurrentDataTable.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed like the DateChecker's own errors; the old data is kept.
                _logger.Error(ex, "Error when reading time span values : {TimeSpanValueCheckerId}", Id);
                return;
            }
            OnCurrentDataChanged(EventArgs.Empty);
        }

        public double getCurrentValue()
        {
            return getCurrentValue(0);
        }

        /// <summary>
        /// The value index rows before the latest, or NaN when there is no such row or it has no value.
        /// </summary>
        public double getCurrentValue(int index)
        {
            lock (_CurrentDataTable)
            {
                DataRow row = RowAt(index);
                return (row == null || row.IsNull("YValue")) ? double.NaN : (double)row["YValue"];
            }
        }

        /// <summary>
        /// The time index rows before the latest, or DateTime.MinValue when there is no such row.
        /// </summary>
        public DateTime getCurrentTime(int index)
        {
            lock (_CurrentDataTable)
            {
                DataRow row = RowAt(index);
                return row == null ? DateTime.MinValue : (DateTime)row["XValue"];
            }
        }

        /// <summary>
        /// The value at the given time, or NaN when there is none.
        /// </summary>
        internal double getValueAt(DateTime time)
        {
            lock (_CurrentDataTable)
            {
                foreach (DataRow row in _CurrentDataTable.Rows)
                {
                    if ((DateTime)row["XValue"] == time)
                        return row.IsNull("YValue") ? double.NaN : (double)row["YValue"];
                }
            }
            return double.NaN;
        }

        private DataRow RowAt(int index)
        {
            int position = _CurrentDataTable.Rows.Count - 1 - index;
            if (index < 0 || position < 0)
                return null;
            return _CurrentDataTable.Rows[position];
        }
    }
}
