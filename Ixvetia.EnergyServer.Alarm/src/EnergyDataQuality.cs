/*
 * Names one bad and three good quality levels for energy data, each with a fixed integer value.
 */
namespace Ixvetia.EnergyServer.Alarm
{
    public enum EnergyDataQuality
    {
        QualityBad = 0,
        QualityGood = 0xC0,
        QualityGoodButNotCompletePeriod = 200,
        QualityGoodButOutOfRange = 0xC9
    }

}
