/*
 * Two CValue subclasses carry RF scan results as plain integer DataMember properties over private
 * fields. Neither class computes anything: setters store any int unchecked. The overrides of
 * Value, DefaultUnit and ToFormattedString all return empty strings, so callers must read the
 * typed properties to get the data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// Holds the deep-scan channel, the duration and three RSSI statistics. Nothing checks that
    /// MinimumRSSI is not above AverageRSSI or that AverageRSSI is not above MaximumRSSI.
    /// </summary>
    [DataContract]
    public class CRFDeepScanResult : CValue
    {
        /// <summary>
        /// Backing stores for the properties below. DataMember sits on the properties, so
        /// serialization goes through them rather than through these fields.
        /// </summary>
        private int _ChannelToDeepScan;
        private int _DurationToDeepScan;
        private int _MinimumRSSI;
        private int _AverageRSSI;
        private int _MaximumRSSI;

        [DataMember]
        public int ChannelToDeepScan
        {
            get { return _ChannelToDeepScan; }
            set { _ChannelToDeepScan = value; }
        }

        [DataMember]
        public int DurationToDeepScan
        {
            get { return _DurationToDeepScan; }
            set { _DurationToDeepScan = value; }
        }

        [DataMember]
        public int MinimumRSSI
        {
            get { return _MinimumRSSI; }
            set { _MinimumRSSI = value; }
        }

        [DataMember]
        public int AverageRSSI
        {
            get { return _AverageRSSI; }
            set { _AverageRSSI = value; }
        }

        [DataMember]
        public int MaximumRSSI
        {
            get { return _MaximumRSSI; }
            set { _MaximumRSSI = value; }
        }

        /// <summary>
        /// Empty for every instance, since ToString on an empty string returns it unchanged.
        /// </summary>
        public override string Value
        {
            get { return string.Empty.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Ignores both arguments and returns the empty Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
    /// <summary>
    /// Holds the channel number, channel level and product capacity as plain ints, with no range
    /// checks.
    /// </summary>
    [DataContract]
    public class CRFScanFreeResult : CValue
    {
        private int _ChannelNumber;
        private int _ChannelLevel;
        private int _ProductCapacity;

        [DataMember]
        public int ChannelNumber
        {
            get { return _ChannelNumber; }
            set { _ChannelNumber = value; }
        }

        [DataMember]
        public int ChannelLevel
        {
            get { return _ChannelLevel; }
            set { _ChannelLevel = value; }
        }

        [DataMember]
        public int ProductCapacity
        {
            get { return _ProductCapacity; }
            set { _ProductCapacity = value; }
        }

        public override string Value
        {
            get { return string.Empty.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
