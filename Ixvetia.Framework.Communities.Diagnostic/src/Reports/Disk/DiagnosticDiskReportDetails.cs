/*
 * Holds the array of per-disk entries, sized from the count passed in.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Disk
{
    [DataContract]
    public class DiagnosticDiskReportDetails
    {
        public DiagnosticDiskReportDetails(int disks)
        {
            // Slots start null until filled; a negative count throws OverflowException.
            Disks = new DiagnosticDiskReportDiskDetails[disks];
        }

        [DataMember]
        public DiagnosticDiskReportDiskDetails[] Disks
        {
            get;
            set;
        }
    }
}
