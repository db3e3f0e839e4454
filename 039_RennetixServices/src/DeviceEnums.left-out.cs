
/*
 * Declares integer-coded device settings and states. Each member has an explicit value, so casts
 * to and from int stay fixed even if members are reordered. RetrofitCTPrimary values equal the
 * numbers in their names; for example, (int)RetrofitCTPrimary.CT250 is 250.
 */
namespace Rennetix.Services
{
    public enum IHeadSpecificSetting
    {
        NotSpecific = 0,
        Specific = 1,
    }
    public enum IntegrationTop
    {
        Internal = 0,
        External = 1,
    }
    public enum LoadType
    {
        Undefined = 0,
        OneBL1CT = 1,
        TwoBL1CT = 2,
        TwoNBL2CT = 3,
        ThreeBL1CT = 4,
        ThreeNBL2CT = 5,
        ThreeNBL3CT = 6,
        FourBL1CT = 7,
        FourNBL3CT = 8,
        FourNBL4CT = 9,
    }
    public enum NetworkB30Type
    {
        NotDefined = 0,
        OnePN = 1,
        TwoP = 2,
        TwoPN = 3,
        ThreeP = 4,
        ThreePN = 5,
    }
    public enum RetrofitCTPrimary
    {
        CT100 = 100,
        CT250 = 250,
        CT400 = 400,
        CT600 = 600,
    }
    public enum StatusBreakerState
    {
        Opened = 0,
        Closed = 1,
    }
    public enum StatusTripState
    {
        Notrip = 0,
        Trip = 1,
    }
}
