/*
 * Declares the plain holder types that the WMI helper fills: small classes for OS, computer,
 * processor, process, disk, partition, mount point, core and memory values, plus the aggregates
 * that group them per public helper call. Scalar members start as empty strings or zero, so a
 * failed collection still leaves readable defaults. Aggregate members start null until a helper
 * assigns them.
 */
using System;

namespace Ixvetia.Framework.Communities.Diagnostic.Strategies.Helpers.Utils
{
    public class OperatingSystemInfo
    {
        public string Caption { get; set; } = string.Empty;
        public string Version { get; set; } = string.Empty;
    }
    public class ComputerSystemInfo
    {
        public string DNSHostName { get; set; } = string.Empty;
        public string SystemType { get; set; } = string.Empty;
    }
    public class ProcessorInfo
    {
        public int CurrentClockSpeed { get; set; } = 0;
        public int NumberOfLogicalProcessors { get; set; } = 0;
        public string Name { get; set; } = string.Empty;
    }
    /// <summary>
    /// GetWmiSystemDiagnostic sets all three members, and any of them may hold only defaults.
    /// </summary>
    public class WmiSystemDiagnostic
    {
        public OperatingSystemInfo OperatingSystemInfo { get; set; }
        public ComputerSystemInfo ComputerSystemInfo { get; set; }
        public ProcessorInfo ProcessorInfo { get; set; }
    }
    public class PerformanceDiagnostic
    {
        public CoreInfo[] CoreInfo { get; set; }
        public MemoryInfo MemoryInfo { get; set; }
    }
    public class ProcessInfo
    {
        /// <summary>
        /// Both times are milliseconds converted from WMI's 100-nanosecond counts.
        /// </summary>
        public long KernelModeTime { get; set; } = 0;
        public long UserModeTime { get; set; } = 0;
        public long UsedPhysicalMemory { get; set; } = 0;
    }
    public class WmiProcessDiagnostic
    {
        public ProcessInfo ProcessInfo { get; set; }
    }
    public class DiskInfo
    {
        public int Index { get; set; } = 0;
        public string Caption { get; set; } = string.Empty;
        public string DeviceID { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Model { get; set; } = string.Empty;
        public long Size { get; set; } = 0;
    }
    public class PartitionInfo
    {
        public int Index { get; set; } = 0;
        public int DiskIndex { get; set; } = 0;
        public long Size { get; set; } = 0;
    }
    public class MountpointInfo
    {
        /// <summary>
        /// Matches PartitionInfo.Index; Path holds a drive DeviceID such as C:.
        /// </summary>
        public int PartitionIndex { get; set; } = 0;
        public string Path { get; set; } = string.Empty;
    }
    public class WmiDiskDiagnostic
    {
        public DiskInfo[] DiskInfo { get; set; }
        public PartitionInfo[] PartitionInfo { get; set; }
        public MountpointInfo[] MountpointInfo { get; set; }
    }
    /// <summary>
    /// Each value is milliseconds converted from a raw processor counter.
    /// </summary>
    public class CoreInfo
    {
        public long Idle { get; set; } = 0;
        public long Irq { get; set; } = 0;
        public long Sys { get; set; } = 0;
        public long User { get; set; } = 0;
    }
    public class MemoryInfo
    {
        /// <summary>
        /// All four values are byte counts taken from ComputerInfo.
        /// </summary>
        public long AvailablePhysicalMemory { get; set; } = 0;
        public long TotalPhysicalMemory { get; set; } = 0;
        public long AvailableVirtualMemory { get; set; } = 0;
        public long TotalVirtualMemory { get; set; } = 0;
    }
}
