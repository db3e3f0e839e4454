namespace Rennetix.Services
{

    /// <summary>
    /// Not in duration order: ThreeMinutes to TwelveMinutes are 11..14, after SixtyMinutes 10.
    /// Numeric comparison does not compare durations.
    /// </summary>
    public enum IntegrationPeriod
    {
        TwoSeconds = 0,
        TenSeconds = 1,
        OneMinute = 2,
        TwoMinutes = 3,
        FiveMinutes = 4,
        EightMinutes = 5,
        TenMinutes = 6,
        FifteenMinutes = 7,
        TwentyMinutes = 8,
        ThirtyMinutes = 9,
        SixtyMinutes = 10,
        ThreeMinutes = 11,
        FourMinutes = 12,
        SixMinutes = 13,
        TwelveMinutes = 14,
    }



    public enum ModbusParity
    {
        None = 0,
        Odd = 1,
        Even = 2,
    }


    public enum NetworkType
    {
        OneBL = 0,
        TwoBL = 1,
        ThreeBL = 2,
        ThreeNBL = 3,
        FourBL = 4,
        FourNBL = 5,
        TwoNBL = 6,
        FourOneNBL = 7,
        FourTwoNBL = 8,
    }

    public enum NominalB30Frequency
    {
        Freq50 = 0,
        Freq60 = 1,
    }

    /// <summary>
    /// None is 4, so default(OptionModuleType) is ComOption.
    /// </summary>
    public enum OptionModuleType
    {
        ComOption = 0,
        DigitalOptionIO = 1,
        AnalogOptionIO = 2,
        TempOption = 3,
        None = 4,
    }

    public enum PhaseRotation
    {
        V1V2V3 = 0,
        V1V3V2 = 1,
    }

    public enum RFMode
    {
        Slave = 0,
        Master = 1,
    }

    public enum ReferenceVoltage
    {
        Fixed = 0,
        Sliding = 1,
    }


    public enum Sensitivity
    {
        One = 0,
        Two = 1,
        Three = 2,
    }

    public enum SpecificSettingsTI
    {
        NotSpecific = 0,
        Specific = 1,
    }


}
