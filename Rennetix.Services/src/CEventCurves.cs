/*
 * Wraps a serializable list of CCurve objects as a CValue. Its display text is the first curve's
 * ToString, or an empty string when the list is null or empty. It reports no unit and ignores the
 * format arguments.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{

    [DataContract]
    public class CEventCurves : CValue, IEventCurves
    {
        /// <summary>
        /// Numbering starts at 1, so I2 is 2, IN is 10 and TYPE_TENSION is 21.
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
            IPE,
            CREUX,
            CREUX_T,
            ECR,
            INT,
            SURTENSION_T,
            TENSION_T,
            TYPE_SURTENSION,
            TYPE_TENSION,
        }

        public CEventCurves()
        {
            Curves = new List<CCurve>();
        }

        [DataMember]
        public List<CCurve> Curves { get; set; }

        public override string Value
        {
            get
            {
                String _val = String.Empty;
                // The null check matters because DataContractSerializer does not run the
                // constructor, so a payload without Curves leaves this property null.
                if (Curves != null)
                    if (Curves.Count > 0)
                    {
                        _val = Curves[0].ToString();
                    }
                return _val;
            }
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
