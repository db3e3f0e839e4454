/*
 * Describes a process with its id, uptime, timestamp and nested memory and CPU blocks.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Process
{
    [DataContract]
    public class DiagnosticProcessReportProcessDetails
    {
        [DataMember]
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Uptime is an int, while Timestamp is a long.
        /// </summary>
        [DataMember]
        public int Uptime
        {
            get;
            set;
        }

        [DataMember]
        public long Timestamp
        {
            get;
            set;
        }

        /// <summary>
        /// Memory and Cpu both start as new instances, so nested fields can be written straight
        /// away.
        /// </summary>
        [DataMember]
        public DiagnosticProcessReportProcessMemoryDetails Memory
        {
            get;
            set;
        } = new DiagnosticProcessReportProcessMemoryDetails();

        [DataMember]
        public DiagnosticProcessReportProcessCpuDetails Cpu
        {
            get;
            set;
        } = new DiagnosticProcessReportProcessCpuDetails();

        /// <summary>
        /// Explicit parameterless constructor; the property initializers above run before its empty
        /// body.
        /// </summary>
        public DiagnosticProcessReportProcessDetails()
        {
            // nothing to do
        }
    }
}
