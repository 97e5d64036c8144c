/*
 * Analytics event IDs whose values equal their constant names; the value is the text that gets
 * posted, so changing one changes what is recorded.
 */
namespace PPTChecker
{
    /// <summary>
    /// 统计事件的ID
    /// </summary>
    public static class EventID
    {
        public const string CheckBegin = "CheckBegin";
        public const string ProblemChecker = "ProblemChecker";
        public const string CheckOk = "CheckOk";
        public const string Reparation = "Reparation";
        public const string LookupFailedReason = "LookupFailedReason";
        public const string CheckAgain = "CheckAgain";
        public const string CheckAgainInReason = "CheckAgainInReason";
        public const string LookupFailedReasonBack = "LookupFailedReasonBack";
    }
}
