using System;
using System.IO;

namespace Sytazo.Updater
{
    /// <summary>
    /// Appends time-stamped lines to a log file under the user's application-data folder; a
    /// failure to write is swallowed, since callers log from their catch blocks.
    /// </summary>
    internal static class Logger
    {
        private static readonly object SyncRoot = new object();

        public static string LogFilePath { get; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sytazo", "Updater", "Updater.log");

        public static void LogMessage(string message)
        {
            try
            {
                lock (SyncRoot)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                    File.AppendAllText(LogFilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {message}{Environment.NewLine}");
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
