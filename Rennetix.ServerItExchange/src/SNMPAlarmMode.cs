/*
 * Two named SNMP alarm modes: TwoOID and OneOIDForAlarmOnOff.
 */
namespace Rennetix.ServerItExchange
{
    public enum SNMPAlarmMode
    {
        TwoOID,
        OneOIDForAlarmOnOff,
    }
}
