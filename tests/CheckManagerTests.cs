/*
 * Tests which checkers CheckManager's private AddChecker registers for given service and Link
 * versions in the registry. CheckersAdded writes the requested Version values, calls AddChecker by
 * reflection and returns the checker type names in order, and RegistryCleanup removes only the
 * keys it created.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace PPTChecker.Tests
{
    public class CheckManagerTests
    {
        private static string[] CheckersAdded(string serviceVersion, string linkVersion)
        {
            using (new RegistryCleanup(Registry.LocalMachine, @"SOFTWARE\Sytazo\PPTService"))
            using (new RegistryCleanup(Registry.LocalMachine, @"SOFTWARE\Sytazo\VelsatecLink"))
            {
                if (serviceVersion != null)
                {
                    Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Sytazo\PPTService").SetValue("Version", serviceVersion);
                }
                if (linkVersion != null)
                {
                    Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Sytazo\VelsatecLink").SetValue("Version", linkVersion);
                }

                // CheckerList is static, so clearing it first keeps checkers from earlier calls
                // out of the result.
                CheckManager.CheckerList.Clear();
                // AddChecker is private and static, so it is found by name; renaming it breaks
                // this test at run time, not at compile time.
                typeof(CheckManager).GetMethod("AddChecker", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                return CheckManager.CheckerList.Select(checker => checker.GetType().Name).ToArray();
            }
        }

        [Fact]
        public void CheckersFollowTheServiceVersionAndTheVelsatecLink()
        {
            var service = new[] { "PptServiceInstallmentChecker", "PptServiceRunningStateChecker" };
            var always = service.Concat(new[] { "ComModuleChecker", "EnSettingChecker" }).ToArray();

            Assert.Equal(service, CheckersAdded(null, null));
            Assert.Equal(always, CheckersAdded("1.0.0.457", null));
            Assert.Equal(always.Concat(new[] { "OfficeVersionChecker" }), CheckersAdded("1.0.0.458", null));
            Assert.Equal(always.Concat(new[] { "WpsInstallmentChecker", "OfficeVersionChecker" }), CheckersAdded("1.0.0.551", null));
            Assert.Equal(always.Concat(new[] { "WpsInstallmentChecker" }), CheckersAdded("1.0.0.578", null));

            // The Link check: installed for 458 to 563, not yet compatible for 561 to 704.
            Assert.Equal(always.Concat(new[] { "OfficeVersionChecker", "VelsatecLinkConnectionChecker" }), CheckersAdded("1.0.0.458", "1.0.0.0"));
            Assert.Equal(always.Concat(new[] { "VelsatecLinkConnectionChecker" }), CheckersAdded("1.0.0.704", "1.0.0.0"));
            Assert.Equal(always, CheckersAdded("1.0.0.704", "2.0.0.0"));
            Assert.Equal(always, CheckersAdded("1.0.0.705", "1.0.0.0"));
        }
    }
}
