/*
 * Holds RCM setting enums, each with explicit codes counting up from 0.
 */
namespace Rennetix.Services
{
    public enum RCMAverageRMSCurvesStreamPeriod
    {
        TwoHundredMilliSecond = 0,
        OneSecond = 1,
        TenSecond = 2,
    }

    public enum RCMAverageRMSCurvesTriggeringEvent
    {
        NoAverageRMScurve = 0,
        AlarmOnIdnORIpe = 1,
        SignificantVariationEvent = 2,
        /// <summary>
        /// All = 3 equals 1 | 2 numerically, yet the enum carries no Flags attribute.
        /// </summary>
        All = 3,
    }

    public enum RCMAverageStreamPeriod
    {
        TenMilliSecond = 0,
        /// <summary>
        /// TwoHundredMilliSecond is 1 here but 0 in RCMAverageRMSCurvesStreamPeriod, so converting
        /// between the two must go by name, not by number.
        /// </summary>
        TwoHundredMilliSecond = 1,
    }

    public enum RCMInputType
    {
        NoInputManagement = 0,
        ExternalEventValidation = 1,
        SensorTest = 2,
        HalfPeriodRMSCurveStart = 3,
        AverageRMSCurveStart = 4,
    }

    public enum RCMIpeMeasureActivation
    {
        MeasureDisable = 0,
        MeasureEnable = 1,
    }

    public enum RCMOutputType
    {
        NoOutputManagement = 0,
        AlarmOnIdn = 1,
        AlarmOnIpe = 2,
        AlarmOnIdnORIpe = 3,
        DefaultOnSensorIdn = 4,
        DefaultOnSensorIpe = 5,
        /// <summary>
        /// The codes are sequential, not bit flags: AlarmOnIdnORIpe = 3 happens to be 1 | 2, but
        /// DefaultOnSensorIdnORSensorIpe = 6 is not 4 | 5.
        /// </summary>
        DefaultOnSensorIdnORSensorIpe = 6,
    }

    public enum RCMSensorConfiguration
    {
        NoSensor = 0,
        Sensor1IdnAndSensor2Ipe = 1,
        Sensor1IpeAndSensor2Idn = 2,
    }

    public enum RCMSignificantVariationEventActivation
    {
        Inactive = 0,
        Active = 1,
    }

    public enum RCMTriggerSynchronization
    {
        No = 0,
        Yes = 1,
    }

    public enum RCMValidationType
    {
        FullValidationDirisInRCMModbus = 0,
        AutomaticValidation = 1,
        ExternalValidationInRCMModbus = 2,
    }
}
