/*
 * Tests Collector through the analytics cache file and the updater log. Events and errors posted
 * after Initialize are expected in the cache once SaveBufferToCacheFile runs, and an empty key is
 * expected to be logged rather than thrown.
 */
using System.IO;
using Myou;
using Sytazo.Updater;
using Xunit;

namespace PPTChecker.Tests
{
    public class CollectorTests
    {
        [Fact]
        public void EventsLandInTheCacheFileAfterSaveBufferToCacheFile()
        {
            try
            {
                Collector.Initialize("PPTChecker", "1.0.0.0", "test-key");
                Collector.PostEventAsync("CheckBegin");
                Collector.PostEventAsync("ProblemChecker", "PPTChecker.EnSettingChecker");
                Collector.PostErrorMessage("CheckException: boom");
                Collector.SaveBufferToCacheFile("CheckOk");

                var cache = File.ReadAllText(MyouService.CacheFilePath);
                Assert.Contains("CheckBegin", cache);
                // A posted value follows its ID after a tab.
                Assert.Contains("ProblemChecker\tPPTChecker.EnSettingChecker", cache);
                Assert.Contains("CheckException: boom", cache);
                Assert.Contains("CheckOk", cache);
            }
            finally
            {
                // Removing the file keeps earlier content from satisfying a later Contains.
                File.Delete(MyouService.CacheFilePath);
            }
        }

        [Fact]
        public void InitializeWithAnEmptyAppKeyIsLoggedNotThrown()
        {
            try
            {
                Collector.Initialize("PPTChecker", "1.0.0.0", "");

                Assert.Contains("Failed to initialize MYou service", File.ReadAllText(Logger.LogFilePath));
            }
            finally
            {
                // Removing the log means the next check of it sees only new lines.
                File.Delete(Logger.LogFilePath);
            }
        }
    }
}
