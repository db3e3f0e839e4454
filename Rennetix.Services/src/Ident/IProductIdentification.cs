/*
 * Declares a member-less interface in the Ident namespace, usable only as a marker.
 */
namespace Rennetix.Services.Ident
{
    public interface IProductIdentification
    {
    }
}
