/*
 * Holds three long usage figures for a mount point, each 0 until set.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Disk
{
    [DataContract]
    public class DiagnosticDiskReportDiskMountpointsUsageDetails
    {
        /// <summary>
        /// Available and Free are separate members, so writers must fill both, because neither is
        /// worked out from the other here.
        /// </summary>
        [DataMember]
        public long Available
        {
            get;
            set;
        }

        [DataMember]
        public long Free
        {
            get;
            set;
        }

        [DataMember]
        public long Total
        {
            get;
            set;
        }

        public DiagnosticDiskReportDiskMountpointsUsageDetails()
        {
            // nothing to do
        }
    }
}
