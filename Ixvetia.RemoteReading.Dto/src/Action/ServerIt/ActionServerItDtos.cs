namespace Ixvetia.RemoteReading.Dto.Action.ServerIt
{
    /// <summary>
    /// These classes carry no DataContract attribute, unlike the other DTOs in this program.
    /// </summary>
    public class ActionGenericSNMPValueDto : ActionServerITDto
    {
        public ActionGenericSNMPValueDto()
        {
        }

        public string OID { get; set; }
    }

    /// <summary>
    /// An alarm driven by SNMP OIDs; AlarmMode decides whether DisableOID is read.
    /// </summary>
    public class ActionGenericSNMPAlarmDto : ActionServerITDto
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        public ActionGenericSNMPAlarmDto()
        {
        }

        /// <summary>
        /// OID d'activation
        /// </summary>
        public string EnableOID { get; set; }

        /// <summary>
        /// Mode de fonctionnement de l'alarme (1 ou 2 OID)
        /// </summary>
        public SNMPAlarmMode AlarmMode { get; set; }

        /// <summary>
        /// OID de désactivation (facultatif)
        /// </summary>
        public string DisableOID { get; set; }

        /// <summary>
        /// Holds the alarm's current state across evaluations.
        /// </summary>
        public bool IsCurrentlyActive { get; set; }
    }
}
