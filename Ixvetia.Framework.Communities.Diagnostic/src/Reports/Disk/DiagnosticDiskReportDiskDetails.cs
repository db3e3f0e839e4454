/*
 * Describes one disk: device text, description, a long size, mount points, a raw string and two
 * flags.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Disk
{
    [DataContract]
    public class DiagnosticDiskReportDiskDetails
    {
        public DiagnosticDiskReportDiskDetails()
        {
            // Starts with an empty array rather than null, so readers can loop over Mountpoints
            // before any are set; a caller adding mount points replaces the whole array.
            Mountpoints = new DiagnosticDiskReportDiskMountpointsDetails[0];
        }

        [DataMember]
        public string Device
        {
            get;
            set;
        }

        [DataMember]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Size uses long because disk sizes can pass the int limit.
        /// </summary>
        [DataMember]
        public long Size
        {
            get;
            set;
        }

        [DataMember]
        public DiagnosticDiskReportDiskMountpointsDetails[] Mountpoints
        {
            get;
            set;
        }

        [DataMember]
        public string Raw
        {
            get;
            set;
        }

        /// <summary>
        /// Protection and System default to false when never set.
        /// </summary>
        [DataMember]
        public bool Protection
        {
            get;
            set;
        }

        [DataMember]
        public bool System
        {
            get;
            set;
        }
    }
}
