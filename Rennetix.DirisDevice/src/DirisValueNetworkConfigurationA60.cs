/*
 * Reads and writes the A60 network configuration as three Modbus register blocks. The main block
 * is ten words at the inherited m_Address and holds the network type, phase and neutral CT
 * settings, and VT settings, with the VT primary split over words 8 and 9. The other two are a
 * nominal-voltage block and an hours-meter block, located by four extra XML attributes.
 * ReadServiceForced decodes all three into a CSectionContentNetworkA60, and WriteServiceForced
 * encodes one back block by block, stopping at the first write that fails or returns null.
 */
using System;

using System.Xml.Linq;

using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using LibErrorCode = Rennetix.Protocol.ErrorCode;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkConfigurationA60 : DirisValueDirisMeterA60Configuration
    {
        protected const string XML_ATTR_VNOMINAL_ADDRESS = "AddressVNominal";
        protected const string XML_ATTR_VNOMINAL_LENGTH = "LengthVNominal";
        protected const string XML_ATTR_HOURMETER_ADDRESS = "AddressHoursMeter";
        protected const string XML_ATTR_HOURMETER_LENGTH = "LengthHoursMeter";

        /// <summary>
        /// Location of the nominal-voltage block. Like the hours-meter pair below, each value stays
        /// 0 when its attribute is missing or does not parse.
        /// </summary>
        protected ushort m_VNominal_Address;
        protected ushort m_VNominal_Length;

        protected ushort m_HMeter_Length;
        protected ushort m_HMeter_Address;

        public DirisValueNetworkConfigurationA60(XElement xml_node_param) : base(xml_node_param)
        {
            // Set after the base constructor runs, so the as-cast to CSectionContentNetworkA60 in
            // ReadServiceForced finds this type.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkA60();

            if (null != xml_node_param)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_VNOMINAL_ADDRESS);
                if (null != attr)
                {
                    UInt16.TryParse(attr.Value, out m_VNominal_Address);
                }

                attr = xml_node_param.Attribute(XML_ATTR_VNOMINAL_LENGTH);
                if (null != attr)
                {
                    UInt16.TryParse(attr.Value, out m_VNominal_Length);
                }

                attr = xml_node_param.Attribute(XML_ATTR_HOURMETER_ADDRESS);
                if (null != attr)
                {
                    UInt16.TryParse(attr.Value, out m_HMeter_Address);
                }

                attr = xml_node_param.Attribute(XML_ATTR_HOURMETER_LENGTH);
                if (null != attr)
                {
                    UInt16.TryParse(attr.Value, out m_HMeter_Length);
                }

            }
        }

        /// <summary>
        /// Does nothing; the service value is filled by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ;
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult result = null;
            ushort[] regs;

            var modbus = Protocol as ProtocolModBus.ProtocolModBus;
            var svc_val = m_serviceValue as CSectionContentNetworkA60;

            // Reads through the Protocol property, not a parameter. The decoding below indexes
            // regs up to 9, so m_Length has to cover ten words.
            regs = modbus.ReadOperation(m_Address, m_Length);
            if (null != regs)
            {
                svc_val.DeviceNetwork = (Services.NetworkType)regs[0];
                svc_val.CTSecondary = (Services.CTSecondary)regs[1];
                svc_val.CTPrimary = regs[2];
                svc_val.NeutralCTPresent = (Services.VTPresent)regs[3];
                svc_val.NeutralCTSecondary = (Services.CTSecondary)regs[4];
                svc_val.NeutralCTPrimary = regs[5];
                svc_val.VoltageTransformerPresent = (Services.VTPresent)(int)regs[6];
                svc_val.VoltageTransformerSecondary = (Services.VTSecondary)regs[7];
                // Words 8 and 9 are combined by TwoWordsModBusValue, and the double is truncated
                // toward zero to an int.
                svc_val.VoltageTransformerPrimary = (int)new TwoWordsModBusValue(regs[8], regs[9]).DoubleValue;

                // The two secondary reads are optional. A null result leaves the previous field
                // values, and the call still reports success.
                regs = modbus.ReadOperation(m_VNominal_Address, m_VNominal_Length);
                if (null != regs)
                    svc_val.NominalVoltage = regs[0];

                regs = modbus.ReadOperation(m_HMeter_Address, m_HMeter_Length);
                if (null != regs)
                {
                    // The first word is mapped to an allocation enum by CommonConfigEnum; the
                    // second is the trigger threshold.
                    svc_val.HoursMeterAllocation = CommonConfigEnum.GetSuitableHourAllocationForValue(regs[0]);
                    svc_val.HourMeterTriggerThreshold = (int)new OneWordModBusValue(regs[1]).IntValue;
                }
                
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // Only a failed main-block read gives CommunicationErrors, and the service value
                // is then left untouched.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)LibErrorCode.CommunicationErrors, string.Format("Unable to read the data"));
            }

            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            var modbus = protocol as ProtocolModBus.ProtocolModBus;
            var serv = service as ServiceModBusCfg;

            // A value of any other type writes nothing and yields InvalidState.
            CSectionContentNetworkA60 c_new_val = value as CSectionContentNetworkA60;
            if (null != c_new_val)
            {
                ushort[] regs;
                regs = new ushort[10];

                regs[0] = (ushort)c_new_val.DeviceNetwork;
                regs[1] = (ushort)c_new_val.CTSecondary;
                // Casts to ushort keep the low 16 bits, so a CT primary of 70000 would be sent as
                // 4464.
                regs[2] = (ushort)c_new_val.CTPrimary;
                regs[3] = (ushort)c_new_val.NeutralCTPresent;

                regs[4] = (ushort)(int)c_new_val.NeutralCTSecondary;
                regs[5] = (ushort)c_new_val.NeutralCTPrimary;

                regs[6] = (ushort)c_new_val.VoltageTransformerPresent;
                regs[7] = (ushort)c_new_val.VoltageTransformerSecondary;

                // The helper splits the VT primary into two words for slots 8 and 9, the pair
                // ReadServiceForced reads back.
                var temp = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(c_new_val.VoltageTransformerPrimary);
                regs[8] = temp[0];
                regs[9] = temp[1];

                result = modbus.Write(s_dev_name, serv, m_Address, regs);
                // Each later block is written only after the previous write succeeded, so a
                // failure ends the sequence and its result is returned.
                if ((null != result) && result.Success)
                {
                    regs = new ushort[1];
                    regs[0] = (ushort)c_new_val.NominalVoltage;
                    result = modbus.Write(s_dev_name, serv, m_VNominal_Address, regs);
                }

                if ((null != result) && result.Success)
                {
                    regs = new ushort[2];
                    // The allocation enum goes back through CommonConfigEnum to its register word,
                    // and the threshold follows it.
                    regs[0] = CommonConfigEnum.GetSuitableHourAllocationValueforEnum(c_new_val.HoursMeterAllocation);
                    regs[1] = (ushort)c_new_val.HourMeterTriggerThreshold;
                    result = modbus.Write(s_dev_name, serv, m_HMeter_Address, regs);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, serv.ServiceName, (int)LibErrorCode.InvalidState);
            }

            return result;
        }

    }
}
