/*
 * Offers three injection voltage choices, stored as int codes 0, 1 and 2.
 */
namespace Rennetix.Services
{
    public enum IMDInjectionVoltage : int
    {
        V25 = 0,
        V75 = 1,
        V120 = 2
    }
}
