namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Rennetix.Services.Quality;

    /// <summary>
    /// Carries the curves recorded for one event.
    /// </summary>
    [DataContract]
    public class CEventCurves : CValue, IEventCurves
    {
        /// <summary>
        /// Type of curve
        /// </summary>
        public enum ECURVE_TYPE
        {
            I1 = 1,
            I2,
            I3,
            V1,
            V2,
            V3,
            U12,
            U23,
            U31,
            IN,
            VN,
            IDN,
            IPE
        }

        public CEventCurves()
        {
            // The list starts empty so callers can add curves without a null check.
            // Deserialization or a setter can still replace it with null, and Value checks for
            // that.
            Curves = new List<CCurve>();
        }

        #region IValue Members
        /// <summary>
        /// Gets the default unit used by this value, if any.
        /// </summary>
        /// <value>The default unit.</value>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Unformatted value of the first curve
        /// </summary>
        public override string Value
        {
            get
            {
                string val = string.Empty;
                if (Curves != null && Curves.Count > 0)
                {
                    // CCurve does not override ToString here, so this gives the type name rather
                    // than curve data.
                    val = Curves[0].ToString();
                }

                return val;
            }
        }
        /// <summary>
        /// Format the string
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
        #region IEventCurves Members

        /// <summary>
        /// List of Curves
        /// </summary>
        [DataMember]
        public List<CCurve> Curves { get; set; }
        #endregion
    }
}
