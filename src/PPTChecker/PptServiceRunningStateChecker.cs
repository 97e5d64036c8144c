/*
 * Passes when some running process is named PPTService, matched without regard to case. Repair
 * hands off to PptServiceHelper.RestartPPTService and returns its result.
 */
using System.Diagnostics;
using System.Linq;
using PPTChecker.Resources.Language;

namespace PPTChecker
{
    /// <summary>
    /// 检测PPTService是否正在运行
    /// </summary>
    public class PptServiceRunningStateChecker : IChecker
    {
        public string Content => StringManager.ProblemPptServiceNotRunning;

        public string Reason => StringManager.ReasonPptServiceNotRunning;

        public bool IsNeedShowVelsatecWebsite => false;

        public bool Check()
        {
            return IsProcessExists("PPTService");
        }

        public bool Repair()
        {
            return PptServiceHelper.RestartPPTService();
        }

        private static bool IsProcessExists(string name)
        {
            var processes = Process.GetProcesses();
            // Names are lowercased before comparing, so "PPTService" matches "pptservice". The
            // ".exe" form is matched as well.
            return processes.Select(process => process.ProcessName.ToLower()).Any(processName => processName == "pptservice" || processName == "pptservice.exe");
        }
    }    
}
