/*
 * Event data with one boolean, which ComModuleChecker sets to whether the COM class key exists.
 */
using System;

namespace PPTChecker
{
    /// <summary>
    /// COM组件检查的结果，Result为true表示组件可用
    /// </summary>
    public class CheckComModuleArgs : EventArgs
    {
        public bool Result { get; set; }

        public CheckComModuleArgs(bool result)
        {
            Result = result;
        }
    }
}
