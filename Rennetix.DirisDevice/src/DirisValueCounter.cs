/*
 * Exposes a counter held in one Modbus word as a string service value. The constructor pairs the
 * one-word protocol value with a string, and UpdateServiceValue converts the first into the
 * second.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary> Manage the action counter service 
    /// 
    /// </summary>
    public class DirisValueCounter : DeviceValue
    {

        #region Ctor
        public DirisValueCounter() 
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CString();
        }
        #endregion

        #region DeviceValue

        /// <summary>
        /// Formats the word as an unsigned decimal number, so 42 becomes "42".
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CString).TypedValue = (m_protoValue as OneWordModBusValue).UIntValue.ToString();
        }

        #endregion
    }

}

//////////////////////EOF///////////////////////////////
