// Stand-in for System.Management (WMI) on machines without it, such as Mono on Linux. It holds
// only what RepairOfficeVersion calls and answers Win32_Processor from the machine it runs on.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Connection settings; the local machine needs none.
    /// </summary>
    public class ConnectionOptions
    {
    }

    /// <summary>
    /// The machine and namespace a query runs against; only the local machine is served.
    /// </summary>
    public class ManagementScope
    {
        public ManagementScope(string path, ConnectionOptions options)
        {
        }
    }

    /// <summary>
    /// A WQL query of the form "select ... from Class".
    /// </summary>
    public class ObjectQuery
    {
        public string QueryString { get; }

        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }
    }

    /// <summary>
    /// One row of a query result, read by property name.
    /// </summary>
    public class ManagementObject
    {
        private readonly Dictionary<string, object> _properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        public object this[string propertyName] => _properties[propertyName];
    }

    /// <summary>
    /// Runs a query against the local machine.
    /// </summary>
    public class ManagementObjectSearcher
    {
        private readonly ObjectQuery _query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            _query = query;
        }

        /// <summary>
        /// Win32_Processor gives one row whose AddressWidth is the width of the operating system;
        /// other classes are not served.
        /// </summary>
        public IEnumerable<ManagementObject> Get()
        {
            var match = Regex.Match(_query.QueryString, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase);
            if (!match.Success || !string.Equals(match.Groups[1].Value, "Win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("WMI query not served: " + _query.QueryString);
            }

            var addressWidth = (ushort)(Environment.Is64BitOperatingSystem ? 64 : 32);
            return new[] { new ManagementObject(new Dictionary<string, object> { ["AddressWidth"] = addressWidth }) };
        }
    }
}
