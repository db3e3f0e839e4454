/*
 * How sampled data is treated; None is zero, the default.
 */
namespace Rennetix.RemoteReading.Dto
{
    public enum MasterITTreatBehaviorType
    {
        None,
        Historical,
        RealTime,
        Both
    }
}
