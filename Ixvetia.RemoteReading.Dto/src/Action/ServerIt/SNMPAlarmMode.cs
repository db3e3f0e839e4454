namespace Ixvetia.RemoteReading.Dto.Action.ServerIt
{
    /// <summary>
    /// In TwoOID mode separate OIDs turn the alarm on and off; in the other, one OID does both.
    /// </summary>
    public enum SNMPAlarmMode
    {
        /// <summary>
        /// Utilisation de deux OID pour activer et désactiver l'alarme
        /// </summary>
        TwoOID,

        /// <summary>
        /// Utilisation d'un OID d'activation et de désactivation
        /// </summary>
        OneOIDForAlarmOnOff
    }
}
