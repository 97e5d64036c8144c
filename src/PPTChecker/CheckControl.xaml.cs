/*
 * Drives a progress bar while CheckManager runs its checks in the background, then raises
 * CheckCompleted once the bar has reached 100 and the checks have finished. A DispatcherTimer
 * advances the bar one step per tick. Its interval starts at 90 ms, grows to 300 ms past 75 while
 * the checks are still running, and drops to 10 ms when CheckManager.AllCheckCompleted fires. The
 * button click starts both the checks and the timer, and the completion flag set by the event
 * handler is what lets the tick handler stop.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Sytazo.Updater;

namespace PPTChecker
{
    /// <summary>
    /// CheckControl
    /// </summary>
    public partial class CheckControl
    {
        private int _progress;
        
        private bool _isAllCheckCompleted;
        
        private readonly DispatcherTimer _dispatcherTimer;
        
        private static readonly int FastSpeed = 10;
        
        private static readonly int MiddleSpeed = 90;
        
        private static readonly int SlowSpeed = 300;
        
        /// <summary>
        /// Past 75 percent the bar slows to SlowSpeed until the checks report completion; it
        /// completes only after they finish.
        /// </summary>
        private static readonly int SlowProgress = 75;
        
        private static readonly int CompleteProgress = 100;
        
        /// <summary>
        /// Subscribes to the static CheckManager event; the handler is removed once this control
        /// reports completion.
        /// </summary>
        public CheckControl() {
            InitializeComponent();
            _dispatcherTimer = new DispatcherTimer();
            _dispatcherTimer.Interval = TimeSpan.FromMilliseconds(MiddleSpeed);
            _dispatcherTimer.Tick += _dispatcherTimer_Tick;
            CheckManager.AllCheckCompleted += CheckManager_AllCheckCompleted;
        }
        
        private void _dispatcherTimer_Tick(object sender, EventArgs e) {
            // The counter keeps rising past 100 at the slow interval until the checks report
            // completion.
            _progress++;
            ProgressBar.Value = _progress;
            
            // The slowdown applies only while the checks are unfinished, so a run that finishes
            // early stays at the fast interval.
            if (_progress >= SlowProgress && !_isAllCheckCompleted)
            {
                _dispatcherTimer.Interval = TimeSpan.FromMilliseconds(SlowSpeed); 
            }
            
            // Example: if the checks finish with the bar at 80, the interval becomes 10 ms, and
            // the remaining 20 ticks take about 200 ms before CheckCompleted fires.
            if (_progress >= CompleteProgress && _isAllCheckCompleted)
            {
                _dispatcherTimer.Stop();
                // Unsubscribing from the static event keeps a later Check run from reaching this
                // control.
                CheckManager.AllCheckCompleted -= CheckManager_AllCheckCompleted;
                // IsOk is true only when no checker ended up in ProblemCheckerList.
                OnCheckCompleted(new CheckCompletedEventArgs(!CheckManager.ProblemCheckerList.Any()));
            }
        }
        
        private void CheckButton_OnClick(object sender, RoutedEventArgs e)
        {
            Collector.PostEventAsync(EventID.CheckBegin);
            // Disabling the button keeps a second click from starting another run over the same
            // static lists.
            CheckButton.IsEnabled = false;
            CheckButton.Content = "检测中";
            TipTextBlock.Text = "正在检测中，请稍等...";
            ProgressBar.Visibility = Visibility.Visible;
            TipImage.Source = Resources["Image.Repairing"] as BitmapImage;
            // Check returns at once and does its work on a background task, so the timer starts
            // while the checks are still running.
            CheckManager.Check();
            _dispatcherTimer.Start();
        }
        
        private void CheckManager_AllCheckCompleted(object sender, EventArgs e)
        {
            // This runs on the UI thread, because CheckManager raises the event through
            // Dispatcher.Invoke.
            _isAllCheckCompleted = true;
            _dispatcherTimer.Interval = TimeSpan.FromMilliseconds(FastSpeed);
        }
        
        public event EventHandler<CheckCompletedEventArgs> CheckCompleted;

        protected virtual void OnCheckCompleted(CheckCompletedEventArgs e)
        {
            CheckCompleted?.Invoke(this, e);
        }
    }
}
