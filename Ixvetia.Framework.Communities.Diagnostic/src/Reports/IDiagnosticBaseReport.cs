/*
 * Lets a report be marked as available or not.
 */
namespace Ixvetia.Framework.Communities.Diagnostic.Reports
{
    public interface IDiagnosticBaseReport
    {
        bool Available
        {
            get;
            set;
        }
    }
}
