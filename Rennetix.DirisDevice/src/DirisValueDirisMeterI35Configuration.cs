/*
 * Base for I35 configuration values that hold a single Modbus block location and share the
 * device's unlock and save sequence. The constructor reads the block address and length from XML.
 * Derived writes call UnlockRegister first, write their own registers, then call SaveRegister,
 * while ResetDevice writes a different value to the same register as SaveRegister.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueDirisMeterI35Configuration : DeviceValue
    { 
        
        #region Xml settings     
        /// <summary>
        /// Fixed register numbers and command words for the unlock and save sequence; they are sent
        /// as they are and are not read from XML.
        /// </summary>
        protected  const UInt16 UNLOCK_REGISTER_ADDRESS = 58112;       
        protected const String XML_ATTR_ADDRESS = "Address";
        protected const String XML_ATTR_LENGTH = "Length";

       
        #endregion

        #region Class attributes
        
        protected const UInt16 SAVE_REGISTER_ADDRESS = 57856;
        /// <summary>
        /// Block location from the Address and Length attributes; each stays 0 when its attribute
        /// is missing or is not a valid UInt16.
        /// </summary>
        protected UInt16 m_Address;
        protected UInt16 m_Length;       
        #endregion

        #region Constants
        protected const UInt16 SAVE_VALUE = 161;
        protected const UInt16 RESET_VALUE = 178;
        
        #endregion
        #region Constructors
        public DirisValueDirisMeterI35Configuration(XElement xml_node_param)
            : base()
        {
            if (xml_node_param != null)
            {
                var attr = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_Address))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_Length))
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }
        #endregion

        #region Override DeviceValue
        /// <summary>
        /// Update dictionary with protocol data
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam=null)
        {
        }
        #endregion

        #region Protocol
        /// <summary>
        /// Writes the two unlock words, lower then upper, to UNLOCK_REGISTER_ADDRESS and returns
        /// the protocol's result as it is, which may be null. The protocol must be a
        /// ProtocolModBus, since the cast result is used without a check.
        /// </summary>
        protected ICmdResult UnlockRegister(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        { 
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;


            ushort[] data = new ushort[2] { (ushort)Register57856Unlock.VALID_UNLOCK_REGISTER_VALUE_LOWER, (ushort)Register57856Unlock.VALID_UNLOCK_REGISTER_VALUE_UPPER };
            

            res = prot.Write(s_dev_name, serv, UNLOCK_REGISTER_ADDRESS, data);           

            return res;
        }
        /// <summary>
        /// Writes the single word SAVE_VALUE to SAVE_REGISTER_ADDRESS; callers use it as the last
        /// step of a write, after their data registers succeeded.
        /// </summary>
        protected ICmdResult SaveRegister(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;


            ushort[] data = new ushort[1] { SAVE_VALUE};


            res = prot.Write(s_dev_name, serv, SAVE_REGISTER_ADDRESS, data);

            return res;
        }

        /// <summary>
        /// Uses the same register as SaveRegister, but with RESET_VALUE as the one word written.
        /// </summary>
        protected ICmdResult ResetDevice(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;


            ushort[] data = new ushort[1] { RESET_VALUE };


            res = prot.Write(s_dev_name, serv, SAVE_REGISTER_ADDRESS, data);

            return res;
        }


        #endregion

    }        
}
