// Stand-in for the Myou analytics SDK. It sends nothing anywhere: posts are kept in memory and
// SaveBufferToCacheFile appends them to a cache file under the user's application-data folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace Myou
{
    /// <summary>
    /// Analytics service; every call but Init throws until an Init has succeeded.
    /// </summary>
    public static class MyouService
    {
        private static readonly object SyncRoot = new object();
        private static readonly List<string> Buffer = new List<string>();
        private static string _appName;

        /// <summary>
        /// The file SaveBufferToCacheFile appends to.
        /// </summary>
        public static string CacheFilePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Myou", "cache.log");

        public static void Init(string appName, string appVersion, string appKey, string channel)
        {
            if (string.IsNullOrEmpty(appKey))
            {
                throw new ArgumentException("An app key is required.", nameof(appKey));
            }

            lock (SyncRoot)
            {
                _appName = $"{appName} {appVersion}";
            }
        }

        public static void PostEventAsync(string id)
        {
            Add("event", id);
        }

        public static void PostEventAsync(string id, string value)
        {
            Add("event", id + "\t" + value);
        }

        public static void PostErrorMessage(string message)
        {
            Add("error", message);
        }

        /// <summary>
        /// Adds the id, appends the buffer to the cache file and empties the buffer.
        /// </summary>
        public static void SaveBufferToCacheFile(string id)
        {
            lock (SyncRoot)
            {
                Add("event", id);
                Directory.CreateDirectory(Path.GetDirectoryName(CacheFilePath));
                File.AppendAllLines(CacheFilePath, Buffer);
                Buffer.Clear();
            }
        }

        private static void Add(string kind, string text)
        {
            lock (SyncRoot)
            {
                if (_appName == null)
                {
                    throw new InvalidOperationException("MyouService.Init has not succeeded.");
                }

                Buffer.Add($"{DateTime.Now:yyyy-MM-dd HH:mm:ss}\t{_appName}\t{kind}\t{text}");
            }
        }
    }
}
