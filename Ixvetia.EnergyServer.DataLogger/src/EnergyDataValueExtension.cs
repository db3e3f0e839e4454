/*
 * Converts an EnergyDataValue to and from one comma-separated line of the data file, in the order
 * index, time stamp, value, quality. Both directions use the invariant culture for the time stamp.
 * A line written by ToDataFileString therefore parses back in FromDataFileString whatever the
 * machine's regional settings.
 */
using Ixvetia.EnergyServer.Model;
using log4net;

namespace Ixvetia.EnergyServer.DataLogger
{
    using System;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// EnergyDataValueExtension
    /// </summary>
    internal static class EnergyDataValueExtension
    {
        /// <summary>
        /// Created with the factory's type, so messages from this class appear under the
        /// EnergyDataLoggerFactory logger name.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof(EnergyDataLoggerFactory));

        /// <summary>
        /// Toes the data file string.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public static string ToDataFileString(this EnergyDataValue source)
        {
            // A DateTime formatted with the invariant culture uses its general pattern, which
            // keeps seconds but not fractions of a second, so those are lost on a round trip.
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", source.Index, source.TimeStamp, source.Value, source.Quality);
        }

        /// <summary>
        /// Converts to datafilestring.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="stringValue">The string value.</param>
        public static void FromDataFileString(this EnergyDataValue source, string stringValue)
        {
            var tokens = stringValue.Split(',');

            try
            {
                source.Index = Convert.ToInt32(tokens[0]);
                source.TimeStamp = DateTime.Parse(tokens[1], CultureInfo.InvariantCulture);
                source.Value = tokens[2];
                source.Quality = Byte.Parse(tokens[3]);
            }
            catch (Exception e)
            {
                // A null Value marks the item as unreadable; a line with fewer than four tokens
                // also lands here, through the index error.
                source.Value = null;
                _logger.ErrorFormat("Unable to convert the '{0}' to energy data value. {1}", stringValue, e.Message);
                _logger.Debug("=>", e);
            }
        }
    }
}
