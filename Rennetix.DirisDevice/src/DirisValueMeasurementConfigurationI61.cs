/*
 * Measurement configuration for the I61, using the I35 base for addresses, unlocking and saving.
 * ReadServiceForced reads one register block, maps its first three words, adds the synchronization
 * types and runs ReadEnergySettings. WriteServiceForced runs a chain: unlock, write the lowest
 * phase-neutral voltage level, write the two LED settings, then save. Each step runs only if the
 * previous one succeeded, and the first failing or null result is returned. UpdateServiceValue is
 * empty, so the service value is filled only by ReadServiceForced.
 */
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Schema;
using Rennetix.Driver;
using Rennetix.Device;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    public class DirisValueMeasurementConfigurationI61 : DirisValueMeasurementConfigurationI35
    {
        public DirisValueMeasurementConfigurationI61(XElement xml_node_param) : base(xml_node_param)
        {
            // Replaces the value holders created by the base constructor with B30 measurement
            // types.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentMeasurementB30();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            // Protocol must be a ProtocolModBus, or the next read throws.
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentMeasurementB30 serviceValue = m_serviceValue as CSectionContentMeasurementB30;
            // m_Length must be at least 3, since ret[0] to ret[2] are read; a shorter block throws
            // IndexOutOfRangeException.
            ushort[] ret = protocol.ReadOperation(m_Address, m_Length);
            if (ret != null)
            {
                serviceValue.IntegrationPeriodInst = ret[0];                
                // The second word is converted to the power calculation method rather than stored
                // raw.
                serviceValue.CalculationMethodPower = EnumConversion.GetComputeMethodPower(ret[1]);
                // This third word, at m_Address + 2, is the same register that WriteServiceForced
                // writes back.
                serviceValue.PhaseNeutralVoltageLowestLevel = ret[2];
                serviceValue.AvailableSynchroSource = GetAvailableSynchronizationTypes();
                ReadEnergySettings();
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // A null block from the read gives code -4, and the service value is left
                // unchanged.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return result;
        }
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
            CSectionContentMeasurementB30 measurementContent = value as CSectionContentMeasurementB30;
            if (measurementContent != null)
            {
                result = UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {                    
                    // Only PhaseNeutralVoltageLowestLevel is written from the block read at
                    // m_Address; the other two words read there are not written.
                    ushort[] tb14a = new ushort[1];
                    tb14a[0] = (ushort)measurementContent.PhaseNeutralVoltageLowestLevel;
                    result = protocolModBus.Write(s_dev_name, serviceModBusCfg, (ushort)(m_Address + 2), tb14a);
                    if (result != null && result.Success)
                    {
                        ushort[] tb53 = new ushort[2];
                        tb53[0] = (ushort)measurementContent.LoadForLED;
                        tb53[1] = (ushort)measurementContent.EnergyToLED;
                        // Writes two consecutive registers: with m_MeasurementAddress 100,
                        // LoadForLED goes to 103 and EnergyToLED to 104.
                        result = protocolModBus.Write(s_dev_name, serviceModBusCfg, (ushort)(m_MeasurementAddress + 3), tb53);                        
                        if (result != null && result.Success)
                        {
                            // The save runs only after both writes succeed. This differs from the
                            // initial-output-state writers, which save after any write outcome.
                            result = SaveRegister(s_dev_name, serviceModBusCfg, value, protocol);
                        }
                    }
                }
            }
            else
            {
                // Code -2 when value is not a CSectionContentMeasurementB30, including null.
                result = new CmdResult(s_dev_name, serviceModBusCfg.ServiceName, -2);
            }
            return result;
        }
    }
}
