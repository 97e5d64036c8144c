/*
 * Reads a version from the VelsatecLink registry key under HKLM and answers two questions from it:
 * whether it is installed, meaning the version is non-empty, and whether it is compatible, meaning
 * the version is absent or at least 2.0.0.0. Each call reads the registry again.
 */
using System;
using Microsoft.Win32;

namespace PPTChecker
{
    /// <summary>
    /// Velsatec Link的安装信息
    /// </summary>
    public class VelsatecLlinkHelper
    {
        private const string VelsatecLinkRegistryKey = @"SOFTWARE\Sytazo\VelsatecLink";

        /// <summary>
        /// 与这些版本的PPTService兼容的第一个Velsatec Link版本
        /// </summary>
        private static readonly Version FirstCompatibleVelsatecLinkVersion = new Version(2, 0, 0, 0);

        /// <summary>
        /// Velsatec Link是否已安装
        /// </summary>
        public bool GetIsVelsatecLinkInstalled()
        {
            return !string.IsNullOrEmpty(GetVelsatecLinkVersion());
        }

        /// <summary>
        /// 没有安装Velsatec Link或其版本与PPTService兼容时为true
        /// </summary>
        public bool GetIsCompatiblePPTService()
        {
            var version = GetVelsatecLinkVersion();
            return string.IsNullOrEmpty(version) || Version.Parse(version) >= FirstCompatibleVelsatecLinkVersion;
        }

        private static string GetVelsatecLinkVersion()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(VelsatecLinkRegistryKey, false))
            {
                return key?.GetValue("Version")?.ToString();
            }
        }
    }
}
