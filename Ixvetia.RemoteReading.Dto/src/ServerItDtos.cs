namespace Ixvetia.RemoteReading.Dto
{
    /// <summary>
    /// Chooses whether the action fires at once on a threshold exceed or at period end when none
    /// occurred.
    /// </summary>
    public enum ActivationMode
    {
        ActivateOnThresholdExceed,
        ActivateAtPeriodEndIfNoThresholdExceed
    }

    public enum AuthentificationProtocol
    {
        None,
        Md5,
        Sha
    }

    /// <summary>
    /// Array entries sit beside scalar ones, so their order is not strictly by size; the numbers
    /// follow declaration order.
    /// </summary>
    public enum DataType
    {
        Bit,
        SignedByte,
        UnsignedByte,
        ByteArray,
        SignedShort,
        UnsignedShort,
        ShortArray,
        SignedInt,
        UnsignedInt,
        IntArray,
        SignedLong,
        UnsignedLong,
        LongArray,
        Double,
        Single,
        BitArray,
        Bool,
        BoolArray
    }

    /// <summary>
    /// None comes first, so an unset ProtocolType deserializes as None.
    /// </summary>
    public enum DeviceProtocolType
    {
        None,
        ModBusRTUSerial,
        ModBusTCP_RTU,
        ModBusTCP,
        EtherLib,
        SNMP,
        CommandSerial
    }

    public interface IActionDeviceDto
    {
        string DeviceID { get; set; }
    }

    /// <summary>
    /// Extends the device action with the device service it reads and the variable it feeds.
    /// </summary>
    public interface IActionServerITDto : IActionDeviceDto
    {
        // Informations sur le service du device associé
        int DeviceServiceIndex { get; set; }
        string DeviceServiceName { get; set; }
        int DeviceServiceType { get; set; }
        /// <summary>
        /// Multiplier applied to the service's raw unit.
        /// </summary>
        double DeviceServiceUnitMultiplier { get; set; }

        // Timestamp à laquelle l'action a été lue (SERVERIT standard)
        System.Nullable<System.DateTime> LastSampleTimeStamp { get; set; }

        // parametres spécifiques à l'action 
        object Param { get; set; }

        // Particularité du comportement de SERVERIT vis à vis de Master-IT
        MasterITTreatBehaviorType TreatBehavior { get; set; }

        // Informations sur la variable associée à l'activation ou au seuil
        string VariableReference { get; set; }
    }

    public enum MasterITTreatBehaviorType
    {
        /// <summary>
        /// Aucune action spécifique
        /// </summary>
        None,
        /// <summary>
        /// On crée une variable de type historique
        /// </summary>
        Historical,
        /// <summary>
        /// On crée une variable de type temps réel
        /// </summary>
        RealTime,
        /// <summary>
        /// On crée une variable historique et une variable temps réel
        /// </summary>
        Both
    }

    public enum PrivacyProtocol
    {
        None,
        Des,
        TripleDes,
        Aes128,
        Aes192,
        Aes256
    }

    /// <summary>
    /// Three is set to 3, not 2, so value 2 is not a defined version; keep these numbers when
    /// adding members.
    /// </summary>
    public enum SnmpVersion
    {
        One = 0,
        Two = 1,
        Three = 3
    }

    /// <summary>
    /// UPPER and DOWNER keep their spelling because the member names are used when the values are
    /// serialized.
    /// </summary>
    public enum ThresholdComparatorMode
    {
        UPPER,
        DOWNER
    }

    /// <summary>
    /// Both covers exceeds in either direction.
    /// </summary>
    public enum ThresholdExceedType
    {
        PositiveExceed,
        NegativeExceed,
        Both
    }
}
