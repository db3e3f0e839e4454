/*
 * Reads and writes the network configuration of a meter over ModBus. The network type, CT
 * secondary and CT primary come from one register block. The hour meter allocation and trigger
 * threshold come from a second block, whose address and length are taken from XML attributes. The
 * constructor creates the value holders and parses those two attributes, ReadServiceForced fills
 * the held m_serviceValue object from both blocks, and WriteServiceForced writes the same two
 * blocks back in the same order. Two private switches translate between hour meter register codes
 * 1 to 4 and HourAllocation members, one for each direction.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class for handling the network configuration service
    /// </summary>
    public class DirisValueNetworkConfigurationA10 : DirisValueDirisMeterA10Configuration
    {
        // XML custom node declaration
        protected const string XML_ATTR_HOURMETER_ADDRESS = "AddressHoursMeter";
        /// <summary>
        /// Both attributes are read from the same XML node the base constructor receives; when an
        /// attribute is absent, its matching field stays 0.
        /// </summary>
        protected const string XML_ATTR_HOURMETER_LENGTH = "LengthHoursMeter";

        /// <summary>
        /// Register Length for Hours Meter configuration
        /// </summary>
        protected UInt16 m_HMeter_Length;

        /// <summary>
        /// Start Address for Hours Meter configuration
        /// </summary>
        protected UInt16 m_HMeter_Address;

        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueNetworkConfigurationA10(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Each instance owns its own CSectionContentNetworkA10, which ReadServiceForced
            // updates in place rather than replacing.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkA10();

            if (null != xml_node_param)
            {
                // get Hours Meter Address
                XAttribute att = xml_node_param.Attribute(XML_ATTR_HOURMETER_ADDRESS);
                if (null != att)
                {
                    // TryParse writes 0 into the field when the text is not a valid 16-bit
                    // unsigned number, so "abc" or "70000" both leave the hour meter address at 0.
                    if (!UInt16.TryParse(att.Value, out m_HMeter_Address))
                    {
                    }
                }

                // get Hour Meter Length
                att = xml_node_param.Attribute(XML_ATTR_HOURMETER_LENGTH);
                if (null != att)
                {
                    if (!UInt16.TryParse(att.Value, out m_HMeter_Length))
                    {
                    }
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Updates service value for A10 Diris meter
        /// </summary>
        /// <param name="cacheParam">cache param</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Method for reading value service
        /// </summary>
        /// <param name="s_dev_name">Device Name</param>
        /// <param name="param">Service config</param>
        /// <returns>ICmdResult</returns>

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult result;
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkA10 servValue = m_serviceValue as CSectionContentNetworkA10;
            // The main block must hold at least three registers, since words 0 to 2 are used
            // below: network type, CT secondary and CT primary.
            ushort[] intValues = proto.ReadOperation(m_Address, m_Length);


            if (null != intValues)
            {
                servValue.DeviceNetwork = (NetworkType)intValues[0];
                servValue.CTSecondary = (CTSecondary)intValues[1];

                servValue.CTPrimary = intValues[2];

                // The hour meter block is read only after the main block succeeded, and it needs
                // at least two registers. If this second read returns null, the hour meter fields
                // keep whatever values they held before, and the result is still reported as OK.
                intValues = proto.ReadOperation(m_HMeter_Address, m_HMeter_Length);
                if (null != intValues)
                {
                    // The register code is mapped through the switch below, e.g. a register value
                    // of 3 becomes PowerOnHourMeter.
                    servValue.HoursMeterAllocation = GetSuitableHourAllocationForValue(intValues[0]);
                    servValue.HourMeterTriggerThreshold = (int)new OneWordModBusValue(intValues[1]).IntValue;
                }

                // On success the result wraps this.ServiceValue; a failed main read returns code
                // -4 instead and changes no field.
                result = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
            }
            return result;
        }

        /// <summary>
        /// To Get the suitable value for HourAllocation Enum
        /// </summary>
        /// <param name="regval">Register value</param>
        /// <returns>Suitable HourAllocation Enum value</returns>
        private HourAllocation GetSuitableHourAllocationForValue(UInt16 regval)
        {
            // Register codes outside 1 to 4, including 0, fall back to OperatingHourMeter, the
            // same member that code 1 gives.
            HourAllocation hrMeterAllocation = HourAllocation.OperatingHourMeter;
            switch (regval)
            {
                case 1:
                    {
                        hrMeterAllocation = HourAllocation.OperatingHourMeter;
                        break;
                    }
                case 2:
                    {
                        hrMeterAllocation = HourAllocation.RunningHourMeter;
                        break;
                    }
                case 3:
                    {
                        hrMeterAllocation = HourAllocation.PowerOnHourMeter;
                        break;
                    }
                case 4:
                    {
                        hrMeterAllocation = HourAllocation.HourMeterTriggeredByCurrentThreshold;
                        break;
                    }
                default:
                    { break; }
            }

            return hrMeterAllocation;
        }

        /// <summary>
        /// Method for writing value service
        /// </summary>
        /// <param name="s_dev_name">Device Name</param>
        /// <param name="service">ServiceModBusCfg</param>
        /// <param name="value">CValue</param>
        /// <param name="protocol">Protocol</param>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg s_cfg = service as ServiceModBusCfg;
            ushort[] intValues;

            CSectionContentNetworkA10 servValue = value as CSectionContentNetworkA10;
            if (null != servValue)
            {

                intValues = new ushort[3];

                intValues[0] = (ushort)servValue.DeviceNetwork;
                intValues[1] = (ushort)servValue.CTSecondary;

                intValues[2] = (ushort)servValue.CTPrimary;

                // Words are written in the same order they are read, so index i here matches
                // intValues[i] in ReadServiceForced; CTPrimary is cast to ushort, keeping only its
                // low 16 bits.
                result = proto.Write(s_dev_name, s_cfg, m_Address, intValues);

                // The hour meter block is written only when the first write returned a successful
                // result, and the method then returns the second write's result, so the caller
                // sees one outcome for both writes.
                if (null != result && result.Success)
                {
                    intValues = new ushort[2];
                    intValues[0] = GetSuitableValueforEnum(servValue.HoursMeterAllocation);
                    // The threshold is truncated to 16 bits, e.g. 70000 is written as 4464.
                    intValues[1] = (ushort)(servValue.HourMeterTriggerThreshold);

                    result = proto.Write(s_dev_name, s_cfg, m_HMeter_Address, intValues);
                }
            }
            else
            {
                // Code -2 is returned when the value is not a CSectionContentNetworkA10, and
                // nothing is written in that case.
                result = new CmdResult(s_dev_name, s_cfg.ServiceName, -2);
            }

            return result;
        }

        /// <summary>
        /// Get suitable value for Hour Allocation
        /// </summary>
        /// <param name="hourAllocation">HourAllocation</param>
        /// <returns>Ushort value</returns>
        private ushort GetSuitableValueforEnum(HourAllocation hourAllocation)
        {
            // Inverse of GetSuitableHourAllocationForValue for the four listed members; any other
            // HourAllocation member maps to 0, which that reverse switch reads back as
            // OperatingHourMeter.
            ushort value = 0;
            switch (hourAllocation)
            {
                case HourAllocation.OperatingHourMeter:
                    {
                        value = 1;
                        break;
                    }
                case HourAllocation.RunningHourMeter:
                    {
                        value = 2;
                        break;
                    }
                case HourAllocation.PowerOnHourMeter:
                    {
                        value = 3;
                        break;
                    }
                case HourAllocation.HourMeterTriggeredByCurrentThreshold:
                    {
                        value = 4;
                        break;
                    }
                default:
                    { break; }
            }

            return value;
        }
    }
}
