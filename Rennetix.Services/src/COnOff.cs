/*
 * On/off flag value that defaults to off and can be built from a bool or from text.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class COnOff : CValue
                        , IOnOff
    {
        #region constructors

        public COnOff()
        {
        }

        public COnOff(bool on_off)
        {
            m_onOff = on_off;
        }

        public COnOff(string on_off)
        {
            // Only the exact text "1" means on; "0", "true", "" and null all give off.
            if (on_off == "1")
                m_onOff = true;
            else
                m_onOff = false;
        }
        #endregion

        #region properties

        private bool m_onOff = false;

        [DataMember]
        public bool IsOn
        {
            get { return m_onOff; }
            set { m_onOff = value; }
        }

        public override string Value
        {
            // Prints "True" or "False", and either text passed back to the string constructor
            // gives off, since only "1" means on.
            get { return m_onOff.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        #endregion
    }
}
