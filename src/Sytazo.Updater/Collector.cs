/*
 * Wraps each MyouService call in a try/catch that writes the exception message through
 * Logger.LogMessage, so failures never reach the caller. Every method returns void and reports
 * nothing back, so a caller cannot tell whether a call succeeded.
 */
using Myou;
using System;

namespace Sytazo.Updater
{
    internal static class Collector
    {
        public static void Initialize(string appName, string appVersion, string appKey)
        {
            try
            {
                MyouService.Init(appName, appVersion, appKey, "");
            }
            catch (Exception ex)
            {
                Logger.LogMessage($"Failed to initialize MYou service: {ex.Message}");
            }
        }

        public static void PostEventAsync(string id)
        {
            try
            {
                // Whatever this call returns is not awaited here, so only exceptions raised during
                // the call itself reach this catch.
                MyouService.PostEventAsync(id);
            }
            catch (Exception ex)
            {
                Logger.LogMessage($"Failed to PostEventAsync: {ex.Message}");
            }
        }

        public static void PostEventAsync(string id, string value)
        {
            try
            {
                MyouService.PostEventAsync(id, value);
            }
            catch (Exception ex)
            {
                // Both PostEventAsync overloads log the same text, so the log does not show which
                // overload failed.
                Logger.LogMessage($"Failed to PostEventAsync: {ex.Message}");
            }
        }

        public static void PostErrorMessage(string message)
        {
            try
            {
                MyouService.PostErrorMessage(message);
            }
            catch (Exception ex)
            {
                Logger.LogMessage($"Failed to PostErrorMessage: {ex.Message}");
            }
        }

        public static void SaveBufferToCacheFile(string id)
        {
            try
            {
                MyouService.SaveBufferToCacheFile(id);
            }
            catch (Exception ex)
            {
                // A failed save is only logged, with nothing retried.
                Logger.LogMessage($"Failed to SaveBufferToCacheFile: {ex.Message}");
            }
        }
    }
}
