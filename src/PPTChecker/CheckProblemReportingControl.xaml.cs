/*
 * Lists the problems found by the last check, runs the repair and shows its progress row by row,
 * and after the repair shows either an OK button or a button that opens the failure reasons. Rows
 * come from CheckManager's static lists, so the control has to be built after a check has filled
 * them. Repair progress comes back through three static CheckManager events, all raised on the UI
 * thread. Choosing to check again removes those handlers before CheckAgain is raised.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using PPTChecker.Resources.Language;
using Sytazo.Updater;

namespace PPTChecker
{
    /// <summary>
    /// CheckProblemReportingControl.xaml 的交互逻辑
    /// </summary>
    public partial class CheckProblemReportingControl 
    {
        /// <summary>
        /// Counts only successful repairs, and is shown in RepairedCountTextBlock as each one
        /// arrives.
        /// </summary>
        private int _repairedOkCount;
        /// <summary>
        /// Holds one row per problem checker, in ProblemCheckerList order. Repair events find their
        /// rows by Problem text, not by position.
        /// </summary>
        private ObservableCollection<ProblemItem> _problemItems;

        /// <summary>
        /// Reads ProblemCheckerList once here, so the control must be created after a check has
        /// finished.
        /// </summary>
        public CheckProblemReportingControl()
        {
            InitializeComponent();            
            InitProblemItem();
            // These static events are subscribed here and removed when the user checks again, since
            // this control is then discarded.
            CheckManager.SingleRepairBegin += CheckManager_SingleRepairBegin;
            CheckManager.SingleRepairCompleted += CheckManager_SingleRepairCompleted;
            CheckManager.AllRepairCompleted += CheckManager_AllRepairCompleted;
        }
        
        public event EventHandler CheckAgain;

        protected virtual void OnCheckAgain()
        {
            // The events are static, so they would keep calling this control after it is replaced;
            // they are removed before CheckAgain is raised.
            CheckManager.SingleRepairBegin -= CheckManager_SingleRepairBegin;
            CheckManager.SingleRepairCompleted -= CheckManager_SingleRepairCompleted;
            CheckManager.AllRepairCompleted -= CheckManager_AllRepairCompleted;
            CheckAgain?.Invoke(this, EventArgs.Empty);
        }



        private void InitProblemItem()
        {            
            _problemItems = new ObservableCollection<ProblemItem>();
            foreach (var checker in CheckManager.ProblemCheckerList)
            {
                // Every row starts as needing repair, with the third argument false. The failure
                // list passes each checker's IsNeedShowVelsatecWebsite there instead.
                _problemItems.Add(new ProblemItem(checker.Content, StringManager.SuggestionNeedRepair, false));
            }
            ProblemListBox.ItemsSource = _problemItems;
            // The count includes every problem checker, so two checkers with the same Content give
            // two rows.
            ProblemCountTextBlock.Text = _problemItems.Count.ToString();
        }
       
        private void RepairButton_OnClick(object sender, RoutedEventArgs e)
        {
            Collector.PostEventAsync(EventID.Reparation);
            _repairedOkCount = 0;
            // Disabled so a second Repair cannot start while the first background task is still
            // going through ProblemCheckerList.
            RepairButton.IsEnabled = false;
            RepairButton.Content = StringManager.SuggestionRepairing;
            // Every row is marked as waiting first; SingleRepairBegin then moves one row at a time
            // to repairing.
            SetAllProblemRepairingState();
            WarningStackPanel.Visibility = Visibility.Collapsed;
            RepairStackPanel.Visibility = Visibility.Visible;
            // Repair returns at once. The three handlers subscribed in the constructor then update
            // the rows as each checker is handled.
            CheckManager.Repair();
        }

        private void CheckManager_SingleRepairBegin(object sender, CheckArgs e)
        {
            // Items are matched by Content text, so checkers with the same Content update the same
            // rows together.
            SetState(e.Checker.Content, StringManager.SuggestionRepairing, new SolidColorBrush(Color.FromRgb(68, 68, 68)));
        }

        private void CheckManager_SingleRepairCompleted(object sender, CheckWithResultArgs e)
        {
            if (e.Result)
            {
                // Only successes are counted; the count is reset when the repair button is
                // pressed.
                _repairedOkCount++;
                RepairedCountTextBlock.Text = _repairedOkCount.ToString();
                SetState(e.Checker.Content, StringManager.SuggestionRepairSuccessfully, new SolidColorBrush(Color.FromRgb(104, 177, 10)));
            }
            else
            {
                SetState(e.Checker.Content, StringManager.SuggestionRepairFailed, new SolidColorBrush(Color.FromRgb(227, 88, 55)));
            }

        }

        /// <summary>
        /// The repair button is hidden in both branches. Any item in CanNotAutoRepairCheckerList
        /// shows the failed button; otherwise only OK is shown.
        /// </summary>
        private void CheckManager_AllRepairCompleted(object sender, EventArgs e)
        {
            //判断修复失败的列表是否有数据
            if (CheckManager.CanNotAutoRepairCheckerList.Any())
            {
                FailedButton.Visibility = Visibility.Visible;
                RepairButton.Visibility = Visibility.Collapsed;
                OkButton.Visibility = Visibility.Collapsed;
            }

            else
            {
                FailedButton.Visibility = Visibility.Collapsed;
                RepairButton.Visibility = Visibility.Collapsed;
                OkButton.Visibility = Visibility.Visible;
            }
        }

        private void SetAllProblemRepairingState()
        {
            // Only the text changes here; each row keeps its current SuggestionColor until
            // SetState sets it.
            foreach (var suggestionItem in _problemItems)
            {
                suggestionItem.Suggestion = StringManager.SuggestionWaitForRepairing;
            }
        }

        /// <summary>
        /// Compares with string equality, so a Content that matches no row changes nothing.
        /// </summary>
        private void SetState(string problem, string suggestion, Brush suggestionColor)
        {
            // Every row whose Problem equals this text is updated, not just the first one.
            foreach (var problemItem in _problemItems.Where(problemItem => problemItem.Problem == problem))
            {
                problemItem.Suggestion = suggestion;
                problemItem.SuggestionColor = suggestionColor;
            }
        }

        private void FailedButton_OnClick(object sender, RoutedEventArgs e)
        {
            Collector.PostEventAsync(EventID.LookupFailedReason);
            //FAQ的Listbox要根据manager中的提供数据，不能随意添加
            var failedReasonItem = new ObservableCollection<ProblemItem>();
            // The list is built again from CanNotAutoRepairCheckerList each time the button is
            // pressed.
            foreach (var checker in CheckManager.CanNotAutoRepairCheckerList)
            {
                // The third argument is true only for checkers such as
                // VelsatecLinkConnectionChecker, whose IsNeedShowVelsatecWebsite returns true.
                failedReasonItem.Add(new ProblemItem(checker.Content, checker.Reason, checker.IsNeedShowVelsatecWebsite));
            }
            FailedReasonListBox.ItemsSource = failedReasonItem;
            // The as-cast gives null when the resource is not a Storyboard, and the ?. call then
            // skips the animation without throwing.
            var storyboard=this.Resources["Storyboard.ShowReason"] as Storyboard;
            storyboard?.Begin();

        }

        private void CheckAgainButton_OnClick(object sender, RoutedEventArgs e)
        {
            Collector.PostEventAsync(EventID.CheckAgain);
            // Both check-again buttons go through OnCheckAgain and differ only in the event ID
            // they post.
            OnCheckAgain();
        }

        private void CheckAgainButton2_OnClick(object sender, RoutedEventArgs e)
        {
            Collector.PostEventAsync(EventID.CheckAgainInReason);
            OnCheckAgain();
        }

        private void BackButton_OnClick(object sender, RoutedEventArgs e)
        {
            Collector.PostEventAsync(EventID.LookupFailedReasonBack);
            // Only switches the view back; the reason list keeps its ItemsSource until the failed
            // button is pressed again.
            var storyboard = this.Resources["Storyboard.ShowProblem"] as Storyboard;
            storyboard?.Begin();
        }

        /// <summary>
        /// If the system cannot open the link, Internet Explorer is tried next; both failures are
        /// only logged.
        /// </summary>
        private void Hyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passing the address alone relies on the shell opening it with the system's
                // default handler.
                Process.Start(StringManager.VelsatecWebsite);
            }
            catch (Exception exception)
            {
                Logger.LogMessage(exception.ToString());
                try
                {
                    Process.Start(new ProcessStartInfo("IExplore.exe", StringManager.VelsatecWebsite));
                }
                catch (Exception ex)
                {
                    Logger.LogMessage(ex.ToString());
                }
            }
        }
    }
    
}
