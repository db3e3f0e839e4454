/*
 * Holds one curve as a data-contract record: its type, a start time and duration, the sampled
 * values in Spots, three unsigned reference values, an exponent and a unit string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CCurve
    {
        [DataMember]
        public CEventCurves.ECURVE_TYPE Type { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Spots is null until assigned, and nothing here ties its length to Duration.
        /// </summary>
        [DataMember]
        public double[] Spots { get; set; }

        [DataMember]
        public uint RefI { get; set; }

        [DataMember]
        public uint RefU { get; set; }

        [DataMember]
        public uint RefV { get; set; }

        [DataMember]
        public short Exp { get; set; }

        [DataMember]
        public string Unit { get; set; }
    }
}
