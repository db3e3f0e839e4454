namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Voltage of a sag/swell event as the device codes it.
    /// </summary>
    public enum EElectricalMeasurementParamValueTypes
    {
        SHORT_V1 = 1,
        SHORT_V2 = 2,
        SHORT_V3 = 3,
        SHORT_V1_V2 = 4,
        SHORT_V2_V3 = 5,
        SHORT_V3_V1 = 6
    }
}
