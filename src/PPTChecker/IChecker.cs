namespace PPTChecker
{
    /// <summary>
    /// 检查项：检查一个问题并尝试修复
    /// </summary>
    public interface IChecker
    {
        /// <summary>
        /// 问题描述
        /// </summary>
        string Content { get; }

        /// <summary>
        /// 无法自动修复时给用户的原因说明
        /// </summary>
        string Reason { get; }

        /// <summary>
        /// 失败原因页是否显示访问官网的链接
        /// </summary>
        bool IsNeedShowVelsatecWebsite { get; }

        /// <summary>
        /// 检查，true：正常，false：有问题
        /// </summary>
        bool Check();

        /// <summary>
        /// 修复，true：修复成功
        /// </summary>
        bool Repair();
    }
}
