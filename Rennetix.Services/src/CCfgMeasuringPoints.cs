/*
 * Holds a list of measuring points and an integer table keyed by point type as one serializable
 * CValue. Both collections start empty, and every text form it offers is an empty string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Rennetix.Services.Setup;
using Rennetix.Services.Service.Cfg;

namespace Rennetix.Services
{
    [DataContract]
    public class CCfgMeasuringPoints : CValue, ICfgMeasuringPoints
    {
        public CCfgMeasuringPoints()
            : base()
        {
            Points = new List<CMeasuringPoint>();

            Results = new Dictionary<MeasuringPointType, int>();            
        }

        [DataMember]
        public List<CMeasuringPoint> Points { get; set; }

        /// <summary>
        /// This is a public field rather than a property, and it is still serialized because it
        /// carries DataMember. Since it is keyed by MeasuringPointType, each type has at most one
        /// count.
        /// </summary>
        [DataMember]
        public Dictionary<MeasuringPointType, int> Results;

        #region IValue Members

        public override string Value
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return string.Empty;
        }
    }    
}
