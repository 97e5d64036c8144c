using System;
using Microsoft.Win32;

namespace PPTChecker.Tests
{
    /// <summary>
    /// Removes, on dispose, the part of a key path that did not exist when it was made, so a
    /// test deletes only the keys it wrote.
    /// </summary>
    internal sealed class RegistryCleanup : IDisposable
    {
        private readonly RegistryKey _root;
        private readonly string _firstMissing;

        public RegistryCleanup(RegistryKey root, string path)
        {
            _root = root;
            var parts = path.Split('\\');
            for (var i = 1; i <= parts.Length && _firstMissing == null; i++)
            {
                var prefix = string.Join("\\", parts, 0, i);
                using (var key = root.OpenSubKey(prefix))
                {
                    _firstMissing = key == null ? prefix : null;
                }
            }
        }

        public void Dispose()
        {
            if (_firstMissing != null)
            {
                _root.DeleteSubKeyTree(_firstMissing, false);
            }
        }
    }
}
