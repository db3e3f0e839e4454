/*
 * Makes the device save its configuration by writing two codes in turn to one register, whose
 * address and a length are read from the Address and Length XML attributes. The second code is
 * sent only after the first write succeeds. The method then blocks the calling thread for fifteen
 * seconds before returning.
 */
using Rennetix.Protocol;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;
using System.Threading;

namespace Rennetix.DirisDevice
{
    public class DirisValueSaveConfigurationNewDirisDevice : DeviceValue
    {
        protected const string XML_ATTR_ADDRESS = "Address";
        protected const string XML_ATTR_LENGTH = "Length";
        protected ushort m_Address;
        protected ushort m_Length;
        protected const ushort SAVE_VALUE = 161;
        protected const ushort RESET_VALUE = 178;

        public DirisValueSaveConfigurationNewDirisDevice(XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attrib = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (attrib != null)
                {
                    // An absent, non-numeric or out-of-range attribute leaves m_Address at 0, so
                    // the codes are then written to register 0.
                    if (!ushort.TryParse(attrib.Value, out m_Address))
                    {
                        // m_Address deja mis a zero
                    }
                }
                else
                {
                    // Address deja mis a zero
                }

                attrib = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (attrib != null)
                {
                    if (!ushort.TryParse(attrib.Value, out m_Length))
                    {
                        // m_Length deja mis a zero
                    }
                }
                else
                {
                    // Length deja mis a zero
                }
            }
            else
            {
                // tout est deja mis a 0
            }
            m_protoValue = new ModBusValue();
            m_serviceValue = new CSaveConfiguration();
        }
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmd_result = null;
            ProtocolModBus.ProtocolModBus p_mb = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg service_mb_cfg = service as ServiceModBusCfg;
            // Any other value type sends nothing and returns null rather than an error result.
            CSaveConfiguration saveCfg = value as CSaveConfiguration;

            if (saveCfg != null)
            {
                ushort[] write_val = new ushort[1];
                write_val[0] = SAVE_VALUE;
                cmd_result = p_mb.Write(s_dev_name, service_mb_cfg, m_Address, write_val);
                // When the first write fails, its result is returned at once, with no second write
                // and no wait.
                if ((cmd_result != null) && (cmd_result.Success == true))
                {
                    // The same one-element array is reused, so only its single register value
                    // changes between the two writes.
                    write_val[0] = RESET_VALUE;
                    cmd_result = p_mb.Write(s_dev_name, service_mb_cfg, m_Address, write_val);
                    // The wait happens whether or not the second write succeeded, and the returned
                    // result is that second write's.
                    Thread.Sleep(15000);
                }
            }
            return cmd_result;
        }
    }
}
