/*
 * Holds the PPT service's install folder and version read from HKLM, and restarts the service.
 * GetPptServerInfo must run before RestartPPTService, since the restart builds the executable path
 * from the stored folder, and before the first read both properties are null. The restart kills
 * every process with the service's name, waits for each to exit, then starts the executable from
 * the install folder; any exception is logged and turns into false.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Sytazo.Updater;

namespace PPTChecker
{
    /// <summary>
    /// PPTService的安装信息和重启
    /// </summary>
    public static class PptServiceHelper
    {
        private const string PptServiceRegistryKey = @"SOFTWARE\Sytazo\PPTService";
        private const string PptServiceProcessName = "PPTService";

        /// <summary>
        /// PPTService的版本，未安装时为空
        /// </summary>
        public static string PptServiceVersion { get; private set; }

        /// <summary>
        /// PPTService的安装目录，未安装时为空
        /// </summary>
        public static string PptServiceInstallPath { get; private set; }

        /// <summary>
        /// 从注册表读取PPTService的安装目录和版本
        /// </summary>
        public static void GetPptServerInfo()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(PptServiceRegistryKey, false))
            {
                PptServiceInstallPath = key?.GetValue("InstallPath")?.ToString() ?? string.Empty;
                PptServiceVersion = key?.GetValue("Version")?.ToString() ?? string.Empty;
            }
        }

        /// <summary>
        /// 结束所有PPTService进程，再从安装目录启动PPTService.exe
        /// </summary>
        /// <returns>true：已启动</returns>
        public static bool RestartPPTService()
        {
            try
            {
                foreach (var process in Process.GetProcessesByName(PptServiceProcessName))
                {
                    process.Kill();
                    // Waiting lets the old instance be gone before the new one starts.
                    process.WaitForExit();
                }

                var exePath = Path.Combine(PptServiceInstallPath ?? string.Empty, PptServiceProcessName + ".exe");
                // A null from Start gives false, while a failure to start throws and is caught
                // below.
                return Process.Start(new ProcessStartInfo(exePath) { UseShellExecute = false, WorkingDirectory = PptServiceInstallPath }) != null;
            }
            catch (Exception e)
            {
                Logger.LogMessage(e.ToString());
                return false;
            }
        }
    }
}
