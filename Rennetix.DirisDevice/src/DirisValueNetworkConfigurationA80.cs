/*
 * Gives the A80 read and write access to its network configuration, spread across three Modbus
 * register blocks. The main block is ten words at the inherited m_Address and holds the network
 * type, CT and VT settings. The other two blocks, for the nominal voltage and the hours meter, are
 * located by four XML attributes read in the constructor. ReadServiceForced fills a
 * CSectionContentNetworkA80 from the blocks in that order. WriteServiceForced sends them back in
 * the same order, halting once a write fails or gives no result.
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
    public class DirisValueNetworkConfigurationA80 : DirisValueA80Configuration
    {
        protected const string XML_ATTR_VNOMINAL_ADDRESS = "AddressVNominal";
        protected const string XML_ATTR_VNOMINAL_LENGTH = "LengthVNominal";
        protected const string XML_ATTR_HOURMETER_ADDRESS = "AddressHoursMeter";
        protected const string XML_ATTR_HOURMETER_LENGTH = "LengthHoursMeter";

        /// <summary>
        /// Address and word count of the nominal-voltage block, each 0 if its attribute is absent
        /// or unparsable. The hours-meter pair below follows the same rule.
        /// </summary>
        protected ushort m_VNominal_Address;
        protected ushort m_VNominal_Length;

        protected ushort m_HMeter_Length;
        protected ushort m_HMeter_Address;

        public DirisValueNetworkConfigurationA80(XElement xml_node_param) : base(xml_node_param)
        {
            // Assigned once the base constructor has run, which gives the as-cast in
            // ReadServiceForced a CSectionContentNetworkA80 to find.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkA80();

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
        /// A no-op; ReadServiceForced fills the service value directly.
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
            var svc_val = m_serviceValue as CSectionContentNetworkA80;

            // The main read goes through the Protocol property. Words 0 to 9 are indexed below, so
            // m_Length must be at least ten.
            regs = modbus.ReadOperation(m_Address, m_Length);
            if (null != regs)
            {
                svc_val.DeviceNetwork = (Services.NetworkType)regs[0];
                svc_val.CTSecondary = (Services.CTSecondary)regs[1];
                svc_val.CTPrimary = regs[2];
                // Enum fields are plain casts of the register word, so a word outside an enum's
                // members still becomes that numeric enum value.
                svc_val.NeutralCTPresent = (Services.VTPresent)regs[3];
                svc_val.NeutralCTSecondary = (Services.CTSecondary)regs[4];
                svc_val.NeutralCTPrimary = regs[5];
                svc_val.VoltageTransformerPresent = (Services.VTPresent)(int)regs[6];
                svc_val.VoltageTransformerSecondary = (Services.VTSecondary)regs[7];
                // The VT primary spans words 8 and 9, and the combined double from
                // TwoWordsModBusValue is truncated to int.
                svc_val.VoltageTransformerPrimary = (int)new TwoWordsModBusValue(regs[8], regs[9]).DoubleValue;

                // Failures of this read and of the hours-meter read are tolerated: the affected
                // fields keep their earlier values, and the result is still CmdResultOK.
                regs = modbus.ReadOperation(m_VNominal_Address, m_VNominal_Length);
                if (null != regs)
                    svc_val.NominalVoltage = regs[0];

                regs = modbus.ReadOperation(m_HMeter_Address, m_HMeter_Length);
                if (null != regs)
                {
                    // Word 0 becomes an allocation enum through CommonConfigEnum, and word 1
                    // becomes the trigger threshold.
                    svc_val.HoursMeterAllocation = CommonConfigEnum.GetSuitableHourAllocationForValue(regs[0]);
                    svc_val.HourMeterTriggerThreshold = (int)new OneWordModBusValue(regs[1]).IntValue;
                }

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // Reached only when the main block cannot be read; nothing in the service value
                // changes.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)LibErrorCode.CommunicationErrors, string.Format("Unable to read the data"));
            }

            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            var modbus = protocol as ProtocolModBus.ProtocolModBus;
            var serv = service as ServiceModBusCfg;

            // Any value that is not a CSectionContentNetworkA80 leads to InvalidState, and no
            // write is sent.
            CSectionContentNetworkA80 c_new_val = value as CSectionContentNetworkA80;
            if (null != c_new_val)
            {
                ushort[] regs;
                regs = new ushort[10];

                regs[0] = (ushort)c_new_val.DeviceNetwork;
                regs[1] = (ushort)c_new_val.CTSecondary;
                regs[2] = (ushort)c_new_val.CTPrimary;
                regs[3] = (ushort)c_new_val.NeutralCTPresent;
                
                regs[4] = (ushort)(int)c_new_val.NeutralCTSecondary;
                // The ushort casts keep only the low 16 bits; for example, a neutral CT primary of
                // 70000 is sent as 4464.
                regs[5] = (ushort)c_new_val.NeutralCTPrimary;

                regs[6] = (ushort)c_new_val.VoltageTransformerPresent;
                regs[7] = (ushort)c_new_val.VoltageTransformerSecondary;

                // The helper splits the VT primary into two words for slots 8 and 9, in the order
                // ReadServiceForced decodes them.
                var temp = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(c_new_val.VoltageTransformerPrimary);
                regs[8] = temp[0];
                regs[9] = temp[1];

                result = modbus.Write(s_dev_name, serv, m_Address, regs);
                // The nominal voltage is written only if the main block write succeeded.
                if ((null != result) && result.Success)
                {
                    regs = new ushort[1];
                    regs[0] = (ushort)c_new_val.NominalVoltage;
                    result = modbus.Write(s_dev_name, serv, m_VNominal_Address, regs);
                }

                // The result check is repeated, so a failure in either earlier write skips the
                // hours-meter block and is what the caller gets.
                if ((null != result) && result.Success)
                {
                    regs = new ushort[2];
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
