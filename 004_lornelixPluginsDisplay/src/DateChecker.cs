/*
 * Keeps a date for one configured checker and raises DateChanged when a newly obtained date
 * differs from the held one by more than a millisecond. Turning EnableChecking on registers a
 * thread-pool wait with the configured interval, so CheckForNewMaxDate runs repeatedly on pool
 * threads and DateChanged handlers are raised there too. Each run takes the current period
 * boundary from the system clock when a local period is configured, or otherwise reads a single
 * value through AppData. Every new date passes through UpdateDate.
 */
namespace lornelix.Plugins.Display
{
    using System;
    using System.Threading;
    using System.Globalization;
    using System.Data;
    using lornelix.Data.DataAccess;
    using Serilog;

    public class DateChecker
    {
        /// <summary>
        /// When non-zero, dates come from the clock in periods of this many seconds instead of from
        /// stored data.
        /// </summary>
        private int _LocalPeriodSeconds;
        private int _PeriodShiftSeconds;
        private int _UTCOffSetMinutes;
        private bool _UsePeriodStart;
        private string _DataTypeId;
        private string _Id;
        private System.TimeSpan checkingInterval;
        private DateTime _Date;
        /// <summary>
        /// Null while checking is off; EnableChecking reports whether this is set.
        /// </summary>
        private RegisteredWaitHandle checkingRegisteredHandle;
        private AutoResetEvent checkingWaitEvent;
        private string _Format;
        private readonly ILogger _logger = Log.ForContext<DateChecker>();

        public DateChecker(DisplayPluginConfig.DateCheckersRow configRow)
        {
            _Date = DateTime.MinValue;

            // Created signalled, so the first check runs as soon as checking is enabled rather
            // than after a full interval.
            this.checkingWaitEvent = new AutoResetEvent(true);
            this.checkingRegisteredHandle = null;
            this.EnableChecking = false;

            _Id = configRow.Id;
            // Null config values fall back to a 30-second interval, no period, shift or offset,
            // and period start.
            this.checkingInterval = (configRow.IsCheckingIntervalSecondsNull() ? new TimeSpan(0,0,0,30) : new TimeSpan(0,0,0, configRow.CheckingIntervalSeconds));
            _LocalPeriodSeconds = (configRow.IsLocalPeriodSecondsNull() ? 0 : configRow.LocalPeriodSeconds);
            _PeriodShiftSeconds = (configRow.IsPeriodShiftSecondsNull() ? 0 : configRow.PeriodShiftSeconds);
            _UTCOffSetMinutes = (configRow.IsUTCOffSetMinutesNull() ? 0 : configRow.UTCOffSetMinutes);
            _UsePeriodStart = (configRow.IsUsePeriodStartNull() ? true : configRow.UsePeriodStart);
            _DataTypeId = (configRow.IsDataTypeIdNull() ? String.Empty : configRow.DataTypeId);
            // Without an explicit format, the format given for the data type is used.
            _Format = (configRow.IsFormatNull() ? AppData.GetSingleValueDataTypeFormat(_DataTypeId) : configRow.Format);
        }

        public string Id { get { return _Id; } }
        public string Format { get { return _Format; } }
        public DateTime Date { get { return _Date; } }

        public event EventHandler DateChanged;
        protected void OnDateChanged(EventArgs e)
        {
            if (this.DateChanged != null)
            {
                this.DateChanged(this, e);
            }
        }

        private void UpdateDate(DateTime newDate)
        {
                // Duration makes the difference absolute; since _Date starts at MinValue, the
                // first real date normally differs and fires the event.
                TimeSpan diff =  _Date.Subtract(newDate).Duration();
                if (diff.Ticks > TimeSpan.TicksPerMillisecond)
                {
                   _Date = newDate;
                    OnDateChanged(EventArgs.Empty);
                }
        }


        public bool EnableChecking
        {
            get
            {
                return (this.checkingRegisteredHandle != null);
            }
            set
            {
                if (value == true)
                {
                    if (this.checkingRegisteredHandle == null)
                    {
                        this.checkingRegisteredHandle = ThreadPool.RegisterWaitForSingleObject(checkingWaitEvent, CheckForNewMaxDate, null, this.checkingInterval, false);
                    }
                }
                else
                {
                    if (this.checkingRegisteredHandle != null)
                    {
                        // Unregister signals this event once any running callback has finished, so
                        // waiting here means no check is still in progress when the setter
                        // returns.
                        AutoResetEvent waitEvent = new AutoResetEvent(false);
                        this.checkingRegisteredHandle.Unregister(waitEvent);
                        waitEvent.WaitOne();
                        waitEvent.Close();
                        this.checkingRegisteredHandle = null;
                    }
                }
            }
        }


        private void CheckForNewMaxDate(object state, bool timedOut)
        {
            try
            {
                if (_LocalPeriodSeconds != 0)
                {
                    this.UpdateDate(GetCurrentLocalPeriod());
                }
                else
                { 
                    DataTable result = new DataTable { Locale = CultureInfo.InvariantCulture };
                    AppData.ReadSingleValueData(_DataTypeId, result); 

                    // An empty result or a null value leaves the held date unchanged.
                    if ((result.Rows.Count != 0) && (!result.Rows[0].IsNull("SingleValue")))
                    {
                        this.UpdateDate((DateTime)result.Rows[0]["SingleValue"]);
                    }
                }
            }
            catch (Exception ex)
            {

                // Errors are logged and swallowed so the registered wait keeps running later
                // checks.
                _logger.Error(ex,"Error when checking for new MaxDate : {DateCheckerId}",Id);
            }
        }

        /// <summary>
        /// Moves the current time to a period boundary: with a 900-second period at 10:07:30, time
        /// of day is 36450 seconds and the remainder 450, so the start gives 10:00:00 and the end
        /// 10:15:00, each then moved by the shift seconds.
        /// </summary>
        private DateTime GetCurrentLocalPeriod()
        {
            Int32 SystemSeconds;
            Int32 PeriodSeconds;
            Int32 PeriodAdjustmentSeconds;
            DateTime Result;

            // Get the current date
            if (_UTCOffSetMinutes == 0)
            {
                Result = DateTime.Now;
            }
            else
            {
                // With an offset, periods are cut on UTC time of day and the offset is added only
                // at the end.
                Result = DateTime.UtcNow;
            }

            // Remove any milliseconds (SQL data is in seconds)
            Result = Result.AddMilliseconds(-Result.Millisecond);

            // Extract the time of day in seconds
            SystemSeconds = Result.Second + Result.Minute * 60 + Result.Hour * 60 * 60;

            // Work out the required period for the current time
            PeriodSeconds = decimal.ToInt32(decimal.Remainder(SystemSeconds, _LocalPeriodSeconds));

            // Work out the amount of adjustment required to the export date
            if (_UsePeriodStart)
            {
                PeriodAdjustmentSeconds = -PeriodSeconds + _PeriodShiftSeconds; // Is always 0 or negative to give start of period
            }
            else
            {
                PeriodAdjustmentSeconds = _LocalPeriodSeconds - PeriodSeconds + _PeriodShiftSeconds; // Is always 0 or positive to give end of period
            }


            // Adjust the system time accordingly
            Result = Result.AddSeconds(PeriodAdjustmentSeconds);

            // IF the date is expressed in UTC then adjust to local time
            if (_UTCOffSetMinutes != 0)
            {
                // For example, an offset of 60 turns a UTC period start of 10:00:00 into 11:00:00.
                Result = Result.AddMinutes(_UTCOffSetMinutes);
            }
            return Result;
        }
    }
}
