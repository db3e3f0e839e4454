/*
 * Names five report kinds, which take the values 0 to 4 in declared order.
 */
namespace Ixvetia.Framework.Communities.Diagnostic.Reports
{
    public enum DiagnosticReportType
    {
        Identity,
        System,
        Process,
        Database,
        Disk
    }
}
