/*
 * Reads processor and memory details through WMI queries on Win32_Processor and
 * Win32_ComputerSystem, using only the first instance each query returns. Failures are swallowed.
 * If the CPU reader fails partway, its argument keeps whatever fields were already set, and the
 * RAM reader returns 0 on failure.
 */
using System;
using System.Linq;
using System.Management;

namespace RealPresenceContent.Utilities
{
    public static class HardwareInfoUtil
    {

        public static void GetCPUInfo(ref CPUInfo CPU)
        {
            try
            {
                // First() takes only the first processor instance, so on a multi-socket machine
                // the counts describe that one processor.
                ManagementObject WMI_CPU_INFO = new ManagementObjectSearcher("select * from Win32_Processor").Get().Cast<ManagementObject>().First();

                CPU.ID = (string)WMI_CPU_INFO["ProcessorId"];
                CPU.Socket = (string)WMI_CPU_INFO["SocketDesignation"];
                CPU.Name = (string)WMI_CPU_INFO["Name"];
                CPU.Description = (string)WMI_CPU_INFO["Caption"];
                CPU.AddressWidth = (UInt16)WMI_CPU_INFO["AddressWidth"];
                CPU.DataWidth = (UInt16)WMI_CPU_INFO["DataWidth"];
                CPU.SpeedMHz = (UInt32)WMI_CPU_INFO["MaxClockSpeed"];
                CPU.BusSpeedMHz = (UInt32)WMI_CPU_INFO["ExtClock"];
                // WMI reports cache sizes in kilobytes; multiplying by 1024ul gives bytes as a
                // 64-bit value, e.g. 256 becomes 262144.
                CPU.L2Cache = (UInt32)WMI_CPU_INFO["L2CacheSize"] * 1024ul;
                CPU.L3Cache = (UInt32)WMI_CPU_INFO["L3CacheSize"] * 1024ul;
                CPU.Cores = (UInt32)WMI_CPU_INFO["NumberOfCores"];
                CPU.Threads = (UInt32)WMI_CPU_INFO["NumberOfLogicalProcessors"];
                // Turns trademark markers into symbols and shortens runs of spaces, e.g. "Intel(R)
                // Core(TM)" becomes "Intel® Core™" and four spaces become one.
                CPU.Name = CPU.Name.Replace("(TM)", "™")
                    .Replace("(tm)", "™")
                    .Replace("(R)", "®")
                    .Replace("(r)", "®")
                    .Replace("(C)", "©")
                    .Replace("(c)", "©")
                    .Replace("    ", " ")
                    .Replace("  ", " ");
            }
            catch
            {

            }

        }


        public static double getRAMsizeMB()
        {
            double result = 0;
            try
            {
                ManagementClass mc = new ManagementClass("Win32_ComputerSystem");
                ManagementObject moReturn = mc.GetInstances().Cast<ManagementObject>().First();
                // Divides bytes by 1048576 (1024*1024) and rounds to whole megabytes, e.g.
                // 8589934592 bytes give 8192.
                result = Math.Round(Convert.ToDouble(moReturn.Properties["TotalPhysicalMemory"].Value) / 1048576.0, 0); //RAM Size in MByte
            }
            catch
            {
                return 0;
            }
            return result;
        }

    }
}
