// Stand-in for Windows' WMI (System.Management), which Mono does not implement. It holds only the
// members that Elnonix calls and answers from this machine: Win32_Processor from /proc/cpuinfo and
// Win32_NetworkAdapterConfiguration from /sys/class/net.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class PropertyData
    {
        public object Value { get; set; }
    }

    public class ManagementObject
    {
        public Dictionary<string, PropertyData> Properties { get; } = new Dictionary<string, PropertyData>();

        public object this[string name]
        {
            // An unknown property name throws KeyNotFoundException in this stub, where WMI throws
            // ManagementException.
            get { return Properties[name].Value; }
        }

        internal ManagementObject(string name, string value)
        {
            Properties[name] = new PropertyData { Value = value };
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        public void Dispose()
        {
        }

        internal ManagementObjectCollection(string className)
        {
            if (className == "Win32_Processor")
            {
                string[] keys = { "vendor_id", "cpu family", "model", "stepping", "CPU implementer", "CPU variant", "CPU part", "CPU revision" };
                foreach (string block in File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Dictionary<string, string> fields = new Dictionary<string, string>();
                    foreach (string line in block.Split('\n').Where(line => line.Contains(":")))
                    {
                        fields[line.Substring(0, line.IndexOf(':')).Trim()] = line.Substring(line.IndexOf(':') + 1).Trim();
                    }
                    if (!fields.ContainsKey("processor"))
                    {
                        continue;
                    }
                    string id = string.Join("-", keys.Where(fields.ContainsKey).Select(key => fields[key]));
                    Add(new ManagementObject("ProcessorId", id == "" ? null : id));
                }
            }
            else if (className == "Win32_NetworkAdapterConfiguration")
            {
                foreach (string adapter in Directory.GetDirectories("/sys/class/net").OrderBy(name => name, StringComparer.Ordinal))
                {
                    string path = Path.Combine(adapter, "address");
                    string mac = File.Exists(path) ? File.ReadAllText(path).Trim().ToUpper() : "";
                    Add(new ManagementObject("MACAddress", mac.Trim('0', ':') == "" ? null : mac));
                }
            }
        }
    }

    public class ManagementClass : IDisposable
    {
        public void Dispose()
        {
        }

        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(path);
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public void Dispose()
        {
        }

        private readonly string query;

        public ManagementObjectSearcher(string query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            // Only the last word of the query is used, as the class name. Any WHERE clause or
            // property list is ignored, unlike WMI, which runs the whole WQL query.
            return new ManagementObjectCollection(query.Substring(query.LastIndexOf(' ') + 1));
        }
    }
}
