/*
 * Shapes a system report as a tree of data contracts covering OS facts, a timestamp, per-CPU
 * details, memory, swap, home and temp directories, and network data. The two constructor counts
 * pass from the report through the details into the system details, where cpus sets the length of
 * the Cpus array. Every other nested object is created at construction time, so a new report can
 * be walked to any leaf, but the CPU slots start null and the interface list starts empty. The
 * leaf classes only hold values and check nothing about ranges or consistency.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.System
{
    [DataContractAttribute()]
    public class DiagnosticSystemReport : DiagnosticBaseReport
    {
        /// <summary>
        /// Zero CPUs and zero interfaces give a report whose arrays are empty but not null.
        /// </summary>
        public DiagnosticSystemReport()
            : this(0, 0)
        {
        }
        public DiagnosticSystemReport(int cpus, int interfaces)
        {
            Report = new DiagnosticSystemReportDetails(cpus, interfaces);
        }

        [DataMember()]
        public DiagnosticSystemReportDetails Report { get; set; }
    }

    [DataContractAttribute()]
    public class DiagnosticSystemReportDetails
    {
        public DiagnosticSystemReportDetails(int cpus, int interfaces)
        {
            System = new DiagnosticSystemReportSystemDetails(cpus, interfaces);
        }

        [DataMember()]
        public DiagnosticSystemReportSystemDetails System { get; set; }
    }
    [DataContractAttribute()]
    public class DiagnosticSystemReportSystemDetails
    {
        public DiagnosticSystemReportSystemDetails(int cpus, int interfaces)
        {
            // Holds cpus null slots; a negative count throws OverflowException here.
            Cpus = new DiagnosticSystemReportSystemCpusDetails[cpus];
            // The interface count is handed on to the network details, which do not use it to size
            // their array.
            Network = new DiagnosticSystemReportSystemNetworkDetails(interfaces);
        }
        [DataMember()]
        public DiagnosticSystemReportSystemOsDetails Os { get; set; } = new DiagnosticSystemReportSystemOsDetails();
        /// <summary>
        /// A long that can hold the value of GenericDiagnosticStrategyHelperUtils.Timestamp, which
        /// counts milliseconds since 1970-01-01 in UTC.
        /// </summary>
        [DataMember()]
        public long Timestamp { get; set; }
        [DataMember()]
        public DiagnosticSystemReportSystemCpusDetails[] Cpus { get; set; }
        [DataMember()]
        public DiagnosticSystemReportSystemMemoryDetails Memory { get; set; } = new DiagnosticSystemReportSystemMemoryDetails();
        [DataMember()]
        public DiagnosticSystemReportSystemSwapDetails Swap { get; set; } = new DiagnosticSystemReportSystemSwapDetails();
        [DataMember()]
        public DiagnosticSystemReportSystemDirsDetails Dirs { get; set; } = new DiagnosticSystemReportSystemDirsDetails();
        [DataMember()]
        public DiagnosticSystemReportSystemNetworkDetails Network { get; set; }
    }
    [DataContractAttribute()]
    public class DiagnosticSystemReportSystemOsDetails
    {
        [DataMember()]
        public string Type { get; set; }
        [DataMember()]
        public string Platform { get; set; }
        [DataMember()]
        public string Release { get; set; }
        [DataMember()]
        public string Architecture { get; set; }
        [DataMember()]
        public string Endianness { get; set; }
        [DataMember()]
        public string Eol { get; set; }
        /// <summary>
        /// An int, so a TimeSpan such as the one SystemUptime returns has to be turned into a
        /// chosen unit and cast before it is stored.
        /// </summary>
        [DataMember()]
        public int Uptime { get; set; }
    }

    [DataContractAttribute()]
    public class DiagnosticSystemReportSystemCpusDetails
    {
        [DataMember()]
        public string Model { get; set; }
        [DataMember()]
        public int Speed { get; set; }
        [DataMember()]
        public DiagnosticSystemReportSystemCpusTimesDetails Times { get; set; } = new DiagnosticSystemReportSystemCpusTimesDetails();
    }
    [DataContractAttribute()]
    public class DiagnosticSystemReportSystemCpusTimesDetails
    {
        /// <summary>
        /// These match the User, Sys, Idle and Irq fields of the helper's CoreInfo, which has no
        /// field for Nice.
        /// </summary>
        [DataMember()]
        public long User { get; set; }
        [DataMember()]
        public long Nice { get; set; }
        [DataMember()]
        public long Sys { get; set; }
        [DataMember()]
        public long Idle { get; set; }
        [DataMember()]
        public long Irq { get; set; }
    }

    [DataContractAttribute()]
    public class DiagnosticSystemReportSystemMemoryDetails
    {
        /// <summary>
        /// Each value is stored as given; nothing here makes Used plus Free equal Total.
        /// </summary>
        [DataMember()]
        public long Used { get; set; }
        [DataMember()]
        public long Free { get; set; }
        [DataMember()]
        public long Total { get; set; }
    }
    [DataContractAttribute()]
    public class DiagnosticSystemReportSystemSwapDetails
    {
        [DataMember()]
        public long Used { get; set; }
        [DataMember()]
        public long Free { get; set; }
        [DataMember()]
        public long Total { get; set; }
    }
    [DataContractAttribute()]
    public class DiagnosticSystemReportSystemDirsDetails
    {
        [DataMember()]
        public string Home { get; set; }
        [DataMember()]
        public string Tmp { get; set; }
    }
    [DataContractAttribute()]
    public class DiagnosticSystemReportSystemNetworkDetails
    {
        public DiagnosticSystemReportSystemNetworkDetails(int interfaces)
        {
            // Interfaces starts as an empty array, so entries are supplied by assigning a new
            // array rather than writing into slots.
            this.Interfaces = new DiagnosticSystemReportSystemNetworkInterfaceDetails[0];
        }
        [DataMember()]
        public string Hostname { get; set; }
        [DataMember()]
        public DiagnosticSystemReportSystemNetworkInterfaceDetails[] Interfaces { get; set; }
    }
    [DataContractAttribute()]
    public class DiagnosticSystemReportSystemNetworkInterfaceDetails
    {
        [DataMember()]
        public string Name { get; set; }
        [DataMember()]
        public string Address { get; set; }
        [DataMember()]
        public string Netmask { get; set; }
        [DataMember()]
        public string Family { get; set; }
        [DataMember()]
        public string Mac { get; set; }
        /// <summary>
        /// Marks an interface as internal, as opposed to one reached over an external network.
        /// </summary>
        [DataMember()]
        public bool Internal { get; set; }
    }
}
