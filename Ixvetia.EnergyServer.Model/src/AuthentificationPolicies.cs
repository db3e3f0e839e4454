/*
 * Lists the two authentication schemes a configuration can select: Basic or NTLM.
 */
namespace Ixvetia.EnergyServer.Model
{
    public enum AuthentificationPolicies
    {
        Basic,
        NTLM
    }
}
