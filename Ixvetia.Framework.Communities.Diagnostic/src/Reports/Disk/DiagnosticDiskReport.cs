/*
 * Defines the top-level disk report, a data contract derived from DiagnosticBaseReport that holds
 * the disk details.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Disk
{
    [DataContract]
    public class DiagnosticDiskReport : DiagnosticBaseReport
    {
        /// <summary>
        /// Chains with zero disks, so Report and an empty Disks array exist from the start.
        /// </summary>
        public DiagnosticDiskReport(): this(0)
        {
            // nothing to do
        }

        public DiagnosticDiskReport(int disks)
        {
            Report = new DiagnosticDiskReportDetails(disks);
        }

        [DataMember]
        public DiagnosticDiskReportDetails Report
        {
            get;
            set;
        }
    }
}
