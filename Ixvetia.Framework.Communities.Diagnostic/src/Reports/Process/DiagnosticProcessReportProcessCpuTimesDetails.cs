/*
 * Holds two long CPU time figures, User and Sys, which stay 0 until they are set.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Process
{
    [DataContract]
    public class DiagnosticProcessReportProcessCpuTimesDetails
    {
        [DataMember]
        public long User
        {
            get;
            set;
        }

        [DataMember]
        public long Sys
        {
            get;
            set;
        }

        public DiagnosticProcessReportProcessCpuTimesDetails()
        {
            // nothing to do
        }
    }
}
