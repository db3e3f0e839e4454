/*
 * Decodes a one-word Modbus register into the MilliVolts of a CU service value and reports, from a
 * status register read on demand, whether a bit condition is raised for this voltage service. The
 * IsMainVoltage XML attribute chooses which bit of that status register is tested.
 */
using System;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Metrology;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class BCMSValueU : BCMSValue
    {
        protected const string XML_ISMAINVOLTAGE = "IsMainVoltage";
        /// <summary>
        /// Stays 0 when the attribute is missing, and UInt16.TryParse also leaves it 0 on
        /// unparsable text, so only an explicit 1 selects the bit 0x0001 test.
        /// </summary>
        protected UInt16 m_IsMainVoltage = 0;
        
        public BCMSValueU()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CU(), null);
        }
        

        public BCMSValueU(XElement xml_node_param)
            : base() { 
            if (xml_node_param != null)
            {
                XAttribute attrIsMainVoltage = xml_node_param.Attribute(XML_ISMAINVOLTAGE);
                if (attrIsMainVoltage != null)
                {
                    UInt16.TryParse(attrIsMainVoltage.Value, out m_IsMainVoltage);
                }
            }
            
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CU(), null);
        }

        /// <summary>
        /// The raw register is multiplied by 100, so a raw 2300 gives 230000 millivolts.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CU)) as CU).MilliVolts = (m_protoValue as OneWordModBusValue).SingleValue * 100;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            UInt16[] metroIsAbsent = null;
            bool bErrorOccured = false;

            // protocol must be a ProtocolModBus; otherwise the as-cast yields null and
            // ReadOperation cannot be called.
            ProtocolModBus.ProtocolModBus proto = (protocol as ProtocolModBus.ProtocolModBus);
            metroIsAbsent = proto.ReadOperation(425, 1);
            // Returns true when the tested bit raises the condition: with IsMainVoltage 1 when bit
            // 0x0001 is clear, otherwise when bit 0x0008 is set; a null read returns false.
            if (metroIsAbsent != null)
            {
                if (m_IsMainVoltage == 1)
                {
                    if ((metroIsAbsent[0] & 0x0001) != 0x0001)
                        bErrorOccured = true;
                }
                else
                {
                    if ((metroIsAbsent[0] & 0x0008) == 0x0008)
                        bErrorOccured = true;
                }
            }

            return bErrorOccured;
        }
    }
}
