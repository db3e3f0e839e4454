/*
 * Reads and writes the analog output settings of the meter as one block of Modbus registers. Both
 * ReadServiceForced and WriteServiceForced first run CheckTheAvailablityOfThisService, which also
 * refreshes AvailableAnalogModuleCount by counting matching option registers. That count sets how
 * many channels are handled: two per module, six registers per channel. Reading decodes the block
 * into CfgAnalogicalOutputA4060 entries in the shared section object. Writing encodes the given
 * channels back into the same layout and writes them at m_Address in a single call.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueAnalogicalOutputsConfigurationA60 : DirisValueDirisMeterA60Configuration
    {
        /// <summary>
        /// Option code compared with each option register; the number of matches becomes
        /// AvailableAnalogModuleCount.
        /// </summary>
        public const int ANALOG_OUTPUT_MODULE_OPTION = 48;

        /// <summary>
        /// Set as a side effect of CheckTheAvailablityOfThisService, so it holds the result of the
        /// most recent check. Each module counts as two channels, or 12 registers.
        /// </summary>
        public ushort AvailableAnalogModuleCount = 0;

        public DirisValueAnalogicalOutputsConfigurationA60(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAnalogicalOutputsA60();
        }

        /// <summary>
        /// Nothing is cached here; the section is filled directly by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] readValues;
            Boolean check = false;
            int startOffset = 0;

            ProtocolModBus.ProtocolModBus modbus_prot
                = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentAnalogicalOutputsA60 analogicalOutputs
                        = m_serviceValue as CSectionContentAnalogicalOutputsA60;

            // The list is replaced before the check, so a failed check or a failed read leaves the
            // section with an empty list rather than the previous channels.
            analogicalOutputs.AnalogicalOutputs = new List<CfgAnalogicalOutput>();
            // Besides returning availability, this call updates AvailableAnalogModuleCount, which
            // the condition below and the loop bound both rely on.
            check = CheckTheAvailablityOfThisService(this.Cfg, this.Protocol);

            if (check && AvailableAnalogModuleCount > 0)
            {


                // One read covers the whole block; the loop below indexes it as
                // AvailableAnalogModuleCount * 12 registers.
                readValues = modbus_prot.ReadOperation(
                    this.m_Address, this.m_Length, null);

                if (readValues != null)
                {
                    CfgAnalogicalOutputA4060 channelData;
                    // Each channel takes six consecutive registers: type, allocation, value at
                    // 0-20 mA, unit at 0-20 mA, value at 4-20 mA, unit at 4-20 mA. With 2 modules
                    // the loop runs 4 times, and the fourth channel starts at offset 18.
                    for (int availableAnalogModule = 0; availableAnalogModule < AvailableAnalogModuleCount * 2; availableAnalogModule++)
                    {
                        channelData = new CfgAnalogicalOutputA4060();
                        channelData.AnalogicalType
                            = CommonConfigEnum.GetAnalogicalTypeFromValue((readValues)[0 + startOffset]);
                        channelData.AnalogicalAllocation
                            = CommonConfigEnum.GetAnalogicOutputAllocationFromValue((readValues)[1 + startOffset]);
                        channelData.UnitAt0To20mA
                            = CommonConfigEnum.GetAnalogicalWeightFormValue((readValues)[3 + startOffset]);
                        channelData.UnitAt4To20mA
                            = CommonConfigEnum.GetAnalogicalWeightFormValue((readValues)[5 + startOffset]);
                        // Power and Energy values are stored in thousandths, so a register of 1500
                        // becomes 1.5. Every other allocation uses the raw register value.
                        switch (channelData.AnalogicalAllocation)
                        {
                            case OutputAllocationType.Power:
                            case OutputAllocationType.Energy:
                                channelData.ValueAt0To20mA = readValues[2 + startOffset] / 1000.0d;
                                channelData.ValueAt4To20mA = readValues[4 + startOffset] / 1000.0d;
                                break;
                            default:
                                channelData.ValueAt0To20mA = (double)(readValues[2 + startOffset]);
                                channelData.ValueAt4To20mA = (double)(readValues[4 + startOffset]);
                                break;
                        }
                        // Moves to the next six-register channel.
                        startOffset = startOffset + 6;
                        analogicalOutputs.AnalogicalOutputs.Add(channelData);
                    }
                    // The returned value is the section object that was just filled.
                    result = new CmdResultOK(
                               s_dev_name,
                               this.Cfg.ServiceName,
                               this.ServiceValue
                           );
                }
                else
                {
                    result = new CmdResult(
                         s_dev_name,
                         this.Cfg.ServiceName,
                         (int)ErrorCodes.CommunicationError,
                         String.Format("Unable to read the data")
                     );
                }
            }
            else
            {
                result = new CmdResult(
                         s_dev_name,
                         this.Cfg.ServiceName,
                         (int)ErrorCodes.BadConfiguration,
                         String.Format("Device is not in good configuration, respective module not present")
                     );
            }
            return result;
        }

        /// <summary>
        /// Counts the modules first so that AvailableAnalogModuleCount is current, then returns the
        /// base check for the same option code. Callers also require the count to be above zero.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            AvailableAnalogModuleCount = GetNumberofAnalogModulesExists(Cfg, protocol, ANALOG_OUTPUT_MODULE_OPTION);
            return CheckAvailableModuleExists(Cfg, protocol, ANALOG_OUTPUT_MODULE_OPTION);
        }

        private ushort GetNumberofAnalogModulesExists(ServiceCfg Cfg, Protocol.Protocol protocol, int optionModule)
        {
            int totalCount = 0;
            ushort[] optionToBeCheckedValues = null;
            ProtocolModBus.ProtocolModBus modbus_prot = protocol as ProtocolModBus.ProtocolModBus;

            // Reads four option registers and counts the entries equal to optionModule. For
            // example, {48, 0, 48, 5} gives 2. A failed read gives 0.
            optionToBeCheckedValues = modbus_prot.ReadOperation(Convert.ToUInt16(OPTIONS_START_ADDRESS), 4, null);
            if (optionToBeCheckedValues != null)
            {
                totalCount = optionToBeCheckedValues.Count(c => c == optionModule);
            }
            return Convert.ToUInt16(totalCount);
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            Boolean check = false;
            ProtocolModBus.ProtocolModBus modbus_prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg writeService = service as ServiceModBusCfg;
            CSectionContentAnalogicalOutputsA60 analogicalOutputs
                       = value as CSectionContentAnalogicalOutputsA60;
            check = CheckTheAvailablityOfThisService(writeService, modbus_prot);

            if (check && AvailableAnalogModuleCount > 0)
            {

                if (analogicalOutputs != null)
                {
                    // 12 registers per module. Channels beyond the module capacity are skipped,
                    // and if fewer channels are supplied, the remaining registers stay 0.
                    var writeValues = new ushort[AvailableAnalogModuleCount * 12];

                    int count = 0;
                    foreach (var channel
                        in analogicalOutputs.AnalogicalOutputs)
                    {
                        // Caps the channels at two per module, matching the read loop.
                        if (count < AvailableAnalogModuleCount * 2)
                        {
                            writeValues[0 + count * 6] = CommonConfigEnum.GetAnalogicalTypefromEnum((channel.AnalogicalType));
                            writeValues[1 + count * 6] = CommonConfigEnum.GetValueFromAnalogicOutputAllocation(channel.AnalogicalAllocation);
                            writeValues[3 + count * 6] = CommonConfigEnum.GetUnitFromEnum(channel.UnitAt0To20mA);
                            writeValues[5 + count * 6] = CommonConfigEnum.GetUnitFromEnum(channel.UnitAt4To20mA);

                            switch (channel.AnalogicalAllocation)
                            {
                                case OutputAllocationType.Power:
                                case OutputAllocationType.Energy:
                                    // The value is scaled by 1000 and rounded, which reverses the
                                    // read scaling. For example, 2.3456 becomes 2345.6 and is
                                    // written as 2346.
                                    writeValues[2 + count * 6] = (ushort)Math.Round(channel.ValueAt0To20mA * 1000.0d);
                                    writeValues[4 + count * 6] = (ushort)Math.Round(channel.ValueAt4To20mA * 1000.0d);
                                    break;
                                default:
                                    // The cast truncates the fractional part, so 7.9 is written as
                                    // 7.
                                    writeValues[2 + count * 6] = (ushort)(channel.ValueAt0To20mA);
                                    writeValues[4 + count * 6] = (ushort)(channel.ValueAt4To20mA);
                                    break;
                            }
                            ++count;
                        }
                    }
                    // The whole block is written at m_Address in the same layout that
                    // ReadServiceForced decodes.
                    result = modbus_prot.Write(s_dev_name, writeService,
                                                        m_Address, writeValues);
                }
            }
            else
            {
                // Returned when the option check fails or no analog module was counted.
                result = new CmdResult(
                            s_dev_name,
                            service.ServiceName,
                            (int)ErrorCodes.BadConfiguration);
            }
            return result;
        }
    }
}
