/*
 * Empty marker interface that declares no members for implementers.
 */
namespace Rennetix.Services.Diagnostic
{
    public interface IDiagnostic
    {
    }
}
