// Stand-in for System.Management (WMI), which throws under Mono: the searcher answers the WQL classes the callers
// query from this machine: Win32_OperatingSystem (Caption from /etc/os-release, Version from the OS version) and
// Win32_Processor (AddressWidth, the OS's 32 or 64 bits).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ConnectionOptions { }

    public class ManagementScope
    {
        /// <summary>
        /// The path and options are ignored here; System.Management connects to the machine and
        /// namespace the path names.
        /// </summary>
        public ManagementScope(string path, ConnectionOptions options) { }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString) { QueryString = queryString; }
        public string QueryString { get; }
    }

    public class ManagementObject
    {
        readonly Dictionary<string, object> properties;
        internal ManagementObject(Dictionary<string, object> properties) { this.properties = properties; }
        public object this[string propertyName] => properties[propertyName];
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementObject> items;
        internal ManagementObjectCollection(List<ManagementObject> items) { this.items = items; }
        public int Count => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ManagementObjectSearcher
    {
        readonly string query;

        public ManagementObjectSearcher(string queryString) { query = queryString; }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query) { this.query = query.QueryString; }

        /// <summary>
        /// Gives exactly one object and ignores any WHERE clause, while WMI gives one object per
        /// matching instance, such as one Win32_Processor per processor.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            string wmiClass = Regex.Match(query, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
            var item = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (wmiClass.Equals("Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
            {
                string release = File.Exists("/etc/os-release") ? File.ReadAllText("/etc/os-release") : "";
                item["Caption"] = Regex.Match(release, "^PRETTY_NAME=\"?([^\"\n]*)", RegexOptions.Multiline).Groups[1].Value;
                item["Version"] = Environment.OSVersion.Version.ToString();
            }
            else if (wmiClass.Equals("Win32_Processor", StringComparison.OrdinalIgnoreCase))
                item["AddressWidth"] = (ushort)(Environment.Is64BitOperatingSystem ? 64 : 32);
            else
                throw new NotSupportedException("Invalid class " + wmiClass);
            return new ManagementObjectCollection(new List<ManagementObject> { new ManagementObject(item) });
        }
    }
}
