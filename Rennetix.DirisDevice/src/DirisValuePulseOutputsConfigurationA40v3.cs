/*
 * Reads and writes the two pulse outputs of an A40 meter as one six-register Modbus block, with
 * three registers per output: allocation, pulse value and pulse duration. The read path first
 * checks availability, passing option codes 1 and 3 to CheckAvailableModuleExists, then decodes
 * the block into a fresh list. The write path encodes the list without that availability check. A
 * product software version of 3.43 or later selects the newer allocation tables in both
 * directions, so read and write stay consistent.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Ixvetia.Framework.Extension;

namespace Rennetix.DirisDevice
{
    public class DirisValuePulseOutputsConfigurationA40v3 : DirisValueDirisMeterA40v3Configuration
    {
        /// <summary>
        /// Option codes passed together as a list to the availability check.
        /// </summary>
        public const int PULSE_MODULE_OPTION = 1; 
        public const int PULSE_HARMONIC_MODULE_OPTION = 3; 

        public DirisValuePulseOutputsConfigurationA40v3(XElement xml_node_param) : base(xml_node_param)
        {
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentPulseOutputsA40v3();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Defers to the base update, passing no cache argument.
            base.UpdateServiceValue(null);
        }


        #region Extension methods

        public override ICmdResult ReadServiceForced(String s_dev_name, object param)
        {
            ICmdResult res = null;
            ushort[] newRegs;
            double prodSoftVersion;

            bool isValueRead = false;

            ProtocolModBus.ProtocolModBus protocol = this.Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentPulseOutputsA40v3 pulseOutputs = this.m_serviceValue as CSectionContentPulseOutputsA40v3;

            //we should first clear the existing pulse outputs in the section value
            pulseOutputs.PulseOutputs = new List<CfgPulseOutput>();

            // Fetched before the availability check, so the version is read even when the service
            // turns out to be unavailable.
            prodSoftVersion = DirisValueCommonUtilityFunctions.GetProductSoftwareVesrion(this.Cfg, this.Protocol);

            if (isValueRead = CheckTheAvailablityOfThisService(this.Cfg, base.Protocol))
            {
                newRegs = protocol.ReadOperation(m_Address, m_Length);
                if (newRegs != null)
                {
                    // Two passes at offsets 0 and 3 decode two outputs whatever m_Length is, so
                    // the read must return at least six registers.
                    for (int i = 0; i < 6; i += 3)
                    {
                        CfgPulseOutputA4060 PulseOutput = new CfgPulseOutputA4060();

                        // Uses the same 3.43 threshold as WriteServiceForced, so codes are decoded
                        // with the table that encoded them.
                        if (prodSoftVersion >= 3.43)
                        {
                            PulseOutput.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueA40A60NewSoftware(newRegs[0 + i]);
                        }
                        else
                        {
                            PulseOutput.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueA40A60(newRegs[0 + i]);
                        }
                        PulseOutput.PulseValue = CommonConfigEnum.GetPulseOutputValueFromValue(newRegs[1 + i]);
                        PulseOutput.PulseDuration = CommonConfigEnum.GetPulseOutputDurationFromValue(newRegs[2 + i]);
                        pulseOutputs.PulseOutputs.Add(PulseOutput);
                    }
                    res = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                }
                else
                {
                    res = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, "Unable to read the data");
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, this.Cfg.ServiceName, -1, "Device is not in good configuration, respective module not present");
            }
            return res;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            List<int> options = new List<int>();
            options.Add(PULSE_MODULE_OPTION);
            options.Add(PULSE_HARMONIC_MODULE_OPTION);
            return CheckAvailableModuleExists(Cfg, protocol, options);
        }

        public override ICmdResult WriteServiceForced(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;

            CSectionContentPulseOutputsA40v3 pulseOutputValue = value as CSectionContentPulseOutputsA40v3;

            double prodSoftVersion;
            prodSoftVersion = DirisValueCommonUtilityFunctions.GetProductSoftwareVesrion(this.Cfg, this.Protocol);

            if (pulseOutputValue != null)
            {
                // Six registers for two outputs; registers not reached by the loop stay 0.
                UInt16[] writeValueRegs = new UInt16[6];
                int i = 0;
                // The cast in foreach means every list entry must be a CfgPulseOutputA4060; output
                // i fills registers i*3 to i*3+2.
                foreach (CfgPulseOutputA4060 cfgPulseOutputA4060 in pulseOutputValue.PulseOutputs)
                {
                    if(prodSoftVersion >= 3.43)
                    {
                        writeValueRegs[0 + i * 3] = CommonConfigEnum.GetValueFromPulseOutputAllocationA40A60NewSoftware(cfgPulseOutputA4060.PulseAllocation);
                    }
                    else
                    {
                        writeValueRegs[0 + i * 3] = CommonConfigEnum.GetValueFromPulseOutputAllocationA40A60(cfgPulseOutputA4060.PulseAllocation);
                    }
                    writeValueRegs[1 + i * 3] = CommonConfigEnum.GetValueFromPulseOutputValue(cfgPulseOutputA4060.PulseValue);
                    writeValueRegs[2 + i * 3] = CommonConfigEnum.GetValueFromPulseOutputDuration(cfgPulseOutputA4060.PulseDuration);
                    i++;
                }

                // All six registers are sent in one write to m_Address.
                res = protocolModBus.Write(s_dev_name, serviceModBusCfg, m_Address, writeValueRegs); 
            }
            else
            {
                res = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return res;
        }
        #endregion
    }
}
