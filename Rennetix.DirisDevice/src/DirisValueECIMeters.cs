/*
 * Shared base for impulse meter values: it reads an optional reset value from XML and resets
 * meters through three Modbus writes in a fixed order. WriteServiceForced unlocks the device,
 * writes the reset array at the reset start address, then saves. Each step runs only when the step
 * before it succeeded, and the last result is returned. Subclasses decode meter readings and use
 * GetWeightOfInput to scale counts.
 */
using System;
using System.Xml.Linq;

using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using log4net;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueECIMeters : DirisValueImpulsMeters
    {
        protected const ushort UNLOCK_REGISTER_ADDRESS = 0xE300;
        protected const ushort SAVE_RESET_REGISTER_ADDRESS = 0xE200;

        public const string XML_ATTR_VALUE_RESET = "ValueForReset";

        /// <summary>
        /// Written into the register of each meter flagged for reset. It stays 0 when the XML
        /// attribute is missing or is not an integer.
        /// </summary>
        protected UInt16 m_ValueForReset = 0;

        //////////////////////////////////////////////////////////////////////////////////////////
        protected DirisValueECIMeters(XElement xml_node_param): base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute xaValueReset = xml_node_param.Attribute(XML_ATTR_VALUE_RESET);
                if (xaValueReset != null)
                {
                    int iStep;
                    if (!int.TryParse(xaValueReset.Value, out iStep))
                    {
                        // invalid attribute XML_ATTR_VALUE_RESET : the default value is kept
                    }
                    else
                    {
                        // Convert.ToUInt16 throws OverflowException for a parsed integer below 0
                        // or above 65535, so such a value makes the constructor throw.
                        m_ValueForReset = Convert.ToUInt16(iStep);
                    }
                }
                else
                {
                    // no attribute XML_ATTR_VALUE_RESET : the default value is kept
                }
            }
        }

        protected ICmdResult UnlockDevice(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult icmdRes = null;
            var modbuss = protocol as ProtocolModBus.ProtocolModBus;
            var mservice = service as ServiceModBusCfg;

            // Two registers are written starting at the unlock address. This write must succeed
            // before any reset register is touched.
            var arr_values = new ushort[] { 0x1AA9, 0000 };
            icmdRes = modbuss.Write(s_dev_name, mservice, UNLOCK_REGISTER_ADDRESS, arr_values);

            return icmdRes;
        }

        protected ICmdResult StoreReset(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult icmdRes = null;
            var modbuss = protocol as ProtocolModBus.ProtocolModBus;
            var mservice = service as ServiceModBusCfg;

            var arr_values = new ushort[] { 0x00D4 };
            icmdRes = modbuss.Write(s_dev_name, mservice, SAVE_RESET_REGISTER_ADDRESS, arr_values);

            return icmdRes;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult icmdRes = null;
            var modbuss = protocol as ProtocolModBus.ProtocolModBus;
            var mservice = service as ServiceModBusCfg;
            var meters = value as CImpulseMeters;
            if (meters != null)
            {
                // One register per meter slot. Slots of meters not flagged for reset, and slots
                // past the last meter, are left 0.
                var arr_values = new ushort[7];

                for (int i = 0; i < meters.Meters.Count; i++)
                {
                    if (meters.Meters[i].IsReset == true)
                    {
                        arr_values[i] = m_ValueForReset;
                    }
                }

                //Unlock
                icmdRes = UnlockDevice(s_dev_name, service, value, protocol);

                //Reset
                if (icmdRes.Success == true)
                {
                    icmdRes = modbuss.Write(s_dev_name, mservice, m_StartAddressReset, arr_values);

                    if (icmdRes.Success == true)
                    {
                        //Save
                        icmdRes = StoreReset(s_dev_name, service, value, protocol);
                    }
                }
                
            }
            else
            {
                // A value that is not a CImpulseMeters list is answered with code -2, and nothing
                // is written.
                icmdRes = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return icmdRes;
        }

        protected static Double GetWeightOfInput(Double weightValue)
        {
            // Divides the raw weight by 10: 25 becomes 2.5.
            return (weightValue / 10);
        }
    }
}
