/*
 * Reads and writes the network configuration of a meter over ModBus in two register blocks.
 * Network type, CT secondary and CT primary come from the main block. Hour meter allocation and
 * trigger threshold come from a block whose address and length are taken from XML attributes. A
 * third attribute names the JBUS version from which the device offers extended choices; on each
 * read where the device reports that version or later, the lists of selectable networks and hour
 * allocations on the service value are replaced with the longer lists built here. Two private
 * switches convert hour meter register codes 1 to 6 to HourAllocation members and back, and
 * writing sends both blocks in the order the read uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class for handling the network configuration service
    /// </summary>
    public class DirisValueNetworkConfigurationA20v3 : DirisValueDirisMeterA20v3Configuration
    {
        // XML custom node declaration
        protected const string XML_ATTR_HOURMETER_ADDRESS = "AddressHoursMeter";
        /// <summary>
        /// All three attributes are optional; a missing one leaves its field at 0, and an extended
        /// version of 0 turns the extended lists off entirely.
        /// </summary>
        protected const string XML_ATTR_HOURMETER_LENGTH = "LengthHoursMeter";
        protected const string XML_ATTR_EXTENDED_NETWORK_JBUS = "ExtendedNetworkJBusVersion";

        /// <summary>
        /// Register Length for Hours Meter configuration
        /// </summary>
        protected UInt16 m_HMeter_Length;

        /// <summary>
        /// Start Address for Hours Meter configuration
        /// </summary>
        protected UInt16 m_HMeter_Address;

        /// <summary>
        /// JBus version from which the extended network list is available
        /// </summary>
        protected UInt16 m_ExtendedNetwork_JBusVersion;

        /// <summary>
        /// These prefixes are joined with an enum member name to form the EnumStringId of each list
        /// entry, e.g. NetworkType_Four_wire.
        /// </summary>
        private const string NWType = "NetworkType_";
        private const string HourAllocationStr = "HourAllocation_";
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueNetworkConfigurationA20v3(System.Xml.Linq.XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            // The same CSectionContentNetworkA20v3 object is reused by every read, so fields and
            // lists set on one read remain until a later read overwrites them.
            m_serviceValue = new CSectionContentNetworkA20v3();

            #region Parse XML attribute

            if (null != xml_node_param)
            {
                // get Hours Meter Address
                System.Xml.Linq.XAttribute att = xml_node_param.Attribute(XML_ATTR_HOURMETER_ADDRESS);
                if (null != att)
                {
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
                // get Extended Jbus version
                att = xml_node_param.Attribute(XML_ATTR_EXTENDED_NETWORK_JBUS);
                if (null != att)
                {
                    // As with the other two attributes, invalid text makes TryParse store 0 here,
                    // which has the same effect as leaving the attribute out.
                    if (!UInt16.TryParse(att.Value, out m_ExtendedNetwork_JBusVersion))
                    {
                    }
                }
            }
            else
            {
            }
            #endregion
        }

        /// <summary>
        /// Reads the network configuration from the device
        /// For extended JBUS versions the available networks and hour allocations are extended
        /// </summary>
        /// <returns>ICmdResult</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkA20v3 servValue = m_serviceValue as CSectionContentNetworkA20v3;

            #region Read Values
            // Words 0 to 2 of the main block are used below, so its configured length must be at
            // least three.
            ushort[] intValues = proto.ReadOperation(m_Address, m_Length);
            #endregion

            # region Fill Values

            if (null != intValues)
            {
                // Instantiating the list of enum values based on jbus version
                // for A20v3, for extended JBUS version, network and hour meter allocation are modified
                double rawJBUSVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(this.Cfg, this.Protocol);
                // Worked example: with the attribute set to 3 and the device reporting 3.0 or
                // more, the extended lists are installed; with the attribute missing (0), the
                // condition is false for every device. Nothing here restores the shorter lists
                // when the condition is false, so the object keeps whatever lists it already
                // holds.
                if (rawJBUSVersion >= m_ExtendedNetwork_JBusVersion && m_ExtendedNetwork_JBusVersion != 0)
                {
                    // adding extended NW
                    servValue.AvailableNetworks = GetAvailableNetworkExtendedJbusVersion();
                    servValue.AvailableHourAllocation = GetHourMeterAllocationExtendedJbusVersion();
                }

                // Register values are cast straight to the enums without a range check, so an
                // unknown network code still becomes a NetworkType value.
                servValue.DeviceNetwork = (NetworkType)intValues[0];
                servValue.CTSecondary = (CTSecondary)intValues[1];

                servValue.CTPrimary = intValues[2];

                //read the hour meter details
                intValues = proto.ReadOperation(m_HMeter_Address, m_HMeter_Length);
                if (null != intValues)
                {
                    // Register codes are 1-based, e.g. 5 gives AllPhasesRunningHourMeter.
                    servValue.HoursMeterAllocation = GetSuitableHourAllocationForValue(intValues[0]);
                    servValue.HourMeterTriggerThreshold = (int)new OneWordModBusValue(intValues[1]).IntValue;
                }
                
                result = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                // A failed main read returns code -4 with a message and leaves the service value,
                // including its lists, untouched.
                result = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
            }

            #endregion
            return result;
        }

        /// <summary>
        /// To get the available nework based on the JBUS version
        /// </summary>
        /// <returns>List of available network</returns>
        private IList<EnumValue> GetAvailableNetworkExtendedJbusVersion()
        {
            // The seven entries appear in this order, and each Value is the NetworkType member's
            // own integer value.
            IList<EnumValue> availableNetworktypes = new List<EnumValue>();

            availableNetworktypes.Add(new EnumValue { Value = (int)NetworkType.Single, EnumStringId = NWType + NetworkType.Single.ToString() });
            availableNetworktypes.Add(new EnumValue { Value = (int)NetworkType.Single_2wire, EnumStringId = NWType + NetworkType.Single_2wire.ToString() });
            availableNetworktypes.Add(new EnumValue { Value = (int)NetworkType.Bal_3_wire, EnumStringId = NWType + NetworkType.Bal_3_wire.ToString() });
            availableNetworktypes.Add(new EnumValue { Value = (int)NetworkType.Three_wire, EnumStringId = NWType + NetworkType.Three_wire.ToString() });
            availableNetworktypes.Add(new EnumValue { Value = (int)NetworkType.Three_wire_ARON, EnumStringId = NWType + NetworkType.Three_wire_ARON.ToString() });
            availableNetworktypes.Add(new EnumValue { Value = (int)NetworkType.Four_wire, EnumStringId = NWType + NetworkType.Four_wire.ToString() });
            availableNetworktypes.Add(new EnumValue { Value = (int)NetworkType.Four_wire_Aron, EnumStringId = NWType + NetworkType.Four_wire_Aron.ToString() });
            return availableNetworktypes;
        }
        /// <summary>
        /// To get the available hour allocation based on the JBUS version
        /// </summary>
        /// <returns>List of available hour allocation</returns>
        private IList<EnumValue> GetHourMeterAllocationExtendedJbusVersion()
        {
            // Each entry's Value is the HourAllocation member's integer value, while the device
            // register uses the codes 1 to 6 from GetSuitableValueforEnum; the two numberings are
            // linked only through the member names.
            IList<EnumValue> availableHmeterAllocation = new List<EnumValue>();

            availableHmeterAllocation = new List<EnumValue>();
            availableHmeterAllocation.Add(new EnumValue { Value = (int)Services.HourAllocation.Off, EnumStringId = HourAllocationStr + Services.HourAllocation.Off.ToString() });
            availableHmeterAllocation.Add(new EnumValue { Value = (int)Services.HourAllocation.RunningHourMeter, EnumStringId = HourAllocationStr + Services.HourAllocation.RunningHourMeter.ToString() });
            availableHmeterAllocation.Add(new EnumValue { Value = (int)Services.HourAllocation.RunningHourMeterWhenAutosollerOn, EnumStringId = HourAllocationStr + Services.HourAllocation.RunningHourMeterWhenAutosollerOn.ToString() });
            availableHmeterAllocation.Add(new EnumValue { Value = (int)Services.HourAllocation.HourMeterTriggeredByThreshold, EnumStringId = HourAllocationStr + Services.HourAllocation.HourMeterTriggeredByThreshold.ToString() });
            availableHmeterAllocation.Add(new EnumValue { Value = (int)Services.HourAllocation.AllPhasesRunningHourMeter, EnumStringId = HourAllocationStr + Services.HourAllocation.AllPhasesRunningHourMeter.ToString() });
            availableHmeterAllocation.Add(new EnumValue { Value = (int)Services.HourAllocation.AtLeast1PhaseRunningHourMeter, EnumStringId = HourAllocationStr + Services.HourAllocation.AtLeast1PhaseRunningHourMeter.ToString() });

            return availableHmeterAllocation;
        }
        /// <summary>
        /// To Get the suitable value for HourAllocation Enum
        /// </summary>
        /// <param name="regval">Register value</param>
        /// <returns>Suitable HourAllocation Enum value</returns>
        private HourAllocation GetSuitableHourAllocationForValue(UInt16 regval)
        {
            // Code 0 and any code above 6 fall back to Off, which is also what code 1 gives, so an
            // unexpected register reads as Off.
            HourAllocation hrMeterAllocation = HourAllocation.Off;
            switch (regval)
            {
                case 1:
                    {
                        hrMeterAllocation = HourAllocation.Off;
                        break;
                    }
                case 2:
                    {
                        hrMeterAllocation = HourAllocation.RunningHourMeter;
                        break;
                    }
                case 3:
                    {
                        hrMeterAllocation = HourAllocation.RunningHourMeterWhenAutosollerOn;
                        break;
                    }
                case 4:
                    {
                        hrMeterAllocation = HourAllocation.HourMeterTriggeredByThreshold;
                        break;
                    }
                case 5:
                    {
                        hrMeterAllocation = HourAllocation.AllPhasesRunningHourMeter;
                        break;
                    }
                case 6:
                    {
                        hrMeterAllocation = HourAllocation.AtLeast1PhaseRunningHourMeter;
                        break;
                    }

                default:
                    { break; }
            }

            return hrMeterAllocation;
        }
        /// <summary>
        /// Method for writing value service
        /// Converts the CValue into register values
        /// And executes the write operation with the device
        /// </summary>
        /// <param name="s_dev_name">Device identifier</param>
        /// <param name="service">Service to write</param>
        /// <param name="value">Value of the service</param>
        /// <param name="protocol">Protocol to use</param>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg s_cfg = service as ServiceModBusCfg;
            ushort[] intValues;

            CSectionContentNetworkA20v3 servValue = value as CSectionContentNetworkA20v3;
            if (null != servValue)
            {
                #region Write Values
                //Write network and CT values
                intValues = new ushort[3];

                intValues[0] = (ushort)servValue.DeviceNetwork;
                intValues[1] = (ushort)servValue.CTSecondary;

                intValues[2] = (ushort)servValue.CTPrimary;

                // The main block is written first as three words in read order; CTPrimary is cast
                // to ushort, keeping only its low 16 bits.
                result = proto.Write(s_dev_name, s_cfg, m_Address, intValues);

                // The hour meter block is written only if the first write succeeded, and the
                // method then returns the second write's result instead of the first.
                if (null != result && result.Success)
                {
                    //Write Hours Meter properties
                    intValues = new ushort[2];
                    intValues[0] = GetSuitableValueforEnum(servValue.HoursMeterAllocation);
                    // The threshold keeps only its low 16 bits, e.g. 70000 is written as 4464.
                    intValues[1] = (ushort)(servValue.HourMeterTriggerThreshold);

                    result = proto.Write(s_dev_name, s_cfg, m_HMeter_Address, intValues);
                }

                #endregion
            }
            else
            {
                // Code -2 means the value was not a CSectionContentNetworkA20v3; no register is
                // written.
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
            // Inverse of GetSuitableHourAllocationForValue for the six members it lists; any other
            // HourAllocation member is written as 0, which reads back as Off.
            ushort value = 0;
            switch (hourAllocation)
            {
                case HourAllocation.Off:
                    {
                        value = 1;
                        break;
                    }
                case HourAllocation.RunningHourMeter:
                    {
                        value = 2;
                        break;
                    }
                case HourAllocation.RunningHourMeterWhenAutosollerOn:
                    {
                        value = 3;
                        break;
                    }
                case HourAllocation.HourMeterTriggeredByThreshold:
                    {
                        value = 4;
                        break;
                    }
                case HourAllocation.AllPhasesRunningHourMeter:
                    {
                        value = 5;
                        break;
                    }
                case HourAllocation.AtLeast1PhaseRunningHourMeter:
                    {
                        value = 6;
                        break;
                    }
                default:
                    { break; }
            }

            return value;
        }
    }
}
