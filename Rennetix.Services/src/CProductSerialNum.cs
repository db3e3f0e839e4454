/*
 * Holds a product serial number as a serializable CValue. Value and the SerialNumber property read
 * the same field, so they always agree, and ToFormattedString returns the number unchanged.
 */
using System;
using Rennetix.Services.Ident;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CProductSerialNum : CValue, IProductSerialNum
    {
        #region variable

        /// <summary>
        /// Protected so subclasses can set the number directly. The string constructor and the
        /// SerialNumber setter both write here.
        /// </summary>
        protected string m_SerialNum;

        #endregion
        #region Constructors
        public CProductSerialNum()
        {
        }
        public CProductSerialNum(string serialNum)
        {
            m_SerialNum = serialNum;
        }
        #endregion
        #region Implementation of ICoreValue
        public override string Value
        {
            // Null until set.
            get { return m_SerialNum; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion

        #region Data Member
        [DataMember]
        public string SerialNumber
        {
            get { return m_SerialNum; }
            set { m_SerialNum = value; }
        }
        #endregion
    }
}
