/*
 * Initializes the analytics Collector with the application name, the executing assembly's version
 * string and a fixed key, then lets the base class run its startup.
 */
using System.Reflection;
using System.Windows;
using Sytazo.Updater;

namespace PPTChecker
{
    /// <summary>
    /// 程序入口：初始化统计服务后打开主窗口
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// 统计服务的应用Key
        /// </summary>
        private const string AnalyticsAppKey = "PPTChecker-0d9c4e1a";

        protected override void OnStartup(StartupEventArgs e)
        {
            Collector.Initialize("PPTChecker", Assembly.GetExecutingAssembly().GetName().Version.ToString(), AnalyticsAppKey);
            base.OnStartup(e);
        }
    }
}
