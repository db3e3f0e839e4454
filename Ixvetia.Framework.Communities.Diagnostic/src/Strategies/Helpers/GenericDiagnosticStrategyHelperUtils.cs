/*
 * Gathers Windows machine, process, disk and performance data through WMI queries, performance
 * counters and the Visual Basic ComputerInfo class, and packs it into the plain holder types of
 * the Utils namespace. Each public Get method builds one holder by calling private collectors in
 * turn, and since the collectors share no state, they may run in any order. Every collector
 * catches all exceptions and returns whatever it had filled before the failure, so a broken query
 * yields defaults or a shorter array instead of an error. SystemUptime and Timestamp are
 * standalone time helpers that follow the same swallow-and-default rule.
 */
using Ixvetia.Framework.Communities.Diagnostic.Strategies.Helpers.Utils;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.Devices;
using System.Management;

namespace Ixvetia.Framework.Communities.Diagnostic.Strategies.Helpers
{
    /// <summary>
    /// Wrapper for WMI access
    /// </summary>
    public static class GenericDiagnosticStrategyHelperUtils
    {
        #region "Public Methods"

        /// <summary>
        /// Get the system WMI diagnostic
        /// </summary>
        /// <returns></returns>
        public static WmiSystemDiagnostic GetWmiSystemDiagnostic()
        {
            // Each member comes from its own query, so a failure in one leaves that object at its
            // defaults of empty strings and zeros while the others still fill.
            WmiSystemDiagnostic strategy = new WmiSystemDiagnostic();
            // Information collect from Win32_ComputerSystem
            strategy.ComputerSystemInfo = GetComputerSystemInfo();
            // Information collect from Win32_OperatingSystem
            strategy.OperatingSystemInfo = GetOperatingSystemInfo();
            // Information collect from Win32_Processor
            strategy.ProcessorInfo = GetProcessorInfo();
            return strategy;
        }

        /// <summary>
        /// Get the process WMI diagnostic
        /// </summary>
        /// <returns></returns>
        public static WmiProcessDiagnostic GetWmiProcessDiagnostic(int process)
        {
            WmiProcessDiagnostic strategy = new WmiProcessDiagnostic();
            // An unknown process ID makes GetProcessById throw inside the collector, which then
            // returns a ProcessInfo with all three values at 0.
            strategy.ProcessInfo = GetProcessInfo(process);
            return strategy;
        }

        /// <summary>
        /// Get the disk WMI diagnostic
        /// </summary>
        /// <returns></returns>
        public static WmiDiskDiagnostic GetWmiDiskDiagnostic()
        {
            WmiDiskDiagnostic strategy = new WmiDiskDiagnostic();
            // The three arrays are read independently; a partition links to its disk through
            // DiskIndex matching DiskInfo.Index, and a mount point links to its partition through
            // PartitionIndex matching PartitionInfo.Index.
            strategy.DiskInfo = GetDiskInfo();
            strategy.MountpointInfo = GetMountpointInfo();
            strategy.PartitionInfo = getPartitionInfo();
            return strategy;
        }

        /// <summary>
        /// Get the performance diagnostic
        /// </summary>
        /// <returns></returns>
        public static PerformanceDiagnostic GetPerformanceDiagnostic()
        {
            PerformanceDiagnostic self = new PerformanceDiagnostic();
            // Core times and memory come from separate sources, so either can be empty or zeroed
            // while the other is filled.
            self.CoreInfo = GetCoreInfo();
            self.MemoryInfo = GetMemoryInfo();
            return self;
        }

        /// <summary>
        /// Get the system Uptime
        /// </summary>
        /// <returns></returns>
        public static TimeSpan SystemUptime()
        {
            TimeSpan timeSince = TimeSpan.Zero;
            try
            {
                // Primary='true' limits the query to the running operating system instance.
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT LastBootUpTime FROM Win32_OperatingSystem WHERE Primary='true'"))
                {
                    var result = from ManagementObject queryObj in mos.Get().OfType<ManagementObject>()
                                 select queryObj;
                    // First throws when the query returns nothing, and the catch then leaves the
                    // result at TimeSpan.Zero.
                    ManagementObject mo = result.First<ManagementObject>();
                    // LastBootUpTime is a DMTF datetime string, which the converter turns into a
                    // local DateTime; that is why the subtraction below uses local DateTime.Now.
                    DateTime lastBootUp = ManagementDateTimeConverter.ToDateTime(mo["LastBootUpTime"].ToString());

                    // A boot at 08:00 with a current time of 10:30 gives a span of 2 hours 30
                    // minutes.
                    timeSince = TimeSpan.FromTicks((DateTime.Now - lastBootUp).Ticks);
                }
            }
            catch (Exception)
            {
            }
            return timeSince;
        }

        /// <summary>
        /// Get the Timestamp
        /// </summary>
        /// <returns></returns>
        public static long Timestamp()
        {
            // The cast drops fractional milliseconds, so one and a half seconds after the epoch
            // gives 1500, and 1.9999 ms gives 1.
            return (long)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds;
        }
        #endregion

        #region "Private Methods"

        /// <summary>
        /// Get operating system information
        /// </summary>
        /// <returns></returns>
        private static OperatingSystemInfo GetOperatingSystemInfo()
        {
            OperatingSystemInfo operatingSystemInfo = new OperatingSystemInfo();
            try
            {
                // Reads only Caption and Version, so other properties of the result are not
                // available here.
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT Caption, Version FROM Win32_OperatingSystem WHERE Primary='true'"))
                {
                    var test = from ManagementObject queryObj in mos.Get().OfType<ManagementObject>()
                               select queryObj;
                    ManagementObject result = test.First<ManagementObject>();
                    // A null property makes ToString throw, and the catch keeps whatever was
                    // already set, for example a Caption without a Version.
                    operatingSystemInfo.Caption = result["Caption"].ToString();
                    operatingSystemInfo.Version = result["Version"].ToString();
                }
            }
            catch (Exception)
            {

            }
            return operatingSystemInfo;
        }
        /// <summary>
        /// Get computer system information
        /// </summary>
        /// <returns></returns>
        private static ComputerSystemInfo GetComputerSystemInfo()
        {
            ComputerSystemInfo computerSystemInfo = new ComputerSystemInfo();
            try
            {
                // Win32_ComputerSystem normally returns a single instance, and only the first one
                // is read.
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT DNSHostName, SystemType FROM Win32_ComputerSystem"))
                {
                    var test = from ManagementObject queryObj in mos.Get().OfType<ManagementObject>()
                               select queryObj;
                    ManagementObject result = test.First<ManagementObject>();
                    computerSystemInfo.DNSHostName = result["DNSHostName"].ToString();
                    computerSystemInfo.SystemType = result["SystemType"].ToString();
                }
            }
            catch (Exception)
            {

            }
            return computerSystemInfo;
        }
        /// <summary>
        /// Get processor information
        /// </summary>
        /// <returns></returns>
        private static ProcessorInfo GetProcessorInfo()
        {
            ProcessorInfo processorInfo = new ProcessorInfo();
            try
            {
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT CurrentClockSpeed, NumberOfLogicalProcessors, Name FROM Win32_Processor"))
                {
                    var test = from ManagementObject queryObj in mos.Get().OfType<ManagementObject>()
                               select queryObj;
                    // Only the first Win32_Processor instance is read, so on a machine with
                    // several processor packages the values describe the first package.
                    ManagementObject result = test.First<ManagementObject>();
                    // int.Parse runs on the text form of the WMI value; a parse failure leaves
                    // this field and the ones after it at their defaults.
                    processorInfo.CurrentClockSpeed = int.Parse(result["CurrentClockSpeed"].ToString());
                    processorInfo.NumberOfLogicalProcessors = int.Parse(result["NumberOfLogicalProcessors"].ToString());
                    processorInfo.Name = result["Name"].ToString();
                }
            }
            catch (Exception)
            {

            }
            return processorInfo;
        }

        /// <summary>
        /// Get process information
        /// </summary>
        /// <returns></returns>
        private static ProcessInfo GetProcessInfo(int process)
        {
            ProcessInfo processInfo = new ProcessInfo();
            try
            {
                // The Process category names its instances by process name, so the instance is
                // chosen from the ID's current process name.
                PerformanceCounter _performanceCounter = new PerformanceCounter("Process", "Working Set - Private");
                _performanceCounter.InstanceName = Process.GetProcessById(process).ProcessName;
                // The ID is an int formatted into the WQL text, so the WHERE clause can only hold
                // digits and an optional minus sign.
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher(String.Format("SELECT KernelModeTime, UserModeTime FROM Win32_Process WHERE ProcessId = {0}", process)))
                {
                    var test = from ManagementObject queryObj in mos.Get().OfType<ManagementObject>()
                               select queryObj;
                    ManagementObject result = test.First<ManagementObject>();
                    // KernelModeTime and UserModeTime count 100-nanosecond units, the same unit as
                    // TimeSpan ticks; 156250000 becomes 15625 ms.
                    processInfo.KernelModeTime = (long)new TimeSpan(long.Parse(result["KernelModeTime"].ToString())).TotalMilliseconds;
                    processInfo.UserModeTime = (long)new TimeSpan(long.Parse(result["UserModeTime"].ToString())).TotalMilliseconds;
                    // Takes the counter's next value, which is a byte count for this counter, and
                    // casts it to long, dropping any fraction.
                    processInfo.UsedPhysicalMemory = (long)_performanceCounter.NextValue();
                }
            }
            catch (Exception)
            {

            }
            return processInfo;
        }

        /// <summary>
        /// Get list of disk
        /// </summary>
        /// <returns></returns>
        private static DiskInfo[] GetDiskInfo()
        {
            List<DiskInfo> disks = new List<DiskInfo>();
            try
            {
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT Index, Caption, DeviceID, Name, Model, Size FROM Win32_DiskDrive"))
                {
                    // An exception on any drive, for example a null Size, ends the loop, so the
                    // array keeps only the drives read before it.
                    foreach (ManagementObject result in mos.Get())
                    {
                        disks.Add(new DiskInfo()
                        {
                            Index = int.Parse(result["Index"].ToString()),
                            Caption = result["Caption"].ToString(),
                            DeviceID = result["DeviceID"].ToString(),
                            Name = result["Name"].ToString(),
                            Model = result["Model"].ToString(),
                            Size = long.Parse(result["Size"].ToString())
                        });
                    }
                }
            }
            catch (Exception)
            {

            }
            return disks.ToArray();
        }

        /// <summary>
        /// Get list of partionn
        /// </summary>
        /// <returns></returns>
        private static PartitionInfo[] getPartitionInfo()
        {
            List<PartitionInfo> partitions = new List<PartitionInfo>();
            try
            {
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT Index, DiskIndex, Size FROM Win32_DiskPartition"))
                {
                    // Same rule as the disk loop: partitions read before a failing entry are kept
                    // and the rest are lost.
                    foreach (ManagementObject result in mos.Get())
                    {
                        partitions.Add(new PartitionInfo()
                        {
                            Index = int.Parse(result["Index"].ToString()),
                            DiskIndex = int.Parse(result["DiskIndex"].ToString()),
                            Size = long.Parse(result["Size"].ToString())
                        });
                    }
                }
            }
            catch (Exception)
            {

            }
            return partitions.ToArray();
        }

        /// <summary>
        /// Get list of mointpoint
        /// </summary>
        /// <returns></returns>
        private static MountpointInfo[] GetMountpointInfo()
        {
            // Information collect from Win32_LogicalDiskToPartition
            List<MountpointInfo> mountpoints = new List<MountpointInfo>();
            try
            {
                // Each association row names a partition in Antecedent and a logical disk in
                // Dependent as WMI object paths.
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT Antecedent, Dependent FROM Win32_LogicalDiskToPartition"))
                {
                    foreach (ManagementObject result in mos.Get())
                    {
                        ManagementObject partitionInfo = new ManagementObject();
                        partitionInfo.Path = new ManagementPath((string)result["Antecedent"]);
                        // Get loads the object from its path, so every row costs two extra WMI
                        // lookups.
                        partitionInfo.Get();

                        ManagementObject logicalDiskInfo = new ManagementObject();
                        logicalDiskInfo.Path = new ManagementPath((string)result["Dependent"]);
                        logicalDiskInfo.Get();

                        // DriveType 3 is the WMI value for a local fixed disk, so removable,
                        // network and optical drives are skipped.
                        if (int.Parse(logicalDiskInfo["DriveType"].ToString()) == 3)
                        {
                            // Path takes the logical disk's DeviceID, such as C:, and
                            // PartitionIndex ties it to PartitionInfo.Index.
                            mountpoints.Add(new MountpointInfo()
                            {
                                PartitionIndex = int.Parse(partitionInfo["Index"].ToString()),
                                Path = logicalDiskInfo["DeviceID"].ToString(),
                            });
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            return mountpoints.ToArray();
        }

        /// <summary>
        /// Get list of core
        /// </summary>
        /// <returns></returns>
        private static CoreInfo[] GetCoreInfo()
        {
            List<CoreInfo> cores = new List<CoreInfo>();
            try
            {
                var cpuTime = new Dictionary<string, Dictionary<string, long>>();
                // The instance names include an aggregate named _Total, which the loop below skips
                // so that each entry is one logical processor.
                var instanceNames = new PerformanceCounterCategory("Processor").GetInstanceNames();

                var interruptCounter = new PerformanceCounter("Processor", "% Interrupt Time");
                var userCounter = new PerformanceCounter("Processor", "% User Time");
                var privilegedCounter = new PerformanceCounter("Processor", "% Privileged Time");
                // Four counters are created once and pointed at each instance in turn by changing
                // InstanceName.
                var cpuCounter = new PerformanceCounter("Processor", "% Processor Time");

                // Cores follow the order that GetInstanceNames returns, which the code does not
                // sort.
                foreach (string instance in instanceNames.Where(instance => instance != "_Total"))
                {
                    CoreInfo coreInfo = new CoreInfo();

                    cpuTime[instance] = new Dictionary<string, long>();
                    interruptCounter.InstanceName = instance;
                    userCounter.InstanceName = instance;
                    privilegedCounter.InstanceName = instance;
                    cpuCounter.InstanceName = instance;

                    // Each raw value is read as 100-nanosecond ticks and turned into milliseconds;
                    // a raw 50000000 becomes 5000.
                    coreInfo.Irq = (long)new TimeSpan(interruptCounter.RawValue).TotalMilliseconds;
                    coreInfo.User = (long)new TimeSpan(userCounter.RawValue).TotalMilliseconds;
                    coreInfo.Sys = (long)new TimeSpan(privilegedCounter.RawValue).TotalMilliseconds;
                    coreInfo.Idle = (long)new TimeSpan(cpuCounter.RawValue).TotalMilliseconds;
                    // A failure on any instance stops the loop, so cores read before it stay in
                    // the array.
                    cores.Add(coreInfo);
                }
            }
            catch (Exception)
            {

            }
            return cores.ToArray();
        }

        /// <summary>
        /// Get memory information
        /// </summary>
        /// <returns></returns>
        private static MemoryInfo GetMemoryInfo()
        {
            MemoryInfo memoryInfo = new MemoryInfo();
            try
            {
                // ComputerInfo reports these sizes in bytes as ulong, and each is cast to long.
                var computerInfo = new ComputerInfo();
                memoryInfo.AvailablePhysicalMemory = (long)computerInfo.AvailablePhysicalMemory;
                memoryInfo.TotalPhysicalMemory = (long)computerInfo.TotalPhysicalMemory;
                memoryInfo.AvailableVirtualMemory = (long)computerInfo.AvailableVirtualMemory;
                memoryInfo.TotalVirtualMemory = (long)computerInfo.TotalVirtualMemory;

            }
            catch (Exception)
            {

            }
            return memoryInfo;
        }
        #endregion
    }
}
