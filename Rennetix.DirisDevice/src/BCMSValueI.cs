/*
 * Turns one register into a current and decides, from a status register, whether this current
 * service exists on the device. The optional XML node sets two flags that pick which status bit is
 * tested. The parameterless constructor leaves both flags 0, so only the XML constructor can
 * select the neutral or ground checks.
 */
using Rennetix.ProtocolModBus;
using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.Protocol;
using log4net;

namespace Rennetix.DirisDevice
{
    public class BCMSValueI : BCMSValue
    {
        protected const string XML_ISNEUTRAL = "IsNeutral";
        protected const string XML_ISGROUND = "IsGround";

        /// <summary>
        /// Read from the XML attributes. A missing or unparsable attribute leaves 0, since TryParse
        /// writes 0 on failure. Only the value 1 selects a bit in the availability check.
        /// </summary>
        protected ushort m_IsNeutral;
        protected ushort m_IsGround;

        public BCMSValueI()
        {
            // instance of protocol value object
            m_protoValue = new OneWordModBusValue();

            // instance of service value object and init to 0
            SetServiceValue(new CI());
        }

        public BCMSValueI(XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute xaAttribute = xml_node_param.Attribute(XML_ISNEUTRAL);

                if (xaAttribute != null)
                {
                    if (!ushort.TryParse(xaAttribute.Value, out m_IsNeutral))
                    {
                    }
                }
                else
                {
                }

                xaAttribute = xml_node_param.Attribute(XML_ISGROUND);

                if (xaAttribute != null)
                {
                    if (!ushort.TryParse(xaAttribute.Value, out m_IsGround))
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

            // instance of protocol value object
            m_protoValue = new OneWordModBusValue();

            // instance of service value object and init to 0
            SetServiceValue(new CI());

        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            var sValue = GetOrCreateServiceValue(cacheParam, typeof(CI)) as CI;
            // The raw register is scaled by 100 to milliamps, e.g. a register of 12 gives 1200.
            sValue.MilliAmps = ((m_protoValue as OneWordModBusValue).SingleValue * 100);
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            ushort[] registers = null;
            var bIsOK = false;
            var modbus = protocol as ProtocolModBus.ProtocolModBus;

            // One status register is read, and a null result makes the service unavailable.
            registers = modbus.ReadOperation(0x01A8, 1);

            if (registers != null)
            {
                // With neither flag set, either of two bits is enough. IsNeutral equal to 1 takes
                // priority over IsGround, and a flag other than 0 or 1 falls through to false.
                if (m_IsNeutral == 0 && m_IsGround == 0)
                {
                    if ((registers[0] & 0x0800) == 0x0800)
                        return true;
                    if ((registers[0] & 0x1000) == 0x1000)
                        return true;
                }
                else
                {
                    if (m_IsNeutral == 1)
                    {
                        if ((registers[0] & 0x2000) == 0x2000)
                            return true;
                    }
                    else
                    {
                        if (m_IsGround == 1)
                        {
                            if ((registers[0] & 0x4000) == 0x4000)
                                return true;
                        }
                    }
                }
            }

            return bIsOK;
        }
    }
}
