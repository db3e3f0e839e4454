/*
 * Describes an identity report as a data-contract tree in which the report holds details, and the
 * details hold the identity's name, version and description. Each level is created with its
 * parent, so a new report can be walked down to Identity without null checks.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Identity
{
    [DataContractAttribute()]
    public class DiagnosticIdentityReport : DiagnosticBaseReport
    {
        [DataMember()]
        public DiagnosticIdentityReportDetails Report { get; set; } = new DiagnosticIdentityReportDetails();
    }
    [DataContractAttribute()]
    public class DiagnosticIdentityReportDetails
    {
        [DataMember()]
        public DiagnosticIdentityReportIdentityDetails Identity { get; set; } = new DiagnosticIdentityReportIdentityDetails();
    }
    [DataContractAttribute()]
    public class DiagnosticIdentityReportIdentityDetails
    {
        [DataMember()]
        public string Name { get; set; }
        [DataMember()]
        public string Version { get; set; }
        [DataMember()]
        public string Description { get; set; }
    }
}
