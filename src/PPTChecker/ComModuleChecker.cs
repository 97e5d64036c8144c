/*
 * Checks whether PowerPoint's COM class is registered by looking for the
 * PowerPoint.Application\CLSID key under HKEY_CLASSES_ROOT on a background task. Check returns
 * true at once, so the real answer arrives only through ComModuleCheckCompleted, which is raised
 * from that task. A handler must be attached before Check is called, or the event can fire with no
 * one listening. Repair always returns false.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Win32;
using PPTChecker.Resources.Language;

namespace PPTChecker
{
    /// <summary>
    /// 检测PowerPoint的COM组件（PowerPoint.Application）是否已注册，结果通过ComModuleCheckCompleted通知
    /// </summary>
    public class ComModuleChecker : IChecker
    {
        public string Content => StringManager.ProblemComModule;

        public string Reason => StringManager.ReasonComModule;

        public bool IsNeedShowVelsatecWebsite => true;

        public event EventHandler<CheckComModuleArgs> ComModuleCheckCompleted;

        /// <summary>
        /// 在后台查找COM组件并立即返回true，结果由ComModuleCheckCompleted报告
        /// </summary>
        public bool Check()
        {
            Task.Factory.StartNew(() =>
            {
                using (var key = Registry.ClassesRoot.OpenSubKey(@"PowerPoint.Application\CLSID", false))
                {
                    ComModuleCheckCompleted?.Invoke(this, new CheckComModuleArgs(key != null));
                }
            });
            return true;
        }

        /// <summary>
        /// 无法自动修复，需要用户修复Office
        /// </summary>
        public bool Repair()
        {
            return false;
        }
    }
}
