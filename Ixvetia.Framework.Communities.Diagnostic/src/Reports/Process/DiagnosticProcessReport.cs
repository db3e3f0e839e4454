/*
 * Shapes a process report as nested data contracts whose system section reuses the CPU, memory and
 * swap detail types of the system report. The CPU count given to the report constructor passes
 * through the details constructor into the system details, where it sets the length of the Cpus
 * array. The array slots start null, so whoever builds the report must fill them.
 */
using System.Runtime.Serialization;
using Ixvetia.Framework.Communities.Diagnostic.Reports.System;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Process
{
    [DataContractAttribute()]
    public class DiagnosticProcessReport : DiagnosticBaseReport
    {
        /// <summary>
        /// Passing zero down leaves a report with an empty Cpus array rather than a null one.
        /// </summary>
        public DiagnosticProcessReport()
            : this(0)
        {
        }
        public DiagnosticProcessReport(int cpus)
        {
            Report = new DiagnosticProcessReportDetails(cpus);
        }
        [DataMember()]
        public DiagnosticProcessReportDetails Report { get; set; }
    }
    [DataContractAttribute()]
    public class DiagnosticProcessReportDetails
    {
        public DiagnosticProcessReportDetails(int cpus)
        {
            System = new DiagnosticProcessReportSystemDetails(cpus);
        }
        [DataMember()]
        public DiagnosticProcessReportSystemDetails System { get; set; }
        [DataMember()]
        public DiagnosticProcessReportProcessDetails Process { get; set; } = new DiagnosticProcessReportProcessDetails();
    }
    [DataContractAttribute()]
    public class DiagnosticProcessReportSystemDetails
    {
        public DiagnosticProcessReportSystemDetails(int cpus)
        {
            // Allocates one null slot per CPU; a negative count makes the array creation throw
            // OverflowException.
            Cpus = new DiagnosticSystemReportSystemCpusDetails[cpus];
        }
        [DataMember()]
        public DiagnosticSystemReportSystemCpusDetails[] Cpus { get; set; }
        [DataMember()]
        public DiagnosticSystemReportSystemMemoryDetails Memory { get; set; } = new DiagnosticSystemReportSystemMemoryDetails();
        [DataMember()]
        public DiagnosticSystemReportSystemSwapDetails Swap { get; set; } = new DiagnosticSystemReportSystemSwapDetails();
    }
    [DataContractAttribute()]
    public class DiagnosticProcessReportProcessCpuDetails
    {
        [DataMember()]
        public DiagnosticProcessReportProcessCpuTimesDetails Times { get; set; } = new DiagnosticProcessReportProcessCpuTimesDetails();
    }
}
