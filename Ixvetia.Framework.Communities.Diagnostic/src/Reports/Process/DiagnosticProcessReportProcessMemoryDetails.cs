/*
 * Holds three long memory figures: used, free and total.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Process
{
    [DataContract]
    public class DiagnosticProcessReportProcessMemoryDetails
    {
        [DataMember]
        public long Used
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

        /// <summary>
        /// Nothing here keeps Used plus Free equal to Total; each value is stored exactly as
        /// assigned.
        /// </summary>
        [DataMember]
        public long Total
        {
            get;
            set;
        }

        public DiagnosticProcessReportProcessMemoryDetails()
        {
            // nothing to do
        }
    }
}
