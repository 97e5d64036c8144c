using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace PPTChecker.Tests
{
    public class RepairOfficeVersionTests
    {
        [Fact]
        public void WritesTheOffice14InstallPath()
        {
            var keyPath = Environment.Is64BitOperatingSystem
                ? @"SOFTWARE\Wow6432Node\Microsoft\Office\14.0\Common\InstallRoot"
                : @"SOFTWARE\Microsoft\Office\14.0\Common\InstallRoot";
            using (new RegistryCleanup(Registry.LocalMachine, keyPath))
            {
                var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RepairOfficeVersion.exe");
                using (var process = Process.Start(new ProcessStartInfo(exe) { UseShellExecute = false }))
                {
                    Assert.True(process.WaitForExit(30000));
                }

                using (var key = Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    Assert.Equal(@"C:\Program Files (x86)\Microsoft Office\Office14\", key?.GetValue("path"));
                }
            }
        }
    }
}
