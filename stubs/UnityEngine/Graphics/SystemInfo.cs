// Stand-in for UnityEngine.SystemInfo (Unity engine): this machine's real OS, CPU and memory; no graphics device.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>Facts about this machine, read from the OS; there is no graphics device.</summary>
    public static class SystemInfo
    {
        private static string _processorType;
        private static int _systemMemorySize = -1;

        /// <summary>The OS name and version, e.g. "Linux 6.1 ... 64bit".</summary>
        public static string operatingSystem
        {
            get
            {
                string bits = Environment.Is64BitOperatingSystem ? "64bit" : "32bit";
                return RuntimeInformation.OSDescription.Trim() + " " + bits;
            }
        }

        /// <summary>Number of logical processors.</summary>
        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        /// <summary>The CPU model name (from /proc/cpuinfo where present, else the architecture).</summary>
        public static string processorType
        {
            get
            {
                if (_processorType == null)
                {
                    _processorType = ReadProcessorType();
                }

                return _processorType;
            }
        }

        /// <summary>Physical memory in megabytes (from /proc/meminfo where present, else the GC's view).</summary>
        public static int systemMemorySize
        {
            get
            {
                if (_systemMemorySize < 0)
                {
                    _systemMemorySize = ReadMemorySize();
                }

                return _systemMemorySize;
            }
        }

        /// <summary>No graphics device: "None".</summary>
        public static string graphicsDeviceName
        {
            get { return "None"; }
        }

        /// <summary>No graphics device: "None".</summary>
        public static string graphicsDeviceVendor
        {
            get { return "None"; }
        }

        /// <summary>No graphics device: 0.</summary>
        public static int graphicsDeviceVendorID
        {
            get { return 0; }
        }

        /// <summary>No graphics device: "None".</summary>
        public static string graphicsDeviceVersion
        {
            get { return "None"; }
        }

        /// <summary>No graphics device: 0 MB.</summary>
        public static int graphicsMemorySize
        {
            get { return 0; }
        }

        /// <summary>No graphics device: shader level 0.</summary>
        public static int graphicsShaderLevel
        {
            get { return 0; }
        }

        private static string ReadProcessorType()
        {
            try
            {
                if (File.Exists("/proc/cpuinfo"))
                {
                    foreach (string line in File.ReadLines("/proc/cpuinfo"))
                    {
                        if (line.StartsWith("model name", StringComparison.Ordinal))
                        {
                            int colon = line.IndexOf(':');
                            if (colon >= 0)
                            {
                                return line.Substring(colon + 1).Trim();
                            }
                        }
                    }
                }
            }
            catch (IOException)
            {
            }

            return RuntimeInformation.ProcessArchitecture.ToString();
        }

        private static int ReadMemorySize()
        {
            try
            {
                if (File.Exists("/proc/meminfo"))
                {
                    foreach (string line in File.ReadLines("/proc/meminfo"))
                    {
                        if (line.StartsWith("MemTotal:", StringComparison.Ordinal))
                        {
                            string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            long kilobytes;
                            if (parts.Length >= 2 && long.TryParse(parts[1], out kilobytes))
                            {
                                return (int)(kilobytes / 1024);
                            }
                        }
                    }
                }
            }
            catch (IOException)
            {
            }

            return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        }
    }
}
