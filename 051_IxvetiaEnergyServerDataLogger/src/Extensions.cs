namespace Ixvetia.EnergyServer.DataLogger
{
    using Ixvetia.EnergyServer.Model;
    using System;

    internal static class Extensions
    {
        /// <summary>
        /// Returns Index for aggregated devices, Load for voltage-and-current points, and 0 for
        /// every other attribute.
        /// </summary>
        public static int MeasuringPointIndex(this MeasuringPointRas source)
        {
            int result = 0;
            if (source.Attributes == MeasuringPointRas.MeasuringPointsAttributes.AggregatedDevice)
            {
                result = source.Index;
            }
            else
            {
                result = source.Attributes == MeasuringPointRas.MeasuringPointsAttributes.VoltageAndCurrents ? source.Load : 0;
            }
            return result;
        }
    }
}
