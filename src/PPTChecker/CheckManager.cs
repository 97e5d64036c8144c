/*
 * Schedules checks and repairs over shared static lists of IChecker instances. Check clears the
 * lists, builds the checker list from the installed PPTService version, runs each checker on a
 * background task, gathers failures in ProblemCheckerList, and raises per-item and final events on
 * the UI dispatcher. Repair walks the ProblemCheckerList left by the last Check, calls each
 * checker's Repair, and records failures in CanNotAutoRepairCheckerList, so a Check must finish
 * before Repair starts. IsChecking and IsRepairing report whether a run is in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.Updater;

namespace PPTChecker
{
    /// <summary>
    /// 问题检查、修复的调度类
    /// </summary>
    internal class CheckManager
    {
        public static bool IsChecking { get; private set; }
        public static bool IsRepairing { get; private set; }
        
        /// <summary>
        /// 检查项
        /// </summary>
        public static List<IChecker> CheckerList { get; }= new List<IChecker>();

        /// <summary>
        /// 有问题的检查项
        /// </summary>
        public static List<IChecker> ProblemCheckerList { get;  }= new List<IChecker>();

        /// <summary>
        /// 修复失败的项
        /// </summary>
        public static List<IChecker> CanNotAutoRepairCheckerList { get; } = new List<IChecker>();

        /// <summary>
        /// These are kept as fields so the loop in Check can recognise the two service checkers by
        /// identity, and so the COM handler can add its own checker.
        /// </summary>
        private static ComModuleChecker _comModuleChecker;
        private static PptServiceInstallmentChecker _pptServiceInstallmentChecker;
        private static PptServiceRunningStateChecker _pptServiceRunningStateChecker;        
        
        /// <summary>
        /// 开始检测
        /// </summary>
        public static void Check()
        {
            IsChecking = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Clearing inside the task resets all three lists, including repair failures
                    // from a previous run.
                    ClearList();
                    AddChecker();
                    foreach (var checker in CheckerList)
                    {
                        // A false result from Check means the checker found a problem.
                        if (!checker.Check())
                        {
                            Collector.PostEventAsync(EventID.ProblemChecker,checker.GetType().ToString());
                            ProblemCheckerList.Add(checker);
                            //找不到pptservice或者pptservice未运行无法继续通知UI进行检测，所以终止后面的检测
                            if (checker == _pptServiceInstallmentChecker || checker == _pptServiceRunningStateChecker)
                            {
                                break;
                            }
                            // Only failing checkers raise SingleCheckCompleted, and always with
                            // Result false. The two service checkers break out of the loop before
                            // reaching this line, so for them only AllCheckCompleted reaches the
                            // UI.
                            Application.Current.Dispatcher.Invoke(() => OnSingleCheckCompleted(new CheckWithResultArgs(checker, false)));
                        }
                    }

                    if (!ProblemCheckerList.Any())
                    {
                        // PPTService is restarted only when the loop found no problem.
                        PptServiceHelper.RestartPPTService();
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged, not rethrown. The finally block still raises
                    // AllCheckCompleted, so a UI waiting on it is not left hanging.
                    Collector.PostErrorMessage($"CheckException: {e.Message}");
                    Logger.LogMessage(e.ToString());
                }
                finally
                {
                    // IsChecking is cleared before the event, so handlers already see it as false.
                    IsChecking = false;
                    Application.Current.Dispatcher.Invoke(OnAllCheckCompleted);
                }
            });
        }

        private static void AddChecker()
        {
            _pptServiceInstallmentChecker = new PptServiceInstallmentChecker();
            _pptServiceRunningStateChecker = new PptServiceRunningStateChecker();
            CheckerList.Add( _pptServiceInstallmentChecker);
            CheckerList.Add(_pptServiceRunningStateChecker);
            // GetPptServerInfo fills PptServiceVersion. When that stays empty, the list holds only
            // the two service checkers, and the installment checker fails first and ends the loop.
            PptServiceHelper.GetPptServerInfo();
            if (string.IsNullOrEmpty(PptServiceHelper.PptServiceVersion))
            {
                return;
            }

            _comModuleChecker = new ComModuleChecker();
            // The handler lets the COM checker report itself as a problem through its own event,
            // on top of the result seen by the loop.
            _comModuleChecker.ComModuleCheckCompleted += _comModuleChecker_ComModuleCheckCompleted;
            
            CheckerList.Add(_comModuleChecker);
            CheckerList.Add(new EnSettingChecker());
            // Version.Parse throws on a malformed string, and the catch in Check then ends the
            // run.
            var versionOfPptService = Version.Parse(PptServiceHelper.PptServiceVersion);

            if (versionOfPptService >= new Version(1, 0, 0, 551)&&versionOfPptService<=new Version(1, 0, 0, 578))
            {
                CheckerList.Add(new WpsInstallmentChecker());
            }

            if (versionOfPptService >= new Version(1, 0, 0, 458)&&versionOfPptService<=new Version(1, 0, 0, 563))
            {
                CheckerList.Add(new OfficeVersionChecker());
            }

            if (versionOfPptService >= new Version(1, 0, 0, 458)&&versionOfPptService<=new Version(1, 0, 0, 563))
            {
                if (new VelsatecLlinkHelper().GetIsVelsatecLinkInstalled())
                {
                    CheckerList.Add(new VelsatecLinkConnectionChecker());
                }
            }

            // This range overlaps the one above, so for 561 to 563 the checker is added only when
            // it is not there yet.
            if (versionOfPptService >= new Version(1, 0, 0, 561)&&versionOfPptService <= new Version(1, 0, 0, 704))
            {
                if (new VelsatecLlinkHelper().GetIsCompatiblePPTService() == false && !CheckerList.OfType<VelsatecLinkConnectionChecker>().Any())
                {
                    CheckerList.Add(new VelsatecLinkConnectionChecker());
                }
            }
        }

        /// <summary>
        /// A false Result means a problem. Contains keeps the checker from being listed twice when
        /// the loop has already added it.
        /// </summary>
        private static void _comModuleChecker_ComModuleCheckCompleted(object sender, CheckComModuleArgs e)
        {
            if (e.Result)
            {
                return;
            }

            if (!ProblemCheckerList.Contains(_comModuleChecker))
            {
                ProblemCheckerList.Add(_comModuleChecker);
            }
        }

        /// <summary>
        /// 开始修复
        /// </summary>
        public static void Repair()
        {
            IsRepairing = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    foreach (var checker in ProblemCheckerList)
                    {
                        // SingleRepairBegin is raised before each Repair call, so the UI can mark
                        // the item being worked on.
                        Application.Current.Dispatcher.Invoke(() => OnSingleRepairBegin(new CheckArgs(checker)));
                        var repairResult = checker.Repair();
                        if (!repairResult)
                        {
                            // A failed repair is still reported through SingleRepairCompleted,
                            // with Result false.
                            CanNotAutoRepairCheckerList.Add(checker);
                        }
                        Application.Current.Dispatcher.Invoke(() => OnSingleRepairCompleted(new CheckWithResultArgs(checker, repairResult)));                        
                    }
                }
                catch (Exception e)
                {
                    Collector.PostErrorMessage($"RepairException: {e.Message}");
                    Logger.LogMessage(e.ToString());
                }
                finally
                {
                    // As in Check, the flag is cleared and AllRepairCompleted is raised even after
                    // an exception.
                    IsRepairing = false;
                    Application.Current.Dispatcher.Invoke(OnAllRepairCompleted);
                }
            });
        }

        private static void ClearList()
        {
            CheckerList.Clear();
            ProblemCheckerList.Clear();
            CanNotAutoRepairCheckerList.Clear();
        }

        /// <summary>
        /// 单个检查项完成后发生
        /// </summary>
        public static event EventHandler<CheckWithResultArgs> SingleCheckCompleted;

        private static void OnSingleCheckCompleted(CheckWithResultArgs e)
        {
            // All of these static events are raised with a null sender.
            SingleCheckCompleted?.Invoke(null, e);
        }

        public static event EventHandler AllCheckCompleted;

        private static void OnAllCheckCompleted()
        {
            // The args are null here too, so handlers must not read e.
            AllCheckCompleted?.Invoke(null, null);
        }

        public static event EventHandler<CheckArgs> SingleRepairBegin;

        private static void OnSingleRepairBegin(CheckArgs e)
        {
            SingleRepairBegin?.Invoke(null, e);
        }

        public static event EventHandler<CheckWithResultArgs> SingleRepairCompleted;

        private static void OnSingleRepairCompleted(CheckWithResultArgs e)
        {
            SingleRepairCompleted?.Invoke(null, e);
        }

        public static event EventHandler AllRepairCompleted;

        private static void OnAllRepairCompleted()
        {
            AllRepairCompleted?.Invoke(null, null);
        }
        
    }

    /// <summary>
    /// Result is the check outcome in SingleCheckCompleted, where it is always false, and the
    /// repair outcome in SingleRepairCompleted.
    /// </summary>
    public class CheckWithResultArgs : EventArgs
    {
        public IChecker Checker { get; set; }
        public bool Result { get; set; }

        public CheckWithResultArgs(IChecker checker, bool result)
        {
            Checker = checker;
            Result = result;
        }
    }

    public class CheckArgs : EventArgs
    {
        public IChecker Checker { get; set; }
        public CheckArgs(IChecker checker)
        {
            Checker = checker;
        }
    }
}
