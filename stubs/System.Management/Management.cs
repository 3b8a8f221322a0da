// 替身：在非 Windows 系统上代替 WMI (System.Management)。
// 只含 src/Register.cs 调用的成员，从本机的 /proc/cpuinfo 与 /sys/block 读取
// Win32_Processor 的 ProcessorId 与 Win32_DiskDrive 的 Model。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementClass : IDisposable
    {
        /// <summary>
        /// 处理器的标识字段，按此顺序以 '-' 连接 (x86, Arm)
        /// </summary>
        private static readonly string[] processorIdFields = { "vendor_id", "cpu family", "model", "stepping",
            "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision" };

        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> instances = new List<ManagementObject>();
            if (string.Equals(className, "Win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                //每个 processor 段落是一个处理器
                foreach (string block in File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Dictionary<string, string> fields = new Dictionary<string, string>();
                    foreach (string line in block.Split('\n'))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0)
                        {
                            fields[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                        }
                    }
                    if (fields.ContainsKey("processor"))
                    {
                        // Real WMI gives ProcessorId as a hex string built from CPUID data; this
                        // stub joins the cpuinfo values with '-', so ids differ in form from those
                        // on Windows.
                        string id = string.Join("-", processorIdFields.Where(fields.ContainsKey).Select(f => fields[f]));
                        instances.Add(new ManagementObject("ProcessorId", id));
                    }
                }
            }
            else if (string.Equals(className, "Win32_DiskDrive", StringComparison.OrdinalIgnoreCase))
            {
                //有 device 链接的块设备是硬盘，没有 model 文件时 (virtio) 用设备名
                foreach (string block in Directory.GetDirectories("/sys/block").OrderBy(d => d, StringComparer.Ordinal))
                {
                    string device = Path.Combine(block, "device");
                    if (Directory.Exists(device))
                    {
                        string model = Path.Combine(device, "model");
                        instances.Add(new ManagementObject("Model", File.Exists(model) ? File.ReadAllText(model).Trim() : Path.GetFileName(block)));
                    }
                }
            }
            return new ManagementObjectCollection(instances);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> instances;

        internal ManagementObjectCollection(List<ManagementObject> instances)
        {
            this.instances = instances;
        }

        public IEnumerator GetEnumerator()
        {
            return instances.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        internal ManagementObject(string name, object value)
        {
            // Each instance holds one property only, so any other name fails in the indexer; real
            // WMI instances expose every property of their class.
            Properties = new PropertyDataCollection(name, value);
        }

        public PropertyDataCollection Properties { get; private set; }

        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
        }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        internal PropertyDataCollection(string name, object value)
        {
            properties[name] = new PropertyData(value);
        }

        public PropertyData this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }

    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
