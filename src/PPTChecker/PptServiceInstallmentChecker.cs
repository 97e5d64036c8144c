/*
 * Fails when PptServiceHelper has no PPTService version, which CheckManager takes as not installed
 * and which stops the remaining checks. Repair always returns false, so this problem always lands
 * in the cannot-auto-repair list, and the UI is asked to show the website.
 */
using PPTChecker.Resources.Language;

namespace PPTChecker
{
    /// <summary>
    /// 检测PPTService是否安装
    /// </summary>
    public class PptServiceInstallmentChecker : IChecker
    {
        public string Content => StringManager.ProblemPptServiceNotInstallment;

        public string Reason => StringManager.ReasonPptServiceNotInstallment;

        public bool IsNeedShowVelsatecWebsite => true;

        public bool Check()
        {
            //如果没找到pptservice则认为其没有安装
            if(string.IsNullOrEmpty( PptServiceHelper.PptServiceVersion))
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        public bool Repair()
        {
            return false;

        }
    }
}
