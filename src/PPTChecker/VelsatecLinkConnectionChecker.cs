/*
 * Reports whether ConfigHelper sees the link as connected. Repair is not possible, so the UI is
 * asked to show the website.
 */
using PPTChecker.Resources.Language;

namespace PPTChecker
{
    /// <summary>
    /// 检查LINK连接正常与否，存在LINK软件且需要LINK在线
    /// </summary>
    public class VelsatecLinkConnectionChecker : IChecker
    {
        public string Content => StringManager.ProblemVelsatecLinkConnected;

        public string Reason => StringManager.ReasonVelsatecLinkConnected;

        public bool IsNeedShowVelsatecWebsite => true;

        /// <summary>
        /// Passes when ConfigHelper reports the link as connected.
        /// </summary>
        public bool Check()
        {
            return ConfigHelper.Instance.IsVelsatecLinkConnected;
        }

        public bool Repair()
        {
            // Always false, so a failed connection always ends up in CanNotAutoRepairCheckerList.
            return false;
        }
    }    
}
