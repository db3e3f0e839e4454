/*
 * Reads the I31's measurement settings from two Modbus register blocks into a shared
 * CSectionContentMeasurementB30. ReadServiceForced decodes the first three words at m_Address as
 * the I30 does, then calls ReadEnergySettings for the load and LED settings at
 * m_MeasurementAddress. No write override is declared, so writes go through the base class.
 */
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;

    public class DirisValueMeasurementConfigurationI31 : DirisValueMeasurementConfigurationI35
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueMeasurementConfigurationI31(XElement xml_node_param)
            : base(xml_node_param)
        {
            this.m_protoValue = new ModBusValueList();
            // Replaces the base's value objects, so both reads fill one
            // CSectionContentMeasurementB30.
            m_serviceValue = new CSectionContentMeasurementB30();
        }

        /// <summary>
        /// Value setter
        /// </summary>
        override protected void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Forcely read configuration item from device.
        /// </summary>
        /// <param name="s_dev_name">The device name.</param>
        /// <param name="param"></param>
        /// <returns>A generic result for reading operation.</returns>
        override public ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            var mb_prot = (ProtocolModBus)Protocol;
            var value = (CSectionContentMeasurementB30)m_serviceValue;
            ushort[] data = mb_prot.ReadOperation(m_Address, m_Length);

            if (data != null)
            {
                value.IntegrationPeriodInst = data[0];
                value.CalculationMethodPower = EnumConversion.GetComputeMethodPower(data[1]);
                value.PhaseNeutralVoltageLowestLevel = data[2];
                value.AvailableSynchroSource = GetAvailableSynchronizationTypes();
                // Runs only after the first block was read; its own outcome does not change the OK
                // result.
                ReadEnergySettings();
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return result;
        }
        override protected void ReadEnergySettings()
        {
            var mb_prot = (ProtocolModBus)Protocol;
            var value = (CSectionContentMeasurementB30)m_serviceValue;
            // Needs m_MeasurementLength of at least 5, and word 2 is skipped; on a null read the
            // load and LED fields keep their earlier values.
            ushort[] data = mb_prot.ReadOperation(m_MeasurementAddress, m_MeasurementLength);
            if (data != null)
            {
                // Word 0 is not copied as is but mapped through
                // GetSuitableLoadIntegrationPeriodForValue.
                value.IntegrationPeriodLoad = GetSuitableLoadIntegrationPeriodForValue(data[0]);
                value.Synchronization = EnumConversion.GetSynchroSource(data[1]);
                value.LoadForLED = EnumConversion.GetLoadLED(data[3]);
                value.EnergyToLED = EnumConversion.GetEnergyLED(data[4]);
            }
        }
    }
}
