// Stand-in for the computer-status helper (CPU, memory and disk readings through Windows
// performance counters and kernel32; not available). It reads the same facts from Linux's /proc
// files and the framework's DriveInfo.
using System;
using System.IO;
using System.Linq;

namespace Nova.Hardware
{
    /// <summary>Memory reading; dwMemoryLoad is the share of memory in use, in percent.</summary>
    public struct MEMORYSTATUS
    {
        public uint dwMemoryLoad;
    }

    public class ComputerStatus : IDisposable
    {
        private long _lastTotal;
        private long _lastIdle;

        /// <summary>CPU use in percent since the previous call (since start-up on the first).</summary>
        public bool GetCpuUtilization(out float cpuUtilization)
        {
            cpuUtilization = 0;
            try
            {
                // "cpu  user nice system idle iowait irq softirq steal ..." in clock ticks.
                long[] ticks = File.ReadLines("/proc/stat").First().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Skip(1).Select(long.Parse).ToArray();
                long total = ticks.Sum();
                long idle = ticks[3] + ticks[4];
                if (total == _lastTotal)
                {
                    return false;
                }
                cpuUtilization = 100f * (1 - (float)(idle - _lastIdle) / (total - _lastTotal));
                _lastTotal = total;
                _lastIdle = idle;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool GetMemoryStatus(ref MEMORYSTATUS memoryStatus)
        {
            try
            {
                long total = 0, available = 0;
                foreach (string line in File.ReadLines("/proc/meminfo"))
                {
                    string[] parts = line.Split(new[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts[0] == "MemTotal") total = long.Parse(parts[1]);
                    if (parts[0] == "MemAvailable") available = long.Parse(parts[1]);
                }
                memoryStatus.dwMemoryLoad = (uint)(100 * (total - available) / total);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Size and free space of the drive holding root, in MB; 0 when it cannot be read.</summary>
        public bool GetDriveSpace(string root, out long total, out long free)
        {
            total = 0;
            free = 0;
            try
            {
                DriveInfo drive = new DriveInfo(root);
                total = drive.TotalSize / (1024 * 1024);
                free = drive.AvailableFreeSpace / (1024 * 1024);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Nothing is held open between readings.</summary>
        public void Dispose()
        {
        }
    }
}
