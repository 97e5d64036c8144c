/*
 * Fails when ConfigHelper.Instance.IsWpsInstalled is true. Repair always returns false, so the
 * problem is left for the user.
 */
using PPTChecker.Resources.Language;

namespace PPTChecker
{
    public class WpsInstallmentChecker : IChecker
    {
        public string Content => StringManager.ProblemWpsInstalled;

        public string Reason => StringManager.ReasonWpsInstalled;

        public bool IsNeedShowVelsatecWebsite => false;

        public bool Check()
        {
            return !ConfigHelper.Instance.IsWpsInstalled;
        }

        public bool Repair()
        {
            return false;
        }
    }
}
