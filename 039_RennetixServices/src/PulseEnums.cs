namespace Rennetix.Services
{
    /// <summary>
    /// Numbering differs from THRESHOLD_TYPE, so map between them by name.
    /// </summary>
    public enum PulseAlarmType
    {
        I = 0,
        In = 1,
        U = 2,
        V = 3,
        SumPPlus = 4,
        SumQPlus = 5,
        SumS = 6,
        SumPFC = 7,
        SumPFL = 8,
        P = 9,
        Q = 10,
        S = 11,
        CPF = 12,
        LPF = 13,
        THDU = 14,
        THDV = 15,
        THDI = 16,
        HOUR = 17,
        F = 18,
        InternalTemperature = 19,
        Cd = 20,
    }

    public enum PulseOutputAllocation
    {
        KWhPositive = 0,
        KvarhPositive = 1,
        KVah = 2,
        KWhNegative = 3,
        KvarhNegative = 4,
        Alarm = 5,
        Command = 6,
    }

    /// <summary>
    /// Value n means (n+1)*100 ms, so FiveHundredMiliSecond is 4, giving 500 ms.
    /// </summary>
    public enum PulseOutputDuration
    {
        HundredMiliSecond = 0,
        TwoHundredMiliSecond = 1,
        ThreeHundredMiliSecond = 2,
        FourHundredMiliSecond = 3,
        FiveHundredMiliSecond = 4,
        SixHundredMiliSecond = 5,
        SevenHundredMiliSecond = 6,
        EightHundredMiliSecond = 7,
        NineHundredMiliSecond = 8,
    }

    /// <summary>
    /// Value n means 0.1*10^n kWh or kvarh, so HundredKWhKvarh is 3, giving 100.
    /// </summary>
    public enum PulseOutputValue
    {
        ZeroPointOneKWhKvarh = 0,
        OneKWhKvarh = 1,
        TenKWhKvarh = 2,
        HundredKWhKvarh = 3,
        ThousandKWhKvarh = 4,
        TenThousandKWhKvarh = 5,
    }

    /// <summary>
    /// The prefix steps are not regular. None sits at 24, between the M and G groups, and the
    /// custom units follow.
    /// </summary>
    public enum PulseUnit
    {
        Wh = 0,
        varh = 1,
        VAh = 2,
        m3 = 3,
        Nm3 = 4,
        J = 5,
        Imp = 6,
        L = 7,
        CustomUnit = 8,
        kWh = 9,
        kvarh = 10,
        kVAh = 11,
        km3 = 12,
        kNm3 = 13,
        kJ = 14,
        kImp = 15,
        kL = 16,
        MWh = 17,
        Mvarh = 18,
        MVAh = 19,
        Mm3 = 20,
        MNm3 = 21,
        MJ = 22,
        MImp = 23,
        None = 24,
        KCustomUnit = 25,
        ML = 26,
        MCustomUnit = 27,
        GWh = 28,
        Gvarh = 29,
        GVAh = 30,
        Gm3 = 31,
        GNm3 = 32,
        GJ = 33,
        GImp = 34,
        GL = 35,
        GCustomUnit = 36,
    }
}
