/*
 * Pairs a mount point path with its usage figures.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Disk
{
    [DataContract]
    public class DiagnosticDiskReportDiskMountpointsDetails
    {
        [DataMember]
        public string Path
        {
            get;
            set;
        }

        /// <summary>
        /// The initializer makes Usage non-null on each new mount point entry.
        /// </summary>
        [DataMember]
        public DiagnosticDiskReportDiskMountpointsUsageDetails Usage
        {
            get;
            set;
        } = new DiagnosticDiskReportDiskMountpointsUsageDetails();

        public DiagnosticDiskReportDiskMountpointsDetails()
        {
            // nothing to do
        }
    }
}
