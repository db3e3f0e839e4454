namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Power system (load type) register value of the meter modules.
    /// </summary>
    public enum PowerSystemType
    {
        Null = 0,
        Single = 1,
        Single_N = 2,
        Split_Single = 3,
        Three = 4,
        Three_N = 5,
        _3B = 6,
        Split_1_Phase = 7,
        Split_1_Phase_N = 8,
        Split_3P_4W = 9
    }
}
