namespace Rennetix.Services
{
    /// <summary>
    /// Not_Used is 255, whereas the Outputs enum uses 8 for NotUsed. Values must not be copied
    /// between the two.
    /// </summary>
    public enum OUT_ALARM
    {
        Output1 = 0,
        Output2 = 1,
        Output3 = 2,
        Output4 = 3,
        Output5 = 4,
        Output6 = 5,
        Output7 = 6,
        Output8 = 7,
        Not_Used = 255,
    }

    /// <summary>
    /// Spelling of members is kept as it stands, since names are matched exactly.
    /// </summary>
    public enum OutputAllocationType
    {
        Command = 0,
        I1 = 1,
        I2 = 2,
        I3 = 3,
        In = 4,
        I = 5,
        U12 = 6,
        U23 = 7,
        U31 = 8,
        U = 9,
        SumP = 10,
        SumQ = 11,
        SumS = 12,
        SumPPositive = 13,
        SumQPositive = 14,
        F = 15,
        SumPFL = 16,
        Thd3I = 17,
        Thd3U = 18,
        Hour = 19,
        V1 = 20,
        V2 = 21,
        V3 = 22,
        V = 23,
        ISys = 24,
        USys = 25,
        VSys = 26,
        ThdIn = 27,
        Thd3V = 28,
        SumPNegative = 29,
        SumQNegative = 30,
        SumPFC = 31,
        Cd_t = 32,
        T1 = 33,
        T2 = 34,
        T3 = 35,
        TInternal = 36,
        SumPPredicted = 37,
        SumQPredicted = 38,
        SumSPredicted = 39,
        ImpulseCounter1 = 40,
        ImpluseCounter2 = 41,
        ImpluseCounter3 = 42,
        ImpluseCounter4 = 43,
        ImpluseCounter5 = 44,
        ImpluseCounter6 = 45,
        TanPhi = 46,
        UnbU = 47,
        UnbI = 48,
    }

    public enum OutputSource
    {
        None = 0,
        Event1 = 1,
        Event2 = 2,
        Event3 = 3,
        Event4 = 4,
        Event5 = 5,
        Event6 = 6,
        Event7 = 7,
        Event8 = 8,
        Event9 = 9,
        Event10 = 10,
    }

    /// <summary>
    /// Values start at 1, so default(OutputStatusType) is 0, which is not a declared member.
    /// </summary>
    public enum OutputStatusType
    {
        Unknown = 1,
        Off = 2,
        On = 3,
        OffToOn = 4,
        OnToOff = 5,
        Cycling = 6,
    }

    public enum OutputType
    {
        NO = 0,
        NC = 1,
    }

    public enum Outputs
    {
        Output1 = 0,
        Output2 = 1,
        Output3 = 2,
        Output4 = 3,
        Output5 = 4,
        Output6 = 5,
        Output7 = 6,
        Output8 = 7,
        NotUsed = 8,
    }

    public enum RelayState
    {
        Open = 0,
        Close = 1,
    }
}
