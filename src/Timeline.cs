/*
 * Turns loaded events into per-bucket counts for a timeline chart, and plays the current selection
 * by stepping the view model's active view. DataLoaded takes the period from the first event's
 * start and the last event's end. It fills month, week, day and, for short data, hour buckets,
 * then RecalculateTimelineData exposes one of those lists as Data according to the visible span.
 * Play starts a background thread that, at an interval set by PlayerSpeed, advances the active
 * view on the UI dispatcher until Stop or the end of the view. Changing the selection stops
 * playback and refilters the view model, and every state change re-evaluates both commands.
 */
namespace SylaDor
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using SylaDor.Entities.Base;

    public class Timeline : INotifyPropertyChanged
    {
        /// <summary>
        /// Bounds, in seconds, of the pause between playback steps; PlayerSpeed picks a point
        /// between them.
        /// </summary>
        private const double playerTimeBetweenChangesMinimum = 0.1; // sec
        private const double playerTimeBetweenChangesMaximum = 2;   // sec

        /// <summary>
        /// Bucket sizes in hours: 8765 hours is about 365.2 days, 730 is about 30.4 days, and the
        /// week is 7 × 24 = 168.
        /// </summary>
        private const double TimestepYear = 8765;
        private const double TimestepMonth = 730;
        private const double TimestepWeek = 7 * TimestepDay;
        private const double TimestepDay = 24;
        private const double Timestep = 1;

        private readonly OverseerApplicationViewModel viewmodel;

        private TimelineState _state;
        /// <summary>
        /// Every assignment re-raises CanExecuteChanged on both commands, so the Play and Stop
        /// buttons follow each transition without callers doing it.
        /// </summary>
        private TimelineState state
        {
            get
            {
                return this._state;
            }

            set
            {
                this._state = value;
                this.RefreshViewButtons();
            }
        }

        public bool HasSomethingToPlay
        {
            // Counts the filtered Events, so a selection that filters everything out disables both
            // buttons even when data is loaded.
            get { return viewmodel.Events.Count > 0; }
        }

        public bool CanPlay
        {
            get { return this.HasSomethingToPlay && this.state != TimelineState.Playing; }
        }

        public bool CanStop
        {
            get { return this.HasSomethingToPlay && this.state != TimelineState.Stopped; }
        }

        public ObservableCollection<int> Data { get; private set; }

        private DateTime selectionStart;
        public DateTime SelectionStart
        {
            get { return this.selectionStart; }

            set
            {
                this.selectionStart = value;
                OnPropertyChanged("SelectionStart");
                this.SelectionIntervalChanged();
            }
        }

        private DateTime selectionEnd;
        public DateTime SelectionEnd
        {
            get { return this.selectionEnd; }

            set
            {
                this.selectionEnd = value;
                OnPropertyChanged("SelectionEnd");
                this.SelectionIntervalChanged();
            }
        }

        /// <summary>
        /// Runs after either selection bound changes. Playback is stopped first, then the view
        /// model refilters, then the buttons are refreshed because the filtered event count may now
        /// differ.
        /// </summary>
        private void SelectionIntervalChanged()
        {
            if (this.CanStop)
            {
                this.Stop();
            }

            viewmodel.RefreshViewsAfterFiltering();
            this.RefreshViewButtons();
        }

        private DateTime periodStart;
        public DateTime PeriodStart
        {
            get { return this.periodStart; }

            set
            {
                this.periodStart = value;
                OnPropertyChanged("PeriodStart");
            }
        }

        private DateTime periodEnd;
        public DateTime PeriodEnd
        {
            get { return this.periodEnd; }

            set
            {
                this.periodEnd = value;
                OnPropertyChanged("PeriodEnd");
            }
        }

        /// <summary>
        /// Unlike PeriodStart and PeriodEnd, the visible bounds rebuild Data on each set, so
        /// setting both fires two recalculations.
        /// </summary>
        private DateTime visiblePeriodStart;
        public DateTime VisiblePeriodStart
        {
            get { return this.visiblePeriodStart; }

            set
            {
                visiblePeriodStart = value;
                OnPropertyChanged("VisiblePeriodStart");
                RecalculateTimelineData();
            }
        }

        private DateTime visiblePeriodEnd;
        public DateTime VisiblePeriodEnd
        {
            get { return this.visiblePeriodEnd; }

            set
            {
                this.visiblePeriodEnd = value;
                OnPropertyChanged("VisiblePeriodEnd");
                RecalculateTimelineData();
            }
        }

        public PlayTimelineCommand PlayTimelineCommand { get; private set; }

        public StopTimelineCommand StopTimelineCommand { get; private set; }
        
        public double PlayerSpeedMaximum
        {
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Speed maps linearly onto the pause: at 100 it is 0.1 s, at 50 it is 0.1 + 0.5 × 1.9 =
        /// 1.05 s, and at 0 it is 2 s.
        /// </summary>
        private double playerTimeBetweenChanges
        {
            get
            {
                return playerTimeBetweenChangesMinimum + ((1 - PlayerSpeed / PlayerSpeedMaximum) * (playerTimeBetweenChangesMaximum - playerTimeBetweenChangesMinimum));
            }
        }

        /// <summary>
        /// The setter neither clamps nor raises a notification, so speeds outside 0 to 100 give
        /// pauses outside the 0.1 to 2 s range.
        /// </summary>
        private double playerSpeed = 50;
        public double PlayerSpeed
        {
            get { return playerSpeed; }
            set { playerSpeed = value; }
        }

        /// <summary>
        /// One cache per granularity. Data refers to one of these instances, so refilling a cache
        /// updates the bound chart in place.
        /// </summary>
        private ObservableCollection<int> months = new ObservableCollection<int>();
        private ObservableCollection<int> weeks = new ObservableCollection<int>();
        private ObservableCollection<int> days = new ObservableCollection<int>();
        private ObservableCollection<int> hours = new ObservableCollection<int>();
        private ObservableCollection<int> minutes = new ObservableCollection<int>();

        /// <summary>
        /// The commands must exist before state is assigned, since the state setter calls
        /// RaiseCanExecuteChanged on them.
        /// </summary>
        public Timeline(OverseerApplicationViewModel viewmodel)
        {
            this.viewmodel = viewmodel;
            this.PlayTimelineCommand = new PlayTimelineCommand(this);
            this.StopTimelineCommand = new StopTimelineCommand(this);
            this.state = TimelineState.Stopped;
            this.Data = new ObservableCollection<int>();
            playerStopwatch = new Stopwatch();
        }

        /// <summary>
        /// Captures the selection bounds and starts a new background worker. Assigning playerThread
        /// makes any older worker that is still running fail its identity check and exit, so
        /// clearing playerStopPending here cannot revive it.
        /// </summary>
        public void Play()
        {
            if (!this.CanPlay)
            {
                throw new InvalidOperationException();
            }
            // The stopwatch starts from zero, so the first step comes one full pause after Play,
            // not at once.
            playerStopwatch.Start();
            this.state = TimelineState.Playing;

            playerStart = this.SelectionStart;
            playerEnd = this.SelectionEnd;

            playerStopPending = false;
            playerThread = new Thread(PlayerThreadRun) { Name = "Timeline player thread", IsBackground = true };
            playerThread.Start();
        }

        public void Stop()
        {
            if (!this.CanStop)
            {
                throw new InvalidOperationException();
            }

            // The worker exits at its next loop check. The state changes now, so Play can be
            // pressed again before that thread has ended; it then exits as its successor starts.
            playerStopPending = true;
            this.state = TimelineState.Stopped;
            playerStopwatch.Reset();
        }

        private Stopwatch playerStopwatch;
        private volatile Thread playerThread;

        private volatile bool playerStopPending = false;

        private DateTime playerStart;
        private DateTime playerEnd;
        
        /// <summary>
        /// Polls the stopwatch without sleeping. Once a pause has elapsed it steps the active view,
        /// if any, and restarts timing. It leaves the loop when a stop is pending or a newer worker
        /// has replaced it.
        /// </summary>
        private void PlayerThreadRun()
        {
            while (!this.playerStopPending && this.playerThread == Thread.CurrentThread)
            {
                if ((this.playerStopwatch.Elapsed.TotalSeconds) >= playerTimeBetweenChanges)
                {
                    if (viewmodel.HasActiveView)
                    {
                        // Invoke blocks until the UI thread has run the step, so two steps never
                        // move the view at once, and Stop, when called here, runs on the UI
                        // thread.
                        Application.Current.Dispatcher.Invoke(
                            new Action(() =>
                            {
                                viewmodel.ActiveView.MoveCurrentToNext();
                                // Moving past the last item ends playback; Stop sets
                                // playerStopPending, so this loop ends after the restart below.
                                if (viewmodel.ActiveView.IsCurrentAfterLast
                                        && this.CanStop)
                                {
                                    this.Stop();
                                }
                            }));
                    }

                    // Timing restarts even when no view is active, so steps keep their spacing
                    // once a view appears.
                    this.playerStopwatch.Restart();
                }
            }
        }

        public void RefreshViewButtons()
        {
            this.PlayTimelineCommand.RaiseCanExecuteChanged();
            this.StopTimelineCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Drops minutes and smaller parts: 14:37:12 on a day becomes 14:00:00 on the same day.
        /// </summary>
        private DateTime ClampToHours(DateTime value)
        {
            return value.Date + TimeSpan.FromHours(value.TimeOfDay.Hours);
        }

        /// <summary>
        /// Needs at least one unfiltered event, since it reads the first and last entries. The
        /// first entry's TimeBegin and the last entry's TimeEnd are taken as the data bounds.
        /// </summary>
        public void DataLoaded()
        {
            DateTime minStart = viewmodel.NotFilteredEvents[0].TimeBegin;
            DateTime maxEnd = viewmodel.NotFilteredEvents[viewmodel.NotFilteredEvents.Count - 1].TimeEnd;

            // Spans over 31 days are widened to whole months: the first of the start month to the
            // end of the end month's last day.
            if ((maxEnd - minStart) > TimeSpan.FromDays(31))
            {
                PeriodStart = new DateTime(minStart.Year, minStart.Month, 1);
                // For a start on the 15th of one month and an end on the 3rd two months later, the
                // period runs from the 1st of the start month to the 1st of the month after the
                // end.
                PeriodEnd = new DateTime(maxEnd.Year, maxEnd.Month, DateTime.DaysInMonth(maxEnd.Year, maxEnd.Month)) + TimeSpan.FromDays(1);
            }
            else if ((maxEnd - minStart) > TimeSpan.FromDays(7))
            {
                // Both shorter cases cut the bounds to midnight and add a day to the end, so an
                // end at 18:00 gives the following midnight.
                PeriodStart = new DateTime(minStart.Year, minStart.Month, minStart.Day);
                PeriodEnd = new DateTime(maxEnd.Year, maxEnd.Month, maxEnd.Day) + TimeSpan.FromDays(1);
            }
            else
            {
                PeriodStart = new DateTime(minStart.Year, minStart.Month, minStart.Day);
                PeriodEnd = new DateTime(maxEnd.Year, maxEnd.Month, maxEnd.Day) + TimeSpan.FromDays(1);
            }

            // Each assignment goes through SelectionIntervalChanged, so loading stops any playback
            // and refilters the views twice.
            SelectionStart = PeriodStart;
            SelectionEnd = PeriodEnd;

            // The stopwatch is not reset between phases, so each printed figure includes the time
            // of the phases before it.
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            this.days = PrecalculateDays();
            stopwatch.Stop();
            Console.WriteLine("Days: " + stopwatch.Elapsed.TotalSeconds);
            stopwatch.Start();
            this.weeks = PrecalculateWeeks();
            stopwatch.Stop();
            Console.WriteLine("Weeks: " + stopwatch.Elapsed.TotalSeconds);
            stopwatch.Start();
            this.months = PrecalculateMonths();
            stopwatch.Stop();
            Console.WriteLine("Months: " + stopwatch.Elapsed.TotalSeconds);

            // Hourly buckets are only computed for data spanning under 730 hours. Each bucket
            // scans every event, so the cost grows with hours times events. Otherwise the
            // previous data's hours are dropped.
            if ((maxEnd - minStart) < TimeSpan.FromHours(TimestepMonth))
            {
                stopwatch.Start();
                this.hours = PrecalculateHours();
                stopwatch.Stop();
                Console.WriteLine("Hours: " + stopwatch.Elapsed.TotalSeconds);
            }
            else
            {
                this.hours.Clear();
            }
            
            RecalculateTimelineData();
        }

        /// <summary>
        /// Steps by calendar month from PeriodStart. An event counts in a bucket if it begins
        /// inside it, ends inside it, or covers it entirely. Both bucket edges are inclusive, so an
        /// event beginning exactly at a boundary is counted in the buckets on both sides.
        /// </summary>
        private ObservableCollection<int> PrecalculateMonths()
        {
            this.months.Clear();

            for (var currentDate = this.PeriodStart; currentDate < this.PeriodEnd; currentDate = currentDate.AddMonths(1))
            {
                var dataPoint = this.viewmodel.NotFilteredEvents.Count(
                        n =>
                           (n.TimeBegin >= currentDate && n.TimeBegin <= currentDate.AddMonths(1)) ||
                            (n.TimeBegin < currentDate && n.TimeEnd > currentDate.AddMonths(1)) ||
                            (n.TimeEnd >= currentDate && n.TimeEnd <= currentDate.AddMonths(1)));

                this.months.Add(dataPoint);
            }

            return this.months;
        }

        private ObservableCollection<int> PrecalculateDays()
        {
            this.days.Clear();

            for (var currentDate = this.PeriodStart; currentDate < this.PeriodEnd; currentDate = currentDate.AddDays(1))
            {
                var dataPoint = this.viewmodel.NotFilteredEvents.Count(
                        n =>
                            (n.TimeBegin >= currentDate && n.TimeBegin <= currentDate.AddDays(1)) ||
                            (n.TimeBegin < currentDate && n.TimeEnd > currentDate.AddDays(1)) ||
                            (n.TimeEnd >= currentDate && n.TimeEnd <= currentDate.AddDays(1)));

                this.days.Add(dataPoint);
            }

            return this.days;
        }

        /// <summary>
        /// Weeks start at PeriodStart rather than on a fixed weekday, and the last week may reach
        /// past PeriodEnd.
        /// </summary>
        private ObservableCollection<int> PrecalculateWeeks()
        {
            this.weeks.Clear();

            for (var currentDate = this.PeriodStart; currentDate < this.PeriodEnd; currentDate = currentDate.AddDays(7))
            {
                var dataPoint = this.viewmodel.NotFilteredEvents.Count(
                        n =>
                            (n.TimeBegin >= currentDate && n.TimeBegin <= currentDate.AddDays(7)) ||
                            (n.TimeBegin < currentDate && n.TimeEnd > currentDate.AddDays(7)) ||
                            (n.TimeEnd >= currentDate && n.TimeEnd <= currentDate.AddDays(7)));

                this.weeks.Add(dataPoint);
            }

            return this.weeks;
        }

        /// <summary>
        /// Yields one entry per hour of the period: a ten-day period gives 240 buckets, each
        /// scanning every event.
        /// </summary>
        private ObservableCollection<int> PrecalculateHours()
        {
            this.hours.Clear();

            for (var currentDate = this.PeriodStart; currentDate < this.PeriodEnd; currentDate = currentDate.AddHours(1))
            {
                var dataPoint = this.viewmodel.NotFilteredEvents.Count(
                    n =>
                        (n.TimeBegin >= currentDate && n.TimeBegin <= currentDate.AddHours(1)) ||
                        (n.TimeBegin < currentDate && n.TimeEnd > currentDate.AddHours(1)) ||
                        (n.TimeEnd >= currentDate && n.TimeEnd <= currentDate.AddHours(1)));

                this.hours.Add(dataPoint);
            }

            return this.hours;
        }

        private ObservableCollection<int> PrecalculateMinutes()
        {
            this.minutes.Clear();

            for (var currentDate = this.PeriodStart; currentDate < this.PeriodEnd; currentDate = currentDate.AddMinutes(1))
            {
                var dataPoint = this.viewmodel.NotFilteredEvents.Count(
                        n =>
                            (n.TimeBegin >= currentDate && n.TimeBegin <= currentDate.AddMinutes(1)) ||
                            (n.TimeBegin < currentDate && n.TimeEnd > currentDate.AddMinutes(1)) ||
                            (n.TimeEnd >= currentDate && n.TimeEnd <= currentDate.AddMinutes(1)));

                this.minutes.Add(dataPoint);
            }

            return this.minutes;
        }

        /// <summary>
        /// Replaces Data by reference with one of the caches, so the explicit Data notification is
        /// what makes bindings pick up the new list. A visible span of 3 days, or 72 hours, shows
        /// hours when they were computed. Index 0 of any cache is PeriodStart, whatever the visible
        /// start.
        /// </summary>
        private void RecalculateTimelineData()
        {
            // Visible spans over 8765 hours show months, spans over 168 hours show days, and
            // shorter ones show hours, or days where no hours were computed.
            if (VisiblePeriodEnd - VisiblePeriodStart > TimeSpan.FromHours(Timeline.TimestepYear))
            {
                Data = months;
            }
            else if (VisiblePeriodEnd - VisiblePeriodStart > TimeSpan.FromHours(Timeline.TimestepWeek) || hours.Count == 0)
            {
                Data = days;
            }
            else
            {
                Data = hours;
            }

            OnPropertyChanged("Data");
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion //INotifyPropertyChanged
    }
}
