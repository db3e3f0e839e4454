
/*
 * CSaveConfiguration adds no members and behaves exactly as CValue.
 */
namespace Rennetix.Services
{
    public class CSaveConfiguration : CValue
    {
    }
}
