/*
 * Describes one tariff time slot as a serializable child of a configuration section, pairing a
 * tariff number with a start time held as a TimeSpan.
 */
namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class CCfgTariffTimeSlot : CCfgSectionContentChildBase
    {
        public CCfgTariffTimeSlot()
        {
        }

        /// <summary>
        /// Property TariffNumber
        /// </summary>
        [DataMember]
        public int TariffNumber
        {
            get;
            set;
        }

        [DataMember]
        public TimeSpan StartTime
        {
            get;
            set;
        }
    }
}
