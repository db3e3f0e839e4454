/*
 * Records whether one numbered input or output is available, as a serializable CValue whose Value
 * is "True" or "False". The parameterless constructor keeps number 0 and unavailable.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CStateAvailable : CValue, IStateAvailable
    {
        #region Variables
        private Int32 m_ioNumber = 0;
        private Boolean m_isAvailable = false;
        #endregion

        #region Constructors
        public CStateAvailable(Int32 ioNumber, Boolean isAvailable)
        {
            m_ioNumber = ioNumber;
            m_isAvailable = isAvailable;
        }
        public CStateAvailable()
        {
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            // Boolean formatting ignores culture, so the invariant provider does not change the
            // result. ToFormattedString returns this same text whatever format is passed.
            get { return m_isAvailable.ToString(CultureInfo.InvariantCulture); }
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion

        #region Data member
        [DataMember]
        public int IONumber
        {
            get { return m_ioNumber; }
            set { m_ioNumber = value; }
        }
        [DataMember]
        public bool IsAvailable
        {
            get { return m_isAvailable; }
            set { m_isAvailable = value; }
        }
        #endregion
    }
}
