/*
 * Holds a device identifier string as a serializable CValue. Value and ToFormattedString both
 * return the identifier unchanged, ignoring format and provider, and there is no unit.
 */
using System;
using Rennetix.Services.Ident;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CDeviceId : CValue, IDeviceId
    {
        #region variable
        string m_DeviceId;
        #endregion
        #region Constructors
        public CDeviceId()
        {
        }
        public CDeviceId(string deviceId)
        {
            m_DeviceId = deviceId;
        }
        #endregion

        #region Data Member
        [DataMember]
        public string DeviceId
        {
            get { return m_DeviceId; }
            set { m_DeviceId = value; }
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            // Returns null when neither the constructor nor the setter supplied an identifier.
            get { return DeviceId; }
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
