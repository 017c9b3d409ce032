/*
 * Shows market notices in a user control that lives on a tab page. It polls for notices from the
 * last seven days on a thread-pool thread, lists them, shows the selected one as formatted rich
 * text, and filters the list by words and issue dates. The poll holds a lock on the shared
 * marketNoticeData and posts LoadData and StartAlert to the UI thread through a hidden control, so
 * list updates and tab-title flashing happen on the UI thread. Search runs on the UI thread:
 * GetSearchCriteria, then FindMarketNotices, then LoadData, which rebuilds the list whose item
 * tags feed DisplayNotice.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using lornelix.Plugins;
using LorneLix.Data.DatabaseAccess;
using System.Data;
using Serilog;

namespace lornelix.Plugins.MarketNotices
{
    public partial class MarketNoticesPlugin_Interface : UserControl, IClientPlugin_Interface
    {
        /// <summary>
        /// Serilog logger tagged with this type; the UI event handlers log caught exceptions here,
        /// while the background poll writes them to the console instead.
        /// </summary>
        private readonly Serilog.ILogger _logger = Serilog.Log.ForContext<MarketNoticesPlugin_Interface>();

        public MarketNoticesPlugin_Interface()
        {
            // Must run first, because the handlers wired below attach to controls that
            // InitializeComponent creates.
            InitializeComponent();

            // Wire up the event handlers.
            notices_ListView.SelectedIndexChanged += new EventHandler(notices_ListView_SelectedIndexChanged);
            notices_ListView.ColumnClick += new ColumnClickEventHandler(notices_ListView_ColumnClick);
            notice_RichTextBox.LinkClicked += new LinkClickedEventHandler(notice_RichTextBox_LinkClicked);

            // The timer for flashing.
            alertTimer = new System.Windows.Forms.Timer();
            alertTimer.Tick += new EventHandler(alertTimer_Tick);
            alertTimer.Interval = MarketNoticesPlugin_Interface.INTERVAL_ALERT_TIMER;

            // The data object.
            marketNoticeData = new MarketNoticeData();

            // The poll marshals to the UI thread through this control's handle, made here on the
            // UI thread, so it works also while the tab has never been shown (no handle of ours).
            uiThreadControl = new Control();
            // CreateControl forces the window handle to exist now, on the constructing thread,
            // which InvokeRequired and BeginInvoke need later. Adding it to components means the
            // designer Dispose disposes it with the rest.
            uiThreadControl.CreateControl();
            components.Add(uiThreadControl);

            // Configure the checking for new data.
            checkingWaitEvent = new AutoResetEvent(true);
            // Null means no poll is registered, which is what EnableChecking reads as "off".
            checkingRegisteredHandle = null;
            // Thirty seconds between polls.
            checkingInterval = new TimeSpan(0, 0, 0, 30);
            // Registers the poll at once; because the wait event starts signalled, the first check
            // runs straight away rather than after thirty seconds.
            EnableChecking = true;

            // Start with the Advanced Panel hidden.
            AdvancedShowing = false;
        }

        #region Properties
        private IClientPlugin _ParentPlugin;
        /// <summary>
        /// The host plugin; StopAlert reads its Name to restore the tab title, so it must be set
        /// before any alert is stopped.
        /// </summary>
        public IClientPlugin ParentPlugin
        {
            get { return _ParentPlugin; }
            set { _ParentPlugin = value; }
        }

        /// <summary>
        /// Turning checking on registers a repeating pool wait on checkingWaitEvent; turning it off
        /// unregisters it and blocks until any running callback has finished. Setting true when
        /// already on, or false when already off, does nothing.
        /// </summary>
        public bool EnableChecking
        {
            set
            {
                if (value)
                {
                    if (checkingRegisteredHandle == null)
                    {
                        // executeOnlyOnce is false, so after each timeout the wait re-arms and
                        // CheckForNewData runs again every checkingInterval until unregistered.
                        checkingRegisteredHandle = ThreadPool.RegisterWaitForSingleObject(checkingWaitEvent,
                            new WaitOrTimerCallback(CheckForNewData), null,
                            checkingInterval, false);
                    }
                }
                else
                {
                    if (checkingRegisteredHandle != null)
                    {
                        AutoResetEvent unregisterAwaiter = new AutoResetEvent(false);
                        // Unregister signals unregisterAwaiter once any callback still running has
                        // completed, so the WaitOne below blocks until the pool is done with
                        // CheckForNewData.
                        checkingRegisteredHandle.Unregister(unregisterAwaiter);
                        unregisterAwaiter.WaitOne();
                        checkingRegisteredHandle = null;
                    }
                }
            }
            get
            {
                return checkingRegisteredHandle != null;
            }
        }

        /// <summary>
        /// Showing or hiding the date-range panel also resizes the search area and resets both date
        /// pickers to span the earliest to latest issue date in the downloaded data.
        /// </summary>
        private bool AdvancedShowing
        {
            get
            {
                return _AdvancedShowing;
            }
            set
            {
                _AdvancedShowing = value;
                if (_AdvancedShowing)
                {
                    pnlSearchAdvanced.Show();
                    // 84 is the full height with the advanced panel; 48 below leaves room for the
                    // default search row and the toggle strip.
                    pnlSearch.Height = 84;
                    btnToggleAdvanced.ImageIndex = 1;
                }
                else
                {
                    pnlSearchAdvanced.Hide();
                    pnlSearch.Height = 48;
                    btnToggleAdvanced.ImageIndex = 0;
                }

                // Calculate the possible start and end dates and update the
                // search date selectors.
                DateTime downloadedNoticeMin = GetMinEffectiveDate(marketNoticeData);
                // The getters return DateTime.MinValue or MaxValue when no row has a date. A
                // DateTimePicker cannot take dates outside MinDateTime to MaxDateTime, so those
                // sentinels are swapped for the picker limits.
                if (downloadedNoticeMin == DateTime.MinValue || downloadedNoticeMin == DateTime.MaxValue) downloadedNoticeMin = DateTimePicker.MinDateTime;
                // Dates are cut to midnight so a picker never holds a time part that would shift
                // the range; the same cut is applied to the maximum.
                downloadedNoticeMin = TrimTime(downloadedNoticeMin);

                DateTime downloadedNoticeMax = GetMaxEffectiveDate(marketNoticeData);
                if (downloadedNoticeMax == DateTime.MinValue || downloadedNoticeMax == DateTime.MaxValue) downloadedNoticeMax = DateTimePicker.MaxDateTime;
                downloadedNoticeMax = TrimTime(downloadedNoticeMax);

                // Min and Max are set before Value so each assigned Value falls inside the new
                // limits.
                dtpStart.MinDate = downloadedNoticeMin;
                dtpStart.MaxDate = downloadedNoticeMax;
                dtpStart.Value = downloadedNoticeMin;

                dtpEnd.MinDate = downloadedNoticeMin;
                dtpEnd.MaxDate = downloadedNoticeMax;
                dtpEnd.Value = downloadedNoticeMax;
            }
        }
        #endregion Properties

        #region Start/Stop Alert
        /// <summary>
        /// Starts the text flash alert.
        /// </summary>
        internal void StartAlert()
        {
            // Repeated calls while already flashing do nothing, so the timer is started at most
            // once per alert.
            if (!alerting)
            {
                alerting = true;
                alertTimer.Enabled = true;
                alertTimer.Start();
            }
        }
        /// <summary>
        /// Stops the text alert.
        /// </summary>
        internal void StopAlert()
        {
            if (alerting)
            {
                // Stopping the timer leaves pos where it was, so the next alert resumes the scroll
                // from that offset.
                alertTimer.Stop();

                // Need to check for Parent before doing either of these things.
                if (Parent is TabPage)
                {
                    ((TabPage)Parent).Text = _ParentPlugin.Name;
                }
                
                // Cleared last so a later StartAlert can restart the timer.
                alerting = false;
            }
        }
        #endregion

        #region TabControl SelectedIndexChanged Event Handler
        /// <summary>
        /// Subscribed in OnLoad only when the parent is a TabPage inside a TabControl, so the casts
        /// here hold; selecting this control's tab ends any flashing.
        /// </summary>
        private void parentTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((TabControl)((TabPage)Parent).Parent).SelectedTab == (TabPage)Parent)
                StopAlert();
        }

        #endregion TabControl SelectedIndexChanged Event Handler

        #region CheckForNewData
        /// <summary>
        /// This will use a threadpool thread to check for new market notices.
        /// </summary>
        /// <param name="state">State object for this call.</param>
        /// <param name="timedOut">Has the timout timer fired.</param>
        private void CheckForNewData(object state, bool timedOut)
        {
            // Runs on a pool thread. A failure in one poll is written to the console and the wait
            // stays registered, so the next interval tries again.
            try
            {
                // Holds the shared data lock for the whole read so LoadData, the search and the
                // date getters never see a half-filled table.
                lock (marketNoticeData)
                {
                    // Clean the data object before we re-download.
                    marketNoticeData.AcceptChanges();

                    // Now, download the data.
                    Dictionary<String, object> inputParams = new Dictionary<String, object>();
                    // Only notices from seven days before now onward are requested on each poll.
                    inputParams.Add("StartDate", DateTime.Now.AddDays(-7));
                    DataAccessManager.ReadData("MarketNoticeData", marketNoticeData.MARKETNOTICEDATA, inputParams, false);

                    // AcceptChanges above marked every existing row Unchanged, so any row the read
                    // leaves in the Added state counts as new since the previous poll.
                    if (marketNoticeData.HasChanges(DataRowState.Added))
                    {
                        // Posted rather than run here; LoadData runs later on the UI thread, after
                        // this lock is released.
                        this.threadSafe_LoadData(marketNoticeData);

                        // The alert fires only when this control sits on a tab page in a tab
                        // control and that tab is not the selected one; a user already looking at
                        // the list gets no flash.
                        TabControl owner = Parent?.Parent as TabControl;
                        if (owner != null && owner.SelectedTab != Parent as TabPage)
                        {
                            // Alert the user of new data.
                            this.threadSafe_StartAlert();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors in the poll go to the console, not to the logger used by the UI handlers.
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Calls StartAlert in a thread safe manner.
        /// </summary>
        private void threadSafe_StartAlert()
        {
            // On a pool thread InvokeRequired is true, so the start is queued to the UI thread and
            // this returns without waiting.
            if (uiThreadControl.InvokeRequired)
            {
                uiThreadControl.BeginInvoke(new StartAlert_Delegate(StartAlert));
                return;
            }
            StartAlert();
        }

        /// <summary>
        /// Delegate to implement the changing of the StartAlert method into a thread safe mannor.
        /// </summary>
        private delegate void StartAlert_Delegate();

        /// <summary>
        /// Calls LoadData in a thread safe manner, the same way as threadSafe_StartAlert.
        /// </summary>
        private void threadSafe_LoadData(MarketNoticeData data)
        {
            // BeginInvoke, not Invoke: the pool thread holds the data lock, which LoadData takes
            // on the UI thread once the poll has released it.
            if (uiThreadControl.InvokeRequired)
            {
                uiThreadControl.BeginInvoke(new LoadData_Delegate(LoadData), data);
                return;
            }
            LoadData(data);
        }

        /// <summary>
        /// Delegate to call LoadData on the UI thread.
        /// </summary>
        private delegate void LoadData_Delegate(MarketNoticeData data);
        #endregion CheckForNewData

        #region DisplayNotice
        /// <summary>
        /// Fills the header label and the rich text view from one row. Placeholders 0 to 2 of the
        /// template are given empty strings, and each nullable column becomes empty text when null.
        /// </summary>
        private void DisplayNotice(MarketNoticeData.MARKETNOTICEDATARow noticeRow)
        {
            // Custom numeric format: a NOTICEID of 42 shows as NOTICE 42.
            notice_Label.Text = noticeRow.NOTICEID.ToString("NOTICE 0");

            // TEMPLATE doubles its braces so String.Format leaves single RTF braces; the reason's
            // CRLF line breaks become RTF paragraph marks so multi-line text keeps its lines.
            notice_RichTextBox.Rtf = String.Format(MarketNoticesPlugin_Interface.TEMPLATE,
                string.Empty,
                string.Empty,
                string.Empty,
                noticeRow.NOTICEID,
                noticeRow.IsTYPEIDNull() ? string.Empty : EscapeRtf(noticeRow.TYPEID),
                noticeRow.IsNOTICETYPENull() ? string.Empty : EscapeRtf(noticeRow.NOTICETYPE),
                noticeRow.IsEFFECTIVEDATENull() ? string.Empty : noticeRow.EFFECTIVEDATE.ToLongDateString(),
                noticeRow.IsEXTERNALREFERENCENull() ? string.Empty : EscapeRtf(noticeRow.EXTERNALREFERENCE),
                noticeRow.IsREASONNull() ? string.Empty : EscapeRtf(noticeRow.REASON).Replace("\r\n", "\\par\n"));
        }

        /// <summary>
        /// Escapes the backslashes and braces of notice text, which RTF would read as markup.
        /// </summary>
        private static string EscapeRtf(string text)
        {
            // Backslashes are escaped first; doing it after the braces would double the
            // backslashes just added before them. For example a\{b becomes a\\\{b.
            return text.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}");
        }
        #endregion

        #region EnableDisplay
        /// <summary>
        /// Enables or disables the display of market notices. If disabled, the controls will
        /// be greyed out and made unfocusable.
        /// </summary>
        /// <param name="enabled">Whether to enable the market notices.</param>
        public void EnableDisplay(bool enabled)
        {
            // The rich text box and the splitter are not touched, so a shown notice stays readable
            // while the rest is disabled.
            notices_ListView.Enabled = enabled;
            btnToggleAdvanced.Enabled = enabled;

            pnlSearchAdvanced.Enabled = enabled;
            pnlSearchDefault.Enabled = enabled;
        }
        #endregion EnableDisplay

        #region LoadData
        /// <summary>
        /// Rebuilds the list from every row of the given data, clearing the current selection and
        /// detail view first. Called from the poll via BeginInvoke and directly by search and
        /// reset.
        /// </summary>
        private void LoadData(MarketNoticeData data)
        {
            lock (data)
            {
                ListViewItem item = null;

                // Clear any records of the old data going into the list.
                notices_ListView.Items.Clear();
                // Dropping the sorter means the next column click starts a fresh ascending sort
                // rather than flipping the old direction.
                notices_ListView.ListViewItemSorter = null;
                notice_Label.Text = string.Empty;
                notice_RichTextBox.Clear();

                // To improve performance we will stop the ListView from
                // updating while the items are being added.
                notices_ListView.BeginUpdate();

                foreach (MarketNoticeData.MARKETNOTICEDATARow noticeRow in data.MARKETNOTICEDATA)
                {
                    item = new ListViewItem();
                    // Subitems are added in the column order set in the designer: Id, Issued, Last
                    // Changed, Type, External Reference. The comparer indexes them by that column
                    // number.
                    item.Text = noticeRow.NOTICEID.ToString("0");
                    item.SubItems.Add(noticeRow.IsEFFECTIVEDATENull() ? "" : noticeRow.EFFECTIVEDATE.ToString(FORMAT_EFFECTIVEDATE));
                    item.SubItems.Add(noticeRow.IsLASTCHANGEDNull() ? "" : noticeRow.LASTCHANGED.ToString(FORMAT_LASTCHANGED));
                    item.SubItems.Add(noticeRow.IsTYPEIDNull() ? "" : noticeRow.TYPEID);
                    item.SubItems.Add(noticeRow.IsEXTERNALREFERENCENull() ? "" : noticeRow.EXTERNALREFERENCE);
                    // The row is kept on the item so selection can show full details, including
                    // the reason, which has no column.
                    item.Tag = noticeRow;

                    // Finally we can add the ListViewItem.
                    notices_ListView.Items.Add(item);
                }
                // Release listview now that all items have been added.
                notices_ListView.EndUpdate();
            }
        }
        #endregion LoadData

        #region GetSearchCriteria
        /// <summary>
        /// Turns the search box and, when the advanced panel is visible, the date pickers into
        /// criteria. With the panel hidden, the range is MinValue to MaxValue, which
        /// FindMarketNotices reads as no date limit.
        /// </summary>
        private MarketNoticeSearchCriteria GetSearchCriteria()
        {
            string[] searchStrings;
            // The placeholder text counts as no search text, so it tokenizes to a single empty
            // string.
            if (txtSearch.Text != DEFAULT_SEARCH_TEXT)
            {
                searchStrings = MarketNoticeSearchCriteria.TokenizeSearchString(txtSearch.Text);
            }
            else
            {
                searchStrings = MarketNoticeSearchCriteria.TokenizeSearchString(String.Empty);
            }

            DateTime start = DateTime.MinValue;
            DateTime end = DateTime.MaxValue;
            if (pnlSearchAdvanced.Visible)
            {
                start = TrimTime(dtpStart.Value);
                // The end date is inclusive, so the limit is the midnight after it.
                end = TrimTime(dtpEnd.Value).AddDays(1);
            }

            // An end of the 5th becomes the midnight that starts the 6th, and the filter uses
            // less-than, so all of the 5th is included.
            return new MarketNoticeSearchCriteria(searchStrings, start, end);
        }
        #endregion GetSearchCriteria

        #region FindMarketNotices
        /// <summary>
        /// Returns the input itself when the criteria are empty, otherwise a new data set holding
        /// copies of rows that fall in the date range and match any search word.
        /// </summary>
        private MarketNoticeData FindMarketNotices(MarketNoticeSearchCriteria criteria, MarketNoticeData toSearch)
        {
            lock (toSearch)
            {
                if (toSearch == null) return toSearch;

                // Empty criteria are exactly one empty token with the full MinValue to MaxValue
                // range, which GetSearchCriteria gives for placeholder or blank text with the
                // advanced panel hidden.
                if (criteria.SearchStrings.Length == 1
                    && criteria.SearchStrings[0] == String.Empty
                    && criteria.Start == DateTime.MinValue
                    && criteria.End == DateTime.MaxValue)
                {
                    // If there are no search criteria, return the data unfiltered.
                    return toSearch;
                }

                MarketNoticeData results = new MarketNoticeData();

                // Dates are written as DataTable expression literals between # signs; the range is
                // start inclusive and end exclusive.
                string filter = string.Format("EFFECTIVEDATE >= #{0}# AND EFFECTIVEDATE < #{1}#", criteria.Start.ToString("dd MMM yyyy HH:mm"), criteria.End.ToString("dd MMM yyyy HH:mm"));
                foreach (MarketNoticeData.MARKETNOTICEDATARow row in toSearch.MARKETNOTICEDATA.Select(filter))
                {
                    if (MatchStringsToMarketNoticeDataRow(criteria.SearchStrings, row))
                    {
                        // Rows are copied by their values into the new table, so the result does
                        // not share row objects with the live data.
                        results.MARKETNOTICEDATA.Rows.Add(row.ItemArray);
                    }
                }
                return results;
            }
        }
        #endregion FindMarketNotices

        #region MatchStringsToMarketNoticeDataRow
        /// <summary>
        /// A row matches when any search word appears in its type id, external reference, reason or
        /// notice id; null columns are skipped. An empty word matches every row because the notice
        /// id is always checked.
        /// </summary>
        private bool MatchStringsToMarketNoticeDataRow(string[] matchStrings, MarketNoticeData.MARKETNOTICEDATARow row)
        {
            // Check each column of data for matches.
            // Notice Type ID
            if (!row.IsTYPEIDNull() && this.IsMatchAny(row.TYPEID, matchStrings))
            {
                return true;
            }
            // External reference
            if (!row.IsEXTERNALREFERENCENull() && this.IsMatchAny(row.EXTERNALREFERENCE, matchStrings))
            {
                return true;
            }
            // Reason
            if (!row.IsREASONNull() && this.IsMatchAny(row.REASON, matchStrings))
            {
                return true;
            }
            // Notice ID
            if (this.IsMatchAny(row.NOTICEID.ToString(), matchStrings))
            {
                return true;
            }

            // No matches... FAILURE!
            return false;
        }

        #endregion MatchStringsToMarketNoticeDataRow

        #region GetMin/MaxEffectiveDate
        /// <summary>
        /// Earliest issue date among rows with one, or MinValue when none has a date;
        /// AdvancedShowing swaps that sentinel for the picker minimum.
        /// </summary>
        private DateTime GetMinEffectiveDate(MarketNoticeData data)
        {
            lock (data)
            {
                if (data == null) return DateTime.MinValue;
                // The query reads the control's own marketNoticeData table while holding the lock
                // on the argument.
                if (marketNoticeData.MARKETNOTICEDATA.Select("EFFECTIVEDATE IS NOT NULL").Length > 0)
                {
                    return ((MarketNoticeData.MARKETNOTICEDATARow)marketNoticeData.MARKETNOTICEDATA.Select("EFFECTIVEDATE IS NOT NULL", "EFFECTIVEDATE ASC")[0]).EFFECTIVEDATE;
                }
                else return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Latest issue date, or MaxValue when no row has a date; mirrors GetMinEffectiveDate with
        /// a descending sort.
        /// </summary>
        private DateTime GetMaxEffectiveDate(MarketNoticeData data)
        {
            lock (data)
            {
                if (data == null) return DateTime.MaxValue;
                if (marketNoticeData.MARKETNOTICEDATA.Select("EFFECTIVEDATE IS NOT NULL").Length > 0)
                {
                    return ((MarketNoticeData.MARKETNOTICEDATARow)marketNoticeData.MARKETNOTICEDATA.Select("EFFECTIVEDATE IS NOT NULL", "EFFECTIVEDATE DESC")[0]).EFFECTIVEDATE;
                }
                else return DateTime.MaxValue;
            }
        }
        #endregion GetMin/MaxEffectiveDate

        #region IsMatchAny
        /// <summary>
        /// True when at least one word is found in the text; an empty word list never matches.
        /// </summary>
        private bool IsMatchAny(string text, string[] matchStrings)
        {
            if (matchStrings.Length == 0) return false;

            for (int i = 0; i < matchStrings.Length; i++)
            {
                if (IsMatch(text, matchStrings[i]))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion IsMatchAny

        #region IsMatch
        /// <summary>
        /// Case-insensitive substring test done by lowering both sides. An empty matchString gives
        /// index 0, so it always matches.
        /// </summary>
        private bool IsMatch(string text, string matchString)
        {
            if (text.ToLower().IndexOf(matchString.ToLower()) >= 0)
            {
                //found a match
                return true;
            }
            return false;
        }
        #endregion IsMatch

        #region TrimTime
        /// <summary>
        /// Keeps the date and drops the time, giving midnight of the same day with the Kind reset
        /// to unspecified.
        /// </summary>
        private DateTime TrimTime(DateTime dateTimeToTrim)
        {
            return new DateTime(dateTimeToTrim.Year, dateTimeToTrim.Month, dateTimeToTrim.Day);
        }
        #endregion TrimTime

        #region alertTimer Members
        /// <summary>
        /// Each tick shows the message rotated left by pos characters: at pos 1 the tab reads "ew
        /// Market Notice  N". With a 200 ms interval the text scrolls about five characters a
        /// second.
        /// </summary>
        private void alertTimer_Tick(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();

            int newmessagePosition;
            for (int i = 0; i < newMessage.Length; i++)
            {
                newmessagePosition = (i + pos) % newMessage.Length;
                sb.Append(newMessage[newmessagePosition]);
            }

            pos = pos + 1;
            if (Parent is TabPage)
            {
                ((TabPage)this.Parent).Text = sb.ToString();
            }
        }
        #endregion

        #region notices_ListView Event Handlers
        /// <summary>
        /// Sorts list items by the text of one column, as integers when both are digits only, as
        /// dates when both look like dates, and as plain strings otherwise.
        /// </summary>
        protected class ListViewItemComparer : IComparer
        {
            // Stores the column number for the comparison.
            private int _subItemIndex;
            /// <summary>
            /// Public so the column-click handler can read the current direction and flip it.
            /// </summary>
            public bool _ascending;

            private Regex isInteger =
                new Regex(@"^\d+$");
            /// <summary>
            /// Matches any text with two digits, later two digits, then four digits, such as the
            /// dd/MM/yyyy columns, which picks the date comparison.
            /// </summary>
            private Regex isDateTime =
                new Regex(@".*[0-9]{2}.*[0-9]{2}.*[0-9]{4}.*$");

            public ListViewItemComparer()
            {
                _subItemIndex = 0;
                _ascending = true;
            }

            public ListViewItemComparer(int column, bool ascending)
            {
                _subItemIndex = column;
                _ascending = ascending;
            }

            public int Compare(object x, object y)
            {
                if (!(x is ListViewItem))
                {
                    throw new ArgumentException("Object was not a ListViewItem", "x");
                }
                if (!(y is ListViewItem))
                {
                    throw new ArgumentException("Object was not a ListViewItem", "y");
                }

                ListViewItem xLVI = (ListViewItem)x;
                ListViewItem yLVI = (ListViewItem)y;

                if (xLVI.SubItems.Count < _subItemIndex)
                {
                    throw new ArgumentException("Object did not contain the correct number of SubItems", "x");
                }
                if (yLVI.SubItems.Count < _subItemIndex)
                {
                    throw new ArgumentException("Object did not contain the correct number of SubItems", "y");
                }

                // Compare the two items.
                if (_ascending)
                {
                    // Descending order negates the result of the same comparison rather than
                    // swapping arguments.
                    return CompareTo(xLVI.SubItems[_subItemIndex].Text, yLVI.SubItems[_subItemIndex].Text);
                }
                else
                {
                    return -CompareTo(xLVI.SubItems[_subItemIndex].Text, yLVI.SubItems[_subItemIndex].Text);
                }
            }

            /// <summary>
            /// Any parse failure, such as a digit string too long for int or a date-like string
            /// DateTime.Parse rejects in the current culture, falls back to string comparison in
            /// the catch.
            /// </summary>
            private int CompareTo(String a, String b)
            {
                try
                {
                    if (isInteger.IsMatch(a) && isInteger.IsMatch(b))
                    {
                        // Numbers compare by value, so 9 sorts before 10, which string order would
                        // reverse.
                        int aInt = int.Parse(a);
                        int bInt = int.Parse(b);

                        return aInt.CompareTo(bInt);
                    }
                    else if (isDateTime.IsMatch(a) && isDateTime.IsMatch(b))
                    {
                        DateTime aDT = DateTime.Parse(a);
                        DateTime bDT = DateTime.Parse(b);

                        return aDT.CompareTo(bDT);
                    }
                    else
                    {
                        return a.CompareTo(b);
                    }
                }
                catch
                {
                    return a.CompareTo(b);
                }
            }
        }

        /// <summary>
        /// Sets a new comparer, which makes the ListView re-sort at once. The first click after a
        /// reload sorts ascending; each later click flips the previous direction whichever column
        /// is clicked.
        /// </summary>
        private void notices_ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Temporarily lock-in the cursor for the duration of the function.
            Cursor cur = Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Perform the sort with these new sort options.
                if (sender is ListView)
                {
                    ListView lView = (ListView)sender;

                    if (lView.ListViewItemSorter == null)
                    {
                        lView.ListViewItemSorter = new ListViewItemComparer(e.Column, true);
                    }
                    else if (lView.ListViewItemSorter is ListViewItemComparer)
                    {
                        lView.ListViewItemSorter = new ListViewItemComparer(e.Column, !((ListViewItemComparer)lView.ListViewItemSorter)._ascending);
                    }
                    else
                    {
                        lView.ListViewItemSorter = new ListViewItemComparer(e.Column, true);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception caught");
            }
            finally
            {
                this.Cursor = cur;
            }
        }

        /// <summary>
        /// With nothing selected the detail area is cleared; otherwise the row stored in the
        /// selected item's Tag is shown.
        /// </summary>
        private void notices_ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Temporarily lock-in the cursor for the duration of the function.
            Cursor cur = Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Update the selected market notice in the detailed display area.
                if (notices_ListView.SelectedItems.Count == 0)
                {
                    // Clear the display ask for it to be displayed old.
                    notice_Label.Text = string.Empty;
                    notice_RichTextBox.Clear();
                    // Lets the cleared view repaint before the handler returns.
                    Application.DoEvents();
                }
                else
                {
                    // Set out the ui.
                    MarketNoticeData.MARKETNOTICEDATARow noticeRow = (MarketNoticeData.MARKETNOTICEDATARow)notices_ListView.SelectedItems[0].Tag;

                    DisplayNotice(noticeRow);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception caught");
            }
            finally
            {
                this.Cursor = cur;
            }
        }
        #endregion

        #region notice_RichTextBox Event Handlers
        /// <summary>
        /// Hands the clicked link text to the operating system to open; a failure is logged and the
        /// cursor restored.
        /// </summary>
        private void notice_RichTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Temporarily lock-in the cursor for the duration of the function.
            Cursor cur = Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Open the link.
                Process.Start(e.LinkText);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception caught");
            }
            finally
            {
                this.Cursor = cur;
            }
        }
        #endregion

        #region txtSearch Event Handlers
        /// <summary>
        /// Clears the placeholder when the box gets focus, so typing starts from empty; real text
        /// is left alone.
        /// </summary>
        private void txtSearch_Enter(object sender, EventArgs e)
        {
            if (txtSearch.Text == DEFAULT_SEARCH_TEXT)
            {
                txtSearch.Text = string.Empty;
            }
        }
        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter runs the same search as the Filter button.
            if (e.KeyCode == Keys.Return)
            {
                btnSearch_Click(btnSearch, new EventArgs());
            }
        }
        #endregion

        #region btnSearch Event Handlers
        /// <summary>
        /// Filters the downloaded notices with the current criteria and shows the result; with
        /// empty criteria the full data is shown.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            Cursor cur = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                LoadData(FindMarketNotices(GetSearchCriteria(), marketNoticeData));

            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception caught");
            }
            finally
            {
                // Restores this control's Cursor property.
                this.Cursor = cur;
            }
        }
        #endregion

        #region btnReset Event Handlers
        /// <summary>
        /// Shows all downloaded notices again and puts the placeholder back; the date pickers and
        /// the advanced panel are left as they are.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            Cursor cur = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                LoadData(marketNoticeData);
                // Set after LoadData, so the next search sees the placeholder and uses no text
                // filter.
                txtSearch.Text = DEFAULT_SEARCH_TEXT;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception caught");
            }
            finally
            {
                this.Cursor = cur;
            }

        }
        #endregion btnReset Event Handlers

        #region btnToggleAdvanced Event Handler
        private void btnToggleAdvanced_Click(object sender, EventArgs e)
        {
            // Focusing the box fires its Enter handler, which clears the placeholder text.
            txtSearch.Focus();
            // The toggle also resets both date pickers to the full range of the downloaded data.
            AdvancedShowing = !AdvancedShowing;
        }
        #endregion

        #region OnLoad Event Handler
        /// <summary>
        /// Hooks the parent tab control's selection change when the control sits in a TabPage, so
        /// selecting this tab stops the flash.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Call the inherited behaviour first.
            base.OnLoad(e);

            // Checking was already enabled in the constructor, so setting it here only registers
            // the poll again if it was turned off since.
            try
            {
                // First thing to do is find the real parent control, we'll want it for many things later...
                if (Parent is TabPage && Parent.Parent is TabControl)
                {
                    ((TabControl)Parent.Parent).SelectedIndexChanged += this.parentTabControl_SelectedIndexChanged;
                }
                
                // Ensures that checking for new data is enabled.
                this.EnableChecking = true;
            }
            catch(Exception ex)
            {
                _logger.Error(ex, "Exception caught");
            }
        }
        #endregion

        #region On NoticeBeenRead Event
        /// <summary>
        /// This event alert any parent object that a market notice
        /// has been read.
        /// </summary>
        private event EventHandler NoticeBeenRead;

        /// <summary>
        /// Call this to alert any parent control that a market notice
        /// has been read.
        /// </summary>
        /// <param name="e"></param>
        private void OnNoticeBeenRead(EventArgs e) {
            // Raised only when a handler is attached.
            if (NoticeBeenRead != null)
            {
                NoticeBeenRead(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Immutable holder for the search words and the issue-date range built by
        /// GetSearchCriteria.
        /// </summary>
        protected class MarketNoticeSearchCriteria
        {
            /// <summary>
            /// Only the space splits words; tabs and other whitespace stay inside a word.
            /// </summary>
            public static char[] SEPARATORS = new char[] { ' ' };
            public const string FORMAT_GENERAL_DATETIME = "dd/MM/yyyy HH:mm";

            private string[] _SearchStrings;
            private DateTime _Start;
            private DateTime _End;

            public MarketNoticeSearchCriteria(string[] searchStrings, DateTime start, DateTime end)
            {
                _SearchStrings = searchStrings;
                _Start = start;
                _End = end;
            }

            #region Properties
            public string[] SearchStrings
            {
                get
                {
                    return _SearchStrings;
                }
            }

            public DateTime Start
            {
                get
                {
                    return _Start;
                }
            }

            public DateTime End
            {
                get
                {
                    return _End;
                }
            }
            #endregion Properties

            /// <summary>
            /// Splits on spaces and drops the empty pieces that runs of spaces leave. Input without
            /// a space comes back as one element, so an empty string gives one empty word. For
            /// example, two spaces between a and b gives a, b, and input of only spaces gives one
            /// empty word, which matches everything.
            /// </summary>
            public static string[] TokenizeSearchString(string searchString)
            {
                // First check to see if we even need to tokenize the string.
                string[] toReturn = searchString.Split(SEPARATORS);
                if (toReturn.Length == 1) return toReturn;

                // Split the string.
                ArrayList tokens = new ArrayList();
                for (int i = 0; i < toReturn.Length; i++)
                {
                    if (toReturn[i] != string.Empty)
                    {
                        tokens.Add(toReturn[i]);
                    }
                }

                // If the search string was empty, then we need to specify that we are matching
                // against all market notices.
                if (tokens.Count == 0)
                {
                    tokens.Add(string.Empty);
                }

                // Return the array.
                return (string[])tokens.ToArray(typeof(string));
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Search Strings [");
                foreach (string s in _SearchStrings)
                {
                    sb.AppendFormat("{0}:", s);
                }
                // Drops the colon after the last word.
                sb.Remove(sb.Length - 1, 1);
                sb.AppendFormat("] Start [{0}]", _Start.ToString(FORMAT_GENERAL_DATETIME));
                sb.AppendFormat(" End [{0}]", _End.ToString(FORMAT_GENERAL_DATETIME));
                return sb.ToString();
            }
        }
        #region Variable Declarations

        /// <summary>
        /// The scrolling alert text; the two trailing spaces separate the end of the message from
        /// its start as it rotates.
        /// </summary>
        private char[] newMessage = { 'N', 'e', 'w', ' ', 'M', 'a', 'r', 'k', 'e', 't', ' ', 'N', 'o', 't', 'i', 'c', 'e', ' ', ' ' };

        /// <summary>
        /// Rotation offset for the alert; it only grows and is reduced modulo the message length at
        /// each use.
        /// </summary>
        private int pos = 0;
        private System.Windows.Forms.Timer alertTimer;
        private bool alerting;

        // To handle checking for new data in a separate thread.
        private TimeSpan checkingInterval;
        /// <summary>
        /// Non-null exactly while the poll is registered.
        /// </summary>
        private RegisteredWaitHandle checkingRegisteredHandle;
        /// <summary>
        /// Created signalled so the first registered wait fires at once; being auto-reset, later
        /// waits only time out.
        /// </summary>
        private AutoResetEvent checkingWaitEvent;
        // Has a handle made on the UI thread; the poll calls BeginInvoke on it.
        private Control uiThreadControl;

        private bool _AdvancedShowing;
        /// <summary>
        /// Notices shared by the poll thread and the UI thread; every reader and writer locks on
        /// this object.
        /// </summary>
        private MarketNoticeData marketNoticeData;

        private bool _IsMediumTerm;
        private short _NumberOfUnreadNotices;

        #endregion Variable Declarations

        public bool IsMediumTerm
        {
            get { return _IsMediumTerm; }
            set { _IsMediumTerm = value; }
        }
        public short NumberOfUnreadNotices
        {
            get { return _NumberOfUnreadNotices; }
            set { _NumberOfUnreadNotices = value; }
        }
    }
}
