/*
 * Checks the ConfigHelper IsNeedStart flag and passes when it is true. Repair sets the flag to
 * true.
 */
using PPTChecker.Resources.Language;

namespace PPTChecker
{
    public class EnSettingChecker : IChecker
    {
        public string Content => StringManager.ProblemEn3NotOpenPptService;

        public string Reason => StringManager.ReasonEn3NotOpenPptService;

        public bool IsNeedShowVelsatecWebsite => false;

        /// <summary>
        /// 检测暂不开启PPT功能项是否为开启状态
        /// </summary>
        /// <returns></returns>
        public bool Check()
        {
            return ConfigHelper.Instance.IsNeedStart;
        }

        public bool Repair()
        {
            //打开暂不开启PPT功能项
            ConfigHelper.Instance.IsNeedStart = true;
            // Repair returns the value read back after the write instead of assuming it succeeded.
            return ConfigHelper.Instance.IsNeedStart;
        }
    }

    
}
