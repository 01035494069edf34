// Plain stand-in for System.Management (WMI, a Windows host service that Mono does not
// implement). It answers the three queries MachineInfo.GetInfo makes from this machine's /proc
// and /sys: Win32_Processor.ProcessorId, Win32_NetworkAdapterConfiguration (one instance per
// network interface but lo) and win32_logicaldisk.VolumeSerialNumber.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace System.Management
{
    public class PropertyData
    {
        internal PropertyData(object value) { Value = value; }
        public object Value { get; private set; }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, object> _values;
        internal PropertyDataCollection(Dictionary<string, object> values) { _values = values; }
        public PropertyData this[string name] { get { return new PropertyData(_values[name]); } }
    }

    public class ManagementObject : IDisposable
    {
        private readonly string _path;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject() { }

        /// <summary>
        /// Only the logical disk path is known: win32_logicaldisk.deviceid="X:".
        /// </summary>
        public ManagementObject(string path) { _path = path; }

        public void Get()
        {
            if (!_path.StartsWith("win32_logicaldisk.deviceid=", StringComparison.OrdinalIgnoreCase))
                throw new ManagementException("Not found: " + _path);
            // Stable on one machine: the machine id and the device the root file system is on.
            string root = File.ReadAllLines("/proc/self/mountinfo").First(l => l.Split(' ')[4] == "/");
            _values["VolumeSerialNumber"] = Hash(MachineId() + root.Split(' ')[2] + _path, 4);
        }

        public object this[string name] { get { return _values[name]; } }

        public PropertyDataCollection Properties { get { return new PropertyDataCollection(_values); } }

        /// <summary>
        /// Dispose does nothing in this stub, while the real ManagementObject releases the WMI
        /// object it wraps.
        /// </summary>
        public void Dispose() { }

        internal ManagementObject Set(string name, object value)
        {
            _values[name] = value;
            return this;
        }

        internal static string Hash(string text, int bytes)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] h = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                return BitConverter.ToString(h, 0, bytes).Replace("-", "");
            }
        }

        internal static string MachineId()
        {
            return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> _items;
        internal ManagementObjectCollection(List<ManagementObject> items) { _items = items; }
        public int Count { get { return _items.Count; } }
        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }

    public class ManagementClass
    {
        private readonly string _name;
        public ManagementClass(string name) { _name = name; }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> list = new List<ManagementObject>();
            if (_name.Equals("Win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                // The first processor's identity (vendor, family, model, stepping, flags) as 16
                // hex digits, like the CPUID-based ProcessorId of Windows.
                string[] keys = { "vendor_id", "cpu family", "model", "stepping", "flags" };
                string cpu = string.Join("|", File.ReadAllLines("/proc/cpuinfo")
                    .TakeWhile(l => l.Trim().Length > 0)
                    .Where(l => keys.Contains(l.Split(':')[0].Trim())));
                list.Add(new ManagementObject().Set("ProcessorId", ManagementObject.Hash(cpu, 8)));
            }
            else if (_name.Equals("Win32_NetworkAdapterConfiguration", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string dir in Directory.GetDirectories("/sys/class/net").OrderBy(d => d))
                {
                    if (Path.GetFileName(dir) == "lo") continue;
                    list.Add(new ManagementObject()
                        .Set("MacAddress", File.ReadAllText(Path.Combine(dir, "address")).Trim().ToUpperInvariant())
                        .Set("IPEnabled", File.ReadAllText(Path.Combine(dir, "operstate")).Trim() == "up"));
                }
            }
            else
            {
                throw new ManagementException("Not found: " + _name);
            }
            return new ManagementObjectCollection(list);
        }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }
}
