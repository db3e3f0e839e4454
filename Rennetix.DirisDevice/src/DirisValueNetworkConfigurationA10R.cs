/*
 * Reads and writes a network configuration over Modbus as two register blocks. The first block
 * sits at the inherited address and length and holds network type, CT secondary and CT primary.
 * The second sits at an hour-meter address and length taken from XML attributes and holds the
 * hour-meter allocation and trigger threshold. The constructor creates the section content object,
 * and reads fill that object in place. Writes encode its fields back in the same register order,
 * and a private pair of switch methods translates the allocation enum to and from the register
 * codes 1 to 4.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkConfigurationA10R : DirisValueDirisMeterA10Configuration
    {
        #region Constants

        protected const string XML_ATTR_HOURMETER_ADDRESS = "AddressHoursMeter";
        protected const string XML_ATTR_HOURMETER_LENGTH = "LengthHoursMeter";

        #endregion

        #region Private fields
        /// <summary>
        /// These hold the hour-meter block location parsed from XML. Each stays 0 when its
        /// attribute is missing or is not a valid 16-bit unsigned number, because TryParse sets its
        /// output to 0 on failure.
        /// </summary>
        protected UInt16 m_HMeter_Length;
        protected UInt16 m_HMeter_Address;
        #endregion
        #region Constructors and init
        public DirisValueNetworkConfigurationA10R(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            // ReadServiceForced decodes registers into this one object, so the same instance is
            // reused across reads.
            m_serviceValue = new CSectionContentNetworkA10R();
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_HOURMETER_ADDRESS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_HMeter_Address)) { }
                }
                else
                { }

                attr = xml_node_param.Attribute(XML_ATTR_HOURMETER_LENGTH);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_HMeter_Length)) { }
                }
                else
                { }
            }
            else
            { }
        }

        /// <summary>
        /// Left empty, because the content object is filled by ReadServiceForced instead.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {}

        #endregion
        #region Public methods / ICmdValue

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult cmdResult;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkA10R virtServiceValue = m_serviceValue as CSectionContentNetworkA10R;

            UInt16[] regVal;

            // In the first block, word 0 is network type and word 1 is CT secondary, both cast
            // straight to their enums. Word 2 is CT primary, converted through the retrofit
            // lookup. The inherited m_Length must therefore give at least three words.
            regVal = protocolModBus.ReadOperation(m_Address, m_Length);

            if (regVal != null)
            {
                virtServiceValue.DeviceNetwork = (NetworkType)regVal[0];
                virtServiceValue.CTSecondary = (CTSecondary)regVal[1];
                virtServiceValue.CTPrimary = CommonConfigEnum.GetRetrofitCTPrimaryFromValue(regVal[2]);
                // The hour-meter block is read only after the first read succeeded. If this second
                // read fails, the hour-meter fields keep their previous values and the result is
                // still OK.
                regVal = protocolModBus.ReadOperation(m_HMeter_Address, m_HMeter_Length);
                if (regVal != null)
                {
                    virtServiceValue.HoursMeterAllocation = this.GetSuitableHourAllocationForValue(regVal[0]);
                    virtServiceValue.HourMeterTriggerThreshold = (int)new OneWordModBusValue(regVal[1]).IntValue;
                }
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                // Error code -4 is returned when the first block cannot be read.
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return cmdResult;
        }

        /// <summary>
        /// Maps register codes to allocations: 1 is RunningHours, 2 RunningLoaded, 3
        /// RunningSignalStatus and 4 SimulationAccess. Any other code, such as 0 or 7, falls back
        /// to RunningHours.
        /// </summary>
        private HourAllocation GetSuitableHourAllocationForValue(UInt16 regval)
        {
            HourAllocation retVal = HourAllocation.RunningHours;
            switch(regval)
            {
                case 1:
                    retVal = HourAllocation.RunningHours;
                    break;
                case 2:
                    retVal = HourAllocation.RunningLoaded;
                    break;
                case 3:
                    retVal = HourAllocation.RunningSignalStatus;
                    break;
                case 4:
                    retVal = HourAllocation.SimulationAccess;
                    break;
            }
            return retVal;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            UInt16[] regVal;
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;
            CSectionContentNetworkA10R serviceValue = value as CSectionContentNetworkA10R;

            if (serviceValue != null)
            {
                // The first block is encoded in the same order the read decodes it: network type,
                // then CT secondary, then CT primary through the inverse retrofit lookup.
                regVal = new UInt16[3];
                regVal[0] = (UInt16)serviceValue.DeviceNetwork;
                regVal[1] = (UInt16)serviceValue.CTSecondary;
                regVal[2] = CommonConfigEnum.GetValueFromRetrofitCTPrimary(serviceValue.CTPrimary);
                cmdResult = protoModBus.Write(s_dev_name, serviceModBus, m_Address, regVal);
                // The hour-meter block is written only if the first write reported success. A
                // failed first write is returned as it is, and the second write is never
                // attempted.
                if (cmdResult != null && cmdResult.Success)
                {
                    regVal = new UInt16[2];
                    regVal[0] = this.GetSuitableValueforEnum(serviceValue.HoursMeterAllocation);
                    // The cast keeps only the low 16 bits of the threshold, so 70000 is sent as
                    // 4464.
                    regVal[1] = (UInt16)serviceValue.HourMeterTriggerThreshold;
                    cmdResult = protoModBus.Write(s_dev_name, serviceModBus, m_HMeter_Address, regVal);
                }
            }else
            {
                // Code -2 marks a value that is not the expected section content type.
                cmdResult = new CmdResult(s_dev_name, serviceModBus.ServiceName, -2);
            }
            return cmdResult;
        }

        /// <summary>
        /// Inverse of GetSuitableHourAllocationForValue. An enum value outside the four cases
        /// yields 0, which the read side decodes back as RunningHours.
        /// </summary>
        private UInt16 GetSuitableValueforEnum(HourAllocation hourAllocation)
        {
            UInt16 retval = 0;
            switch(hourAllocation)
            {
                case HourAllocation.RunningHours:
                    retval = 1;
                    break;
                case HourAllocation.RunningLoaded:
                    retval = 2;
                    break;
                case HourAllocation.RunningSignalStatus:
                    retval = 3;
                    break;
                case HourAllocation.SimulationAccess:
                    retval = 4;
                    break;
            }
            return retval;
        }

        #endregion
    }
}
