/*
 * Switches the window's content between three views: the check view on start, then, when it
 * reports completion, either the success view or the problem report. The report's CheckAgain puts
 * a new check view in place, so each run starts with a fresh control and a fresh subscription.
 */
namespace PPTChecker
{
    /// <summary>
    /// 主窗口：先显示检测界面，检测完成后显示结果界面
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            ShowCheckControl();
        }

        private void ShowCheckControl()
        {
            var checkControl = new CheckControl();
            checkControl.CheckCompleted += CheckControl_CheckCompleted;
            Content = checkControl;
        }

        /// <summary>
        /// 问题报告界面在构造时读取本次检测的问题，所以在检测完成时才创建
        /// </summary>
        private void CheckControl_CheckCompleted(object sender, CheckCompletedEventArgs e)
        {
            if (e.IsOk)
            {
                Content = new CheckOkControl();
                return;
            }

            var problemReportingControl = new CheckProblemReportingControl();
            problemReportingControl.CheckAgain += (s, args) => ShowCheckControl();
            Content = problemReportingControl;
        }
    }
}
