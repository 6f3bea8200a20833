using System;
using System.Linq;
using System.Management;
using IxneDor.Logging;

namespace IxneDor.SystemEnvironment
{
    /// <summary>
    /// The hardware of the machine: processor and memory, read through WMI. Written to the log folder at start.
    /// </summary>
    public class HardwareInfo
    {
        /// <summary>
        /// Gets or sets the processor name.
        /// </summary>
        public string Processor { get; set; }

        /// <summary>
        /// Gets or sets the number of logical processors.
        /// </summary>
        public int ProcessorCount { get; set; }

        /// <summary>
        /// Gets or sets the physical memory in bytes; 0 when it could not be read.
        /// </summary>
        public ulong TotalPhysicalMemory { get; set; }

        /// <summary>
        /// Reads the hardware of this machine; what WMI cannot give is left empty and the failure written to the log.
        /// </summary>
        public static HardwareInfo GetCurrent(ILogger logger)
        {
            var info = new HardwareInfo { ProcessorCount = Environment.ProcessorCount };
            try
            {
                using (var processors = new ManagementObjectSearcher("SELECT Name FROM Win32_Processor"))
                {
                    info.Processor = processors.Get().Cast<ManagementBaseObject>().Select(e => e["Name"] as string).FirstOrDefault();
                }

                using (var system = new ManagementObjectSearcher("SELECT TotalPhysicalMemory FROM Win32_ComputerSystem"))
                {
                    info.TotalPhysicalMemory = system.Get().Cast<ManagementBaseObject>().Select(e => Convert.ToUInt64(e["TotalPhysicalMemory"])).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                logger?.Warning("Hardware information could not be read", ex);
            }

            return info;
        }
    }
}
