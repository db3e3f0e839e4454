/*
 * Reads and writes the analog output settings of a Diris A40 through Modbus, two channels per
 * fitted analog output module. Both ReadServiceForced and WriteServiceForced first call
 * CheckTheAvailablityOfThisService. That call refreshes AvailableAnalogModuleCount from the
 * device's option slots, and both methods size their register layout from it. Each channel takes
 * six consecutive registers: type, allocation, 0–20 mA value, 0–20 mA unit, 4–20 mA value and 4–20
 * mA unit. For THDI and THDV allocations, values are held on the device in thousandths and
 * converted to and from doubles.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueAnalogicalOutputsConfigurationA40v3 : DirisValueDirisMeterA40v3Configuration
    {
        /// <summary>
        /// /Analog output module
        /// </summary>
        public const int ANALOG_OUTPUT_MODULE_OPTION = 48;

        /// <summary>
        /// Shared state between the availability check and both transfers, so it is only valid
        /// right after CheckTheAvailablityOfThisService has run. Zero makes both read and write
        /// report an error.
        /// </summary>
        public ushort AvailableAnalogModuleCount = 0;

        /// <summary>
        /// ReadServiceForced fills the section object assigned here in place, and ServiceValue
        /// returns that object.
        /// </summary>
        public DirisValueAnalogicalOutputsConfigurationA40v3(System.Xml.Linq.XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = (CCfgSectionContentBase)new CSectionContentAnalogicalOutputsA40v3();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Nothing to do
        }

        /// <summary>
        /// Rebuilds the channel list on every call, so a failed check or read leaves it empty
        /// rather than holding stale channels.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult result;
            ushort[] valuesRead;
            bool checkResult = false;
            int i = 0;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentAnalogicalOutputsA40v3 analogicalOutputs = m_serviceValue as CSectionContentAnalogicalOutputsA40v3;
            analogicalOutputs.AnalogicalOutputs = new List<CfgAnalogicalOutput>();
            //Check device is in good configuration
            checkResult = CheckTheAvailablityOfThisService(Cfg, Protocol);
            // Without modules present there are no channels to decode, so a count of zero is
            // treated like a failed check.
            if (checkResult && AvailableAnalogModuleCount > 0)
            {
                // The loop below reads up to index 12 × AvailableAnalogModuleCount − 1, so
                // m_Length must cover that many registers. With two modules that is 24 registers.
                valuesRead = protocolModBus.ReadOperation(m_Address, m_Length);
                if (valuesRead != null)
                {
                    // Two channels per module, and i advances by 6 per channel. With two modules,
                    // channels 0–3 start at registers 0, 6, 12 and 18.
                    for (int channelNo = 0; channelNo < (AvailableAnalogModuleCount * 2); channelNo++)
                    {
                        CfgAnalogicalOutputA4060 analogicalOutput = new CfgAnalogicalOutputA4060();
                        analogicalOutput.AnalogicalType = CommonConfigEnum.GetAnalogicalTypeFromValue(valuesRead[0 + i]);
                        analogicalOutput.AnalogicalAllocation = CommonConfigEnum.GetAnalogicOutputAllocationFromValue(valuesRead[1 + i]);
                        analogicalOutput.UnitAt0To20mA = CommonConfigEnum.GetAnalogicalWeightFormValue(valuesRead[3 + i]);
                        analogicalOutput.UnitAt4To20mA = CommonConfigEnum.GetAnalogicalWeightFormValue(valuesRead[5 + i]);

                        switch (analogicalOutput.AnalogicalAllocation)
                        {
                            case OutputAllocationType.THDI:
                            case OutputAllocationType.THDV:
                                // Stored in thousandths: a raw 1500 becomes 1.5.
                                analogicalOutput.ValueAt0To20mA = valuesRead[2 + i] / 1000.0;
                                analogicalOutput.ValueAt4To20mA = valuesRead[4 + i] / 1000.0;
                                break;
                            default:
                                // Other allocations use the raw register value unscaled.
                                analogicalOutput.ValueAt0To20mA = valuesRead[2 + i];
                                analogicalOutput.ValueAt4To20mA = valuesRead[4 + i];
                                break;
                        }

                        i += 6;
                        analogicalOutputs.AnalogicalOutputs.Add(analogicalOutput);
                    }

                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.RES_KO_COMMUNICATION_PROBLEM, string.Format("Unable to read the data"));
                }
            }
            else
            {
                // A module count of zero also ends here, even when the base check passes.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.RES_KO_PARAM_OUT_RANGE, string.Format("Device is not in good configuration, respective module not present"));
            }

            return result;
        }

        /// <summary>
        /// Updates the module count before the base existence check. The count is read through the
        /// given protocol, but the Cfg field is used rather than serviceCfg.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            //Set number of analog modules exists
            AvailableAnalogModuleCount = GetNumberofAnalogModulesExists(Cfg, protocol, ANALOG_OUTPUT_MODULE_OPTION);
            return CheckAvailableModuleExists(Cfg, protocol, ANALOG_OUTPUT_MODULE_OPTION);
        }

		/// <summary>
		/// Reads four option registers starting at OPTIONS_START_ADDRESS and counts those equal to
		/// optionModule. For example, slots 48, 0, 48 and 0 give 2. A failed read yields 0.
		/// </summary>
		private ushort GetNumberofAnalogModulesExists(ServiceCfg Cfg, Protocol.Protocol protocol, int optionModule)
        {
            int Count = 0;
            ushort[] valuesRead = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            valuesRead = protocolModBus.ReadOperation((ushort)OPTIONS_START_ADDRESS,(ushort)4);
            if (valuesRead != null)
            {
                Count = (from c in valuesRead where c == optionModule select c).Count();
            }

            return (ushort)Count;
        }

        /// <summary>
        /// Builds the same six-registers-per-channel block that ReadServiceForced decodes and
        /// writes it in one call at m_Address.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            bool checkResult = false;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
            CSectionContentAnalogicalOutputsA40v3 analogicalOutpus = value as CSectionContentAnalogicalOutputsA40v3;
            //Check device is in good configuration
            checkResult = CheckTheAvailablityOfThisService(serviceModBusCfg, protocolModBus);
            if (checkResult && AvailableAnalogModuleCount > 0)
            {
                // If value is not an analog outputs section, nothing is written and null is
                // returned.
                if (analogicalOutpus != null)
                {
                    //To Write analog output values
                    ushort[] analogOutPutValues = new ushort[AvailableAnalogModuleCount * 12];
                    int i = 0;

                    // Each list element is cast to CfgAnalogicalOutputA4060, so an element of
                    // another type throws InvalidCastException.
                    foreach (CfgAnalogicalOutputA4060 analogOutput in analogicalOutpus.AnalogicalOutputs)
                    {
                        // Outputs beyond the available channel count are skipped and do not
                        // advance i.
                        if (i < (AvailableAnalogModuleCount * 2))
                        {
                            analogOutPutValues[0 + (i * 6)] = CommonConfigEnum.GetAnalogicalTypefromEnum(analogOutput.AnalogicalType);

                            analogOutPutValues[1 + (i * 6)] = CommonConfigEnum.GetValueFromAnalogicOutputAllocation(analogOutput.AnalogicalAllocation);
                            analogOutPutValues[3 + (i * 6)] = CommonConfigEnum.GetUnitFromEnum(analogOutput.UnitAt0To20mA);
                            analogOutPutValues[5 + (i * 6)] = CommonConfigEnum.GetUnitFromEnum(analogOutput.UnitAt4To20mA);
                            switch (analogOutput.AnalogicalAllocation)
                            {
                                case OutputAllocationType.THDI:
                                case OutputAllocationType.THDV:
                                    // Inverse of the read scaling, rounded: 1.5 becomes 1500. Values
                                    // above 65.535 overflow the ushort cast.
                                    analogOutPutValues[2 + (i * 6)] = (ushort)Math.Round(analogOutput.ValueAt0To20mA * 1000);
                                    analogOutPutValues[4 + (i * 6)] = (ushort)Math.Round(analogOutput.ValueAt4To20mA * 1000);
                                    break;
                                default:
                                    // The cast truncates, so 12.7 is written as 12.
                                    analogOutPutValues[2 + (i * 6)] = (ushort)analogOutput.ValueAt0To20mA;
                                    analogOutPutValues[4 + (i * 6)] = (ushort)analogOutput.ValueAt4To20mA;
                                    break;
                            }
                            i++;
                        }
                    }

                    cmdResult = protocolModBus.Write(s_dev_name, serviceModBusCfg, m_Address, analogOutPutValues);
                }
            }
            else
            {
                // Covers both a failed check and a module count of zero.
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, CmdResult.RES_KO_INVALID_PROTOCOL);
            }

            return cmdResult;
        }
    }
}
