/*
 * Shows a check-passed prompt whose OK button writes the collector's buffer to the cache file
 * under the CheckOk event, then closes the window hosting the control.
 */
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using Sytazo.Updater;

namespace PPTChecker
{
    /// <summary>检查OK提示控件</summary>
    public partial class CheckOkControl : UserControl
    {
        /// <summary>构造函数</summary>
        public CheckOkControl()
        {
            InitializeComponent();
        }

        /// <summary>ok按钮点击事件处理</summary>
        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Saved before closing, so the event is recorded even as the prompt goes away.
            Collector.SaveBufferToCacheFile(EventID.CheckOk);
            Window window = Window.GetWindow(this);                 //提示窗口
            // GetWindow returns null when the control is not hosted in a window, so there is
            // nothing to close.
            if (null != window)                                 //窗口可用
            {
                window.Close();                                     //关闭窗口
            }
        }
    }
}
