namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Contains base properties of a curve
    /// </summary>
    [DataContract]
    public class CCurve
    {

        #region Properties of CCurve
        /// <summary>
        /// Type of curve
        /// </summary>
        [DataMember]
        public CEventCurves.ECURVE_TYPE Type { get; set; }

        /// <summary>
        /// Start Date of the curve
        /// </summary>
        [DataMember]
        public System.DateTime StartDate { get; set; }

        /// <summary>
        /// Duration of the curve
        /// </summary>
        [DataMember]
        public System.TimeSpan Duration { get; set; }

        /// <summary>
        /// Spot of the curve
        /// </summary>
        [DataMember]
        public double[] Spots { get; set; }

        /// <summary>
        /// Refi of the curve
        /// </summary>
        [DataMember]
        public uint RefI { get; set; }

        /// <summary>
        /// Refu of the curve
        /// </summary>
        [DataMember]
        public uint RefU { get; set; }

        /// <summary>
        /// RefV of the curve
        /// </summary>
        [DataMember]
        public uint RefV { get; set; }

        /// <summary>
        /// Exposant of the curve
        /// </summary>
        [DataMember]
        public Int16 Exp { get; set; }

        /// <summary>
        /// Unit of the curve
        /// </summary>
        [DataMember]
        public string Unit { get; set; }
        #endregion
    }
}
