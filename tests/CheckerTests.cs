/*
 * Drives each checker through Check and, where it can, Repair against the real registry, the
 * shared config file and live processes. Tests set up state with RegistryCleanup scopes,
 * WriteConfig or RegisterStandIn, and delete the config or log file in finally so the next test
 * starts with no file. After changing the service key a test calls GetPptServerInfo, so
 * PptServiceHelper's static properties match the registry.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Win32;
using Sytazo.Updater;
using Xunit;

namespace PPTChecker.Tests
{
    /// <summary>
    /// Each checker as CheckManager calls it: Check, and Repair where it can repair.
    /// </summary>
    public class CheckerTests
    {
        private const string PptServiceKey = @"SOFTWARE\Sytazo\PPTService";

        /// <summary>
        /// RestartPPTService launches PPTService.exe from this folder once RegisterStandIn stores
        /// it as InstallPath.
        /// </summary>
        private static readonly string StandInFolder = Path.GetFullPath(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "PPTService"));

        private static void WriteConfig(string name, string value)
        {
            var path = ConfigHelper.Instance.ConfigFilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Overwrites the whole file with a Config root holding this one element, so settings
            // from an earlier write are dropped.
            new XDocument(new XElement("Config", new XElement(name, value))).Save(path);
        }

        /// <summary>
        /// Registers the PPTService stand-in as the installed service and reads it as AddChecker does.
        /// </summary>
        private static void RegisterStandIn()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(PptServiceKey))
            {
                key.SetValue("InstallPath", StandInFolder);
                key.SetValue("Version", "1.0.0.560");
            }
            // Without this, the static InstallPath and Version would keep whatever an earlier read
            // found.
            PptServiceHelper.GetPptServerInfo();
        }

        [Fact]
        public void PptServiceInstalledFollowsTheRegistryKey()
        {
            using (new RegistryCleanup(Registry.LocalMachine, PptServiceKey))
            {
                // With no key, both properties become empty and the installed check returns false.
                PptServiceHelper.GetPptServerInfo();
                Assert.False(new PptServiceInstallmentChecker().Check());

                RegisterStandIn();
                Assert.True(new PptServiceInstallmentChecker().Check());
            }
        }

        [Fact]
        public void PptServiceRunningIsRepairedByStartingTheService()
        {
            var checker = new PptServiceRunningStateChecker();
            using (new RegistryCleanup(Registry.LocalMachine, PptServiceKey))
            {
                try
                {
                    Assert.False(checker.Check());
                    // Without an installed service the start fails: logged, and Repair is false.
                    PptServiceHelper.GetPptServerInfo();
                    Assert.False(checker.Repair());
                    // The log line is the exception's ToString, which contains its type name, so
                    // "Exception" matches any caught type.
                    Assert.Contains("Exception", File.ReadAllText(Logger.LogFilePath));

                    RegisterStandIn();
                    Assert.True(checker.Repair());
                    // The stand-in needs a moment before its process carries the service's name, and
                    // under Mono reading the name of a process that ends meanwhile throws.
                    Assert.True(SpinWait.SpinUntil(() =>
                    {
                        try
                        {
                            // Polled for up to 5000 ms; a false return at timeout fails the
                            // assertion.
                            return checker.Check();
                        }
                        catch (InvalidOperationException)
                        {
                            return false;
                        }
                    }, 5000));
                }
                finally
                {
                    // Kills every process with the service's name, including the one started here,
                    // so later tests see none running.
                    foreach (var process in Process.GetProcessesByName("PPTService"))
                    {
                        process.Kill();
                    }
                    // Removes the log so that a later Contains on it sees only text written after
                    // this point.
                    File.Delete(Logger.LogFilePath);
                }
            }
        }

        [Fact]
        public void ComModuleCheckReportsWhetherPowerPointIsRegistered()
        {
            const string classKey = @"PowerPoint.Application\CLSID";
            using (new RegistryCleanup(Registry.ClassesRoot, classKey))
            {
                Assert.False(CheckComModule());

                // Dispose only closes the handle; the key stays until RegistryCleanup deletes it.
                Registry.ClassesRoot.CreateSubKey(classKey).Dispose();
                Assert.True(CheckComModule());
            }
        }

        private static bool CheckComModule()
        {
            // Check returns true before the lookup ends, so the result is awaited through the
            // event, bounded at 5000 ms.
            var result = new TaskCompletionSource<bool>();
            var checker = new ComModuleChecker();
            checker.ComModuleCheckCompleted += (sender, e) => result.TrySetResult(e.Result);
            Assert.True(checker.Check());
            Assert.True(result.Task.Wait(5000));
            return result.Task.Result;
        }

        [Fact]
        public void En3SettingIsRepairedByTurningIsNeedStartOn()
        {
            var checker = new EnSettingChecker();
            try
            {
                // With no config file the check fails, just as it does with IsNeedStart written as
                // False.
                Assert.False(checker.Check());
                WriteConfig("IsNeedStart", "False");
                Assert.False(checker.Check());

                Assert.True(checker.Repair());
                Assert.True(checker.Check());
            }
            finally
            {
                // Deleting the file returns later tests to the no-file state, where every setting
                // reads as null.
                File.Delete(ConfigHelper.Instance.ConfigFilePath);
            }
        }

        [Fact]
        public void WpsAndVelsatecLinkChecksFollowTheirSettings()
        {
            try
            {
                // With no file, IsWpsInstalled and IsVelsatecLinkConnected both read false, so the
                // first check passes and the second fails.
                Assert.True(new WpsInstallmentChecker().Check());
                Assert.False(new VelsatecLinkConnectionChecker().Check());

                WriteConfig("IsWpsInstalled", "True");
                Assert.False(new WpsInstallmentChecker().Check());

                // WriteConfig replaces the file, so IsWpsInstalled is gone again when the
                // connection check runs.
                WriteConfig("IsVelsatecLinkConnected", "True");
                Assert.True(new VelsatecLinkConnectionChecker().Check());
            }
            finally
            {
                File.Delete(ConfigHelper.Instance.ConfigFilePath);
            }
        }

        [Fact]
        public void OfficeVersionFailsForUnknownAndOffice2000AndIsRepairedByRepairOfficeVersion()
        {
            var checker = new OfficeVersionChecker();
            // On a 64-bit OS the key sits under Wow6432Node, the registry's 32-bit view.
            var installRoot = Environment.Is64BitOperatingSystem
                ? @"SOFTWARE\Wow6432Node\Microsoft\Office\14.0\Common\InstallRoot"
                : @"SOFTWARE\Microsoft\Office\14.0\Common\InstallRoot";
            using (new RegistryCleanup(Registry.LocalMachine, installRoot))
            {
                try
                {
                    WriteConfig("OfficeVersion", "Unknown");
                    Assert.False(checker.Check());
                    WriteConfig("OfficeVersion", "Office2000");
                    Assert.False(checker.Check());
                    // Only the exact texts Unknown and Office2000 are expected to fail; office2000
                    // in lower case passes.
                    WriteConfig("OfficeVersion", "office2000");
                    Assert.True(checker.Check());

                    PptServiceHelper.GetPptServerInfo();
                    Assert.True(checker.Repair());
                    using (var key = Registry.LocalMachine.OpenSubKey(installRoot))
                    {
                        // Repair is expected to write the Office14 folder under Program Files
                        // (x86) as the path value.
                        Assert.Equal(@"C:\Program Files (x86)\Microsoft Office\Office14\", key?.GetValue("path"));
                    }
                }
                finally
                {
                    File.Delete(ConfigHelper.Instance.ConfigFilePath);
                    File.Delete(Logger.LogFilePath);
                }
            }
        }
    }
}
