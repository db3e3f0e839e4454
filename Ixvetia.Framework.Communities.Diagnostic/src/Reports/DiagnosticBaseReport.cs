/*
 * Defines the serializable base for every diagnostic report, which carries only an availability
 * flag.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports
{
    [DataContractAttribute()]
    public class DiagnosticBaseReport : IDiagnosticBaseReport
    {
        [DataMember()]
        public bool Available { get; set; }
    }
}
