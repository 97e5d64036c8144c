/*
 * Holds the interface text as compile-time constants: seven Problem and Reason pairs, one for each
 * checked problem, where a checker returns the first as Content and the second as Reason, as
 * ComModuleChecker does; five Suggestion texts; and a support web address. Because they are const,
 * other assemblies compile the values in and need rebuilding after a change.
 */
namespace PPTChecker.Resources.Language
{
    /// <summary>
    /// 界面上显示的文字
    /// </summary>
    public static class StringManager
    {
        public const string ProblemPptServiceNotInstallment = "未检测到PPT服务";
        public const string ReasonPptServiceNotInstallment = "电脑上没有安装PPT服务，请重新安装后再检测。";

        public const string ProblemPptServiceNotRunning = "PPT服务未运行";
        public const string ReasonPptServiceNotRunning = "PPT服务无法启动，请重启电脑后再检测。";

        public const string ProblemComModule = "PowerPoint组件不可用";
        public const string ReasonComModule = "未找到PowerPoint的COM组件，请修复或重新安装Office。";

        public const string ProblemEn3NotOpenPptService = "PPT功能未开启";
        public const string ReasonEn3NotOpenPptService = "无法开启PPT功能，请在软件设置中手动开启。";

        public const string ProblemWpsInstalled = "已安装WPS，会影响PPT服务";
        public const string ReasonWpsInstalled = "WPS会接管PPT文件的打开，请卸载WPS或将PPT文件的默认打开方式改为PowerPoint。";

        public const string ProblemOfficeVersion = "Office版本信息异常";
        public const string ReasonOfficeVersion = "无法修复Office版本信息，请修复或重新安装Office。";

        public const string ProblemVelsatecLinkConnected = "Velsatec Link未连接";
        public const string ReasonVelsatecLinkConnected = "Velsatec Link不在线，请启动Velsatec Link并确认已连接后再检测。";

        /// <summary>
        /// Texts for ProblemItem.Suggestion, running from needing repair through waiting and
        /// repairing to success or failure.
        /// </summary>
        public const string SuggestionNeedRepair = "需要修复";
        public const string SuggestionWaitForRepairing = "等待修复";
        public const string SuggestionRepairing = "修复中";
        public const string SuggestionRepairSuccessfully = "修复成功";
        public const string SuggestionRepairFailed = "修复失败";

        public const string VelsatecWebsite = "https://www.velsatec.com/support";
    }
}
