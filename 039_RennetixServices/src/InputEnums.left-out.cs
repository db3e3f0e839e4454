
/*
 * Declares the extended unit codes and the two-valued InputType.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// The codes step by ten per name prefix. Plain units take 0 to 6, the k forms 10 to 16, the M
    /// forms 20 to 26 and the G forms 30 to 35, with None at 9. For example, kJ is 15, ten above J
    /// at 5. The G run has no Imp member.
    /// </summary>
    public enum InputExtendedUnit
    {
        Wh = 0,
        varh = 1,
        VAh = 2,
        m3 = 3,
        Nm3 = 4,
        J = 5,
        Imp = 6,
        None = 9,
        kWh = 10,
        kvarh = 11,
        kVAh = 12,
        km3 = 13,
        kNm3 = 14,
        kJ = 15,
        kImp = 16,
        MWh = 20,
        Mvarh = 21,
        MVAh = 22,
        Mm3 = 23,
        MNm3 = 24,
        MJ = 25,
        MImp = 26,
        GWh = 30,
        Gvarh = 31,
        GVAh = 32,
        Gm3 = 33,
        GNm3 = 34,
        GJ = 35,
    }
    public enum InputType
    {
        NO = 0,
        NC = 1,
    }
}
