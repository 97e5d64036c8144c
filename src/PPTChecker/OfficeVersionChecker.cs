/*
 * Flags an Office version recorded in ConfigHelper as "Unknown" or "Office2000", and repairs it by
 * launching RepairOfficeVersion.exe from the application folder with elevation. After the helper
 * runs, PPTService is restarted. Success is judged by whether the 14.0 InstallRoot "path" value
 * exists in the registry, looked up first under SOFTWARE\Microsoft and then under Wow6432Node.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using PPTChecker.Resources.Language;

namespace PPTChecker
{
    /// <summary>
    /// 检测office版本信息正常与否，office版本为Unknown或Office2000时视为异常
    /// </summary>
    public class OfficeVersionChecker : IChecker
    {
        private static readonly string OfficeUnknown = "Unknown";
        private static readonly string Office2000 = "Office2000";
        private static readonly string RepairOfficeVersionExe = "RepairOfficeVersion.exe";
        public string Content => StringManager.ProblemOfficeVersion;

        public string Reason => StringManager.ReasonOfficeVersion;

        public bool IsNeedShowVelsatecWebsite => false;

        public bool Check()
        {
            var officeVersion = ConfigHelper.Instance.OfficeVersion;
            return officeVersion != OfficeUnknown && officeVersion != Office2000;
        }

        public bool Repair()
        {
            try
            {
                var repairOfficeVersionPath= Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RepairOfficeVersionExe);
                // The "runas" verb asks Windows to start the helper elevated.
                var repairProcess = new Process
                {
                    StartInfo = new ProcessStartInfo(repairOfficeVersionPath)
                    {
                        Verb = "runas",
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden
                    }

                };
                repairProcess.Start();
                //等待2s让以管理员身份运行的程序来执行对应的代码
                repairProcess.WaitForExit(2000);
                // WaitForExit(2000) returns after at most 2 s, whether or not the helper has
                // exited.
                repairProcess.Dispose();
                PptServiceHelper.RestartPPTService();
                //刚执行完修改注册表之后可能获取不到对应的信息，因此等待2s
                Thread.Sleep(2000);
                return GetRegeditState();

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 检查对应的office安装路径的注册表是否存在
        /// </summary>
        /// <returns>true：存在，false：不存在</returns>
        private static bool GetRegeditState()
        {
            string officeInstallDir = null;
            var regkey = Registry.LocalMachine.OpenSubKey(
                    @"SOFTWARE\Microsoft\Office\14.0\Common\InstallRoot", false);

            if (regkey != null)
            {
                // A missing "path" value gives null through ?., and the lookup then falls through
                // to the Wow6432Node key.
                officeInstallDir = regkey.GetValue("path")?.ToString();
                regkey.Dispose();
            }

            if (string.IsNullOrEmpty(officeInstallDir))
            {
                regkey = Registry.LocalMachine.OpenSubKey(
                    @"SOFTWARE\Wow6432Node\Microsoft\Office\14.0\Common\InstallRoot", false);

                if (regkey != null)
                {
                    officeInstallDir = regkey.GetValue("path")?.ToString();
                    regkey.Dispose();
                }
            }
          
            // The result comes only from the registry; ConfigHelper.OfficeVersion is not read
            // again.
            return !string.IsNullOrEmpty(officeInstallDir);
        }
    }
}
