/*
 * Builds diagnostic reports for the current machine and process. Each asynchronous builder returns
 * the Task of a TaskCompletionSource whose work runs on the thread pool via Task.Run, so callers
 * get control back before any WMI or performance data is gathered. The system, process and disk
 * builders pass any exception to that task with SetException. The system and process builders
 * share BuildCpusDetails and derive memory and swap the same way from the performance snapshot.
 * The disk builder joins WMI disks, partitions and mountpoints with DriveInfo free-space figures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading.Tasks;
using Ixvetia.Framework.Communities.Diagnostic.Reports;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Database;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Disk;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Identity;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Process;
using Ixvetia.Framework.Communities.Diagnostic.Reports.System;
using Ixvetia.Framework.Communities.Diagnostic.Strategies.Helpers.Utils;

namespace Ixvetia.Framework.Communities.Diagnostic.Strategies.Helpers
{
    public static class GenericDiagnosticStrategyHelper
    {
        #region Generic
        /// <summary>
        /// Generic fallback for any report type with a parameterless constructor. The report is
        /// created with its defaults, marked unavailable and returned as an already completed task,
        /// so no thread is used.
        /// </summary>
        public static Task<T> GetDefaultUnavailableReport<T>() where T : DiagnosticBaseReport, new()
        {
            T    ret  = new T();
            ret.Available = false;

            return Task.FromResult<T>(ret);
        }
        #endregion

        #region Identity
        public static Task<DiagnosticIdentityReport> GetIdentidyReportFromAssembly(Assembly assembly)
        {
            // Reports the assembly under its simple name.
            return GenericDiagnosticStrategyHelper.GetIdentidyReportFromAssembly(assembly, assembly.GetName().Name);
        }

        /// <summary>
        /// The report is filled on a pool thread and resolved through the promise. The version
        /// comes from the assembly name. The description is the first AssemblyDescriptionAttribute
        /// declared directly on the assembly, or an empty string when there is none.
        /// </summary>
        public static Task<DiagnosticIdentityReport> GetIdentidyReportFromAssembly(Assembly assembly, string name)
        {
            // Make a new promise
            TaskCompletionSource<DiagnosticIdentityReport> promise = new TaskCompletionSource<DiagnosticIdentityReport>();

            // Prepare task
            Task.Run(() =>
            {
                // Compute informations from Assembly
                DiagnosticIdentityReport identity = new DiagnosticIdentityReport()
                {
                    Available = true,
                    Report = {
                        Identity =
                        {
                            Name        = name,
                            Version     = assembly.GetName().Version.ToString(),
                            Description = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false).OfType<AssemblyDescriptionAttribute>().FirstOrDefault()?.Description ?? ""
                        }
                    }
                };

                // Promise Result
                promise.SetResult(identity);
            });

            // Return the Task promise
            return promise.Task;
        }
        #endregion

        #region system
        /// <summary>
        /// Combines one WMI snapshot and one performance snapshot into a machine-wide report.
        /// </summary>
        public static Task<DiagnosticSystemReport> GetDefaultSystemReport()
        {
            // Make a new promise
            TaskCompletionSource<DiagnosticSystemReport> promise = new TaskCompletionSource<DiagnosticSystemReport>();

            // Prepare task
            Task.Run(() =>
            {
                try
                {
                // Get informations via Diagnostics and WMI
                WmiSystemDiagnostic   wmiInfo  = GenericDiagnosticStrategyHelperUtils.GetWmiSystemDiagnostic();
                PerformanceDiagnostic perfInfo = GenericDiagnosticStrategyHelperUtils.GetPerformanceDiagnostic();

                // The nested initializers without new assign into objects that the report
                // constructor must already have created, so Report, System and their members have
                // to be non-null. Uptime is truncated to whole seconds by the int cast.
                // Architecture is read from the machine-level environment. Home and Tmp are
                // expanded by ExpandEnvironmentVariables, which leaves an undefined variable
                // unchanged. Used is total minus available: 16000 total and 6000 available give
                // 10000. Swap derives its figures the same way from the virtual memory values.
                DiagnosticSystemReport system  = new DiagnosticSystemReport(wmiInfo.ProcessorInfo.NumberOfLogicalProcessors, 0)
                {
                    Available = true,
                    Report    =
                    {
                        System =
                        {
                            Os =
                            {
                                Type         = wmiInfo.OperatingSystemInfo.Caption,
                                Platform     = Environment.OSVersion.Platform.ToString(),
                                Release      = wmiInfo.OperatingSystemInfo.Version,
                                Architecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE", EnvironmentVariableTarget.Machine),
                                Endianness   = BitConverter.IsLittleEndian ? "LE" : "BE",
                                Eol          = Environment.NewLine,
                                Uptime       = (int)GenericDiagnosticStrategyHelperUtils.SystemUptime().TotalSeconds
                            },
                            Cpus   = BuildCpusDetails(wmiInfo, perfInfo),
                            Memory =
                            {
                                Used  = perfInfo.MemoryInfo.TotalPhysicalMemory - perfInfo.MemoryInfo.AvailablePhysicalMemory,
                                Free  = perfInfo.MemoryInfo.AvailablePhysicalMemory,
                                Total = perfInfo.MemoryInfo.TotalPhysicalMemory
                            },
                            Swap =
                            {
                                Used  = perfInfo.MemoryInfo.TotalVirtualMemory - perfInfo.MemoryInfo.AvailableVirtualMemory,
                                Free  = perfInfo.MemoryInfo.AvailableVirtualMemory,
                                Total = perfInfo.MemoryInfo.TotalVirtualMemory
                            },
                            Network =
                            {
                                Hostname = wmiInfo.ComputerSystemInfo.DNSHostName
                            },
                            Dirs =
                            {
                                Home = Environment.ExpandEnvironmentVariables("%USERPROFILE%"),
                                Tmp  = Environment.ExpandEnvironmentVariables("%TMP%")
                            },
                            Timestamp = GenericDiagnosticStrategyHelperUtils.Timestamp()
                        }
                    }
                };

                // Promise Result
                promise.SetResult(system);
                }
                catch (Exception e)
                {
                    // Any failure, including one in the WMI or performance queries, faults the
                    // returned task, which ReplyReport then reports.
                    promise.SetException(e);
                }
            });

            // Return the Task promise
            return promise.Task;
        }
        #endregion

        #region process
        /// <summary>
        /// Reports the current process together with system-wide CPU, memory and swap figures.
        /// </summary>
        public static Task<DiagnosticProcessReport> GetDefaultProcessReport()
        {
            // Make a new promise
            TaskCompletionSource<DiagnosticProcessReport> promise = new TaskCompletionSource<DiagnosticProcessReport>();

            // Prepare task
            Task.Run(() =>
            {
                try
                {
                int processId = System.Diagnostics.Process.GetCurrentProcess().Id;

                // Get informations via Diagnostics and WMI
                WmiSystemDiagnostic   wmiInfo  = GenericDiagnosticStrategyHelperUtils.GetWmiSystemDiagnostic();
                PerformanceDiagnostic perfInfo = GenericDiagnosticStrategyHelperUtils.GetPerformanceDiagnostic();
                // The process id read above is reused for the WMI process query and for the
                // start-time lookup, so both describe the same process.
                WmiProcessDiagnostic  pwmiInfo = GenericDiagnosticStrategyHelperUtils.GetWmiProcessDiagnostic(processId);

                // Process uptime is now minus the process start time, both in local time,
                // truncated to whole seconds: a process started 90.7 seconds ago gives 90. The
                // process Memory.Used is the process's own figure, while Free and Total are the
                // machine's physical memory, so Used plus Free need not equal Total. The System
                // section repeats the derivations of GetDefaultSystemReport.
                DiagnosticProcessReport  process = new DiagnosticProcessReport(wmiInfo.ProcessorInfo.NumberOfLogicalProcessors)
                {
                    Available = true,
                    Report    =
                    {
                        Process =
                        {
                            Id     = processId,
                            Uptime = (int)(DateTime.Now - System.Diagnostics.Process.GetProcessById(processId).StartTime).TotalSeconds,
                            Cpu =
                            {
                                Times =
                                {
                                    Sys  = pwmiInfo.ProcessInfo.KernelModeTime,
                                    User = pwmiInfo.ProcessInfo.UserModeTime
                                }
                            },
                            Memory =
                            {
                                Used  = pwmiInfo.ProcessInfo.UsedPhysicalMemory,
                                Free  = perfInfo.MemoryInfo.AvailablePhysicalMemory,
                                Total = perfInfo.MemoryInfo.TotalPhysicalMemory
                            },
                            Timestamp = GenericDiagnosticStrategyHelperUtils.Timestamp()
                        },
                        System =
                        {
                            Cpus   = BuildCpusDetails(wmiInfo, perfInfo),
                            Memory =
                            {
                                Used  = perfInfo.MemoryInfo.TotalPhysicalMemory - perfInfo.MemoryInfo.AvailablePhysicalMemory,
                                Free  = perfInfo.MemoryInfo.AvailablePhysicalMemory,
                                Total = perfInfo.MemoryInfo.TotalPhysicalMemory
                            },
                            Swap =
                            {
                                Used  = perfInfo.MemoryInfo.TotalVirtualMemory - perfInfo.MemoryInfo.AvailableVirtualMemory,
                                Free  = perfInfo.MemoryInfo.AvailableVirtualMemory,
                                Total = perfInfo.MemoryInfo.TotalVirtualMemory
                            }
                        }
                    }
                };

                // Promise Result
                promise.SetResult(process);
                }
                catch (Exception e)
                {
                    // Faults the returned task so that the faulted continuation in ReplyReport can
                    // report it.
                    promise.SetException(e);
                }
            });

            // Return the Task promise
            return promise.Task;
        }

        /// <summary>
        /// Produces one entry per core sample, capped by the WMI logical processor count. With 8
        /// logical processors and 6 CoreInfo entries the array has 6 entries; with 4 processors and
        /// 5 entries it has 4. Every entry repeats the same processor Name and CurrentClockSpeed,
        /// and Nice is always 0; only the time figures differ by index.
        /// </summary>
        private static DiagnosticSystemReportSystemCpusDetails[] BuildCpusDetails(WmiSystemDiagnostic wmi, PerformanceDiagnostic perf)
        {
            List<DiagnosticSystemReportSystemCpusDetails> list = new List<DiagnosticSystemReportSystemCpusDetails>();

            for (int i = 0; i < wmi.ProcessorInfo.NumberOfLogicalProcessors && i < perf.CoreInfo.Length; i ++)
            {
                list.Add(new DiagnosticSystemReportSystemCpusDetails()
                {
                    // Processor basic informations
                    Model = wmi.ProcessorInfo.Name,
                    Speed = wmi.ProcessorInfo.CurrentClockSpeed,

                    // Processor usage statistics
                    Times =
                    {
                        User = perf.CoreInfo[i].User,
                        Nice = 0,
                        Sys  = perf.CoreInfo[i].Sys,
                        Idle = perf.CoreInfo[i].Idle,
                        Irq  = perf.CoreInfo[i].Irq
                    }
                });
            }

            return list.ToArray();
        }
        #endregion

        #region disk
        /// <summary>
        /// Lists each disk reported by WMI together with its mounted partitions. Partitions are
        /// matched to a disk by DiskIndex, and each partition is matched to the first mountpoint
        /// carrying its index. Partitions without a mountpoint are left out of the list.
        /// </summary>
        public static Task<DiagnosticDiskReport> GetDefaultDiskReport()
        {
            // Make a new promise
            TaskCompletionSource<DiagnosticDiskReport> promise = new TaskCompletionSource<DiagnosticDiskReport>();

            // Prepare task
            Task.Run(() =>
            {
                try
                {
                // Get informations via WMI
                WmiDiskDiagnostic wmiInfo       = GenericDiagnosticStrategyHelperUtils.GetWmiDiskDiagnostic();
                DriveInfo[]       drives        = DriveInfo.GetDrives();
                Reports.Disk.DiagnosticDiskReport        disk          = new Reports.Disk.DiagnosticDiskReport(0) { Available = true };
                List<DiagnosticDiskReportDiskDetails> diskDetails   = new List<DiagnosticDiskReportDiskDetails>();

                // Compute informations from Fs
                for (int d = 0 ; d < wmiInfo.DiskInfo.Length ; d++)
                {
                    DiskInfo       diskInfo     = wmiInfo.DiskInfo[d];
                    PartitionInfo[] partitions   = wmiInfo.PartitionInfo.Where(p => p.DiskIndex == diskInfo.Index).ToArray();
                    List<DiagnosticDiskReportDiskMountpointsDetails> mountpoints  = new List<DiagnosticDiskReportDiskMountpointsDetails>();
                    bool diskIsSystem = false;
                    
                    foreach (PartitionInfo partition in partitions)
                    {
                        MountpointInfo mountpoint = wmiInfo.MountpointInfo.FirstOrDefault(m => m.PartitionIndex == partition.Index);

                        if (mountpoint != null)
                        {
                            // A drive matches when the first two characters of its name equal the
                            // mountpoint path; a drive name of C:\ gives C:. Without a match,
                            // Available and Free are reported as -1, while Total still comes from
                            // the partition size.
                            DriveInfo drive = DriveInfo.GetDrives().FirstOrDefault(di => di.Name.Substring(0, 2) == mountpoint.Path);

                            mountpoints.Add(new DiagnosticDiskReportDiskMountpointsDetails()
                            {
                                Path = mountpoint.Path,
                                Usage =
                                {
                                    Available = (drive != null) ? drive.AvailableFreeSpace : -1,
                                    Free      = (drive != null) ? drive.TotalFreeSpace     : -1,
                                    Total     = partition.Size
                                }
                            });

                            // Is it a system disk ?
                            if (System.IO.Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System)).Substring(0, 2) == mountpoint.Path)
                            {
                                // The system folder's root, cut to two characters, is compared
                                // with the mountpoint path. A system folder of C:\Windows\system32
                                // has the root C:\, which gives C:, so the disk holding the C:
                                // mountpoint is flagged. One matching partition is enough.
                                diskIsSystem = true;
                            }
                        }
                    }

                    // One entry is added per WMI disk even when it has no mountpoints; in that
                    // case Mountpoints is empty and System is false.
                    diskDetails.Add(new DiagnosticDiskReportDiskDetails()
                    {
                        Device      = diskInfo.Name,
                        Description = diskInfo.Model,
                        Size        = diskInfo.Size,
                        Mountpoints = mountpoints.ToArray(),
                        Raw         = diskInfo.DeviceID,
                        Protection  = false, // The informations is stored into BIOS and seems missing
                        System      = diskIsSystem
                    });
                }

                // Disks is assigned only after every disk has been processed; if WMI returns no
                // disks, the array is empty.
                disk.Report.Disks = diskDetails.ToArray();

                // Promise Result
                promise.SetResult(disk);
                }
                catch (Exception e)
                {
                    // Any failure during enumeration faults the returned task, so no partial disk
                    // list is reported.
                    promise.SetException(e);
                }
            });

            // Return the Task promise
            return promise.Task;
        }
        #endregion
    }
}
