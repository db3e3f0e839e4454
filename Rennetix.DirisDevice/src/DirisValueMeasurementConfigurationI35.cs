/*
 * Reads the I35 measurement settings from three Modbus register blocks into a
 * CSectionContentMeasurementB30. ReadServiceForced reads the main block, then calls
 * ReadEnergySettings for a second block, then reads the power factor block only when the device's
 * JBUS version reaches a configured threshold. The power factor block's address, length and
 * threshold come from XML attributes parsed in the constructor. After each successful main read, a
 * PowerFactor entry in PropertyDependencyDictionary records the minimum version and whether the
 * current device supports it.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueMeasurementConfigurationI35 : DirisValueMeasurementConfigurationB30
    {
        #region Data members

        /// <summary>
        /// These three fields hold the power factor block's register address, its register count
        /// and the JBUS version from which it exists. Each stays 0 when its attribute is missing or
        /// not a valid ushort.
        /// </summary>
        protected const string XML_ATTR_ADDRESS_PF = "AddressPowerFactor";
        protected ushort m_AddressPowerFactor;
        protected const string XML_ATTR_LENGTH_PF = "LengthPowerFactor";
        protected ushort m_LengthPowerFactor;

        protected const string XML_ATTR_JBUSVERSION_PF = "JbusVersionPowerFactor";
        protected ushort m_JBusVersionPowerFactor;

        #endregion Data members

        public DirisValueMeasurementConfigurationI35(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Runs after the base constructor and replaces its protocol and service values.
            // CSectionContentMeasurementB30 is the type the read methods cast m_serviceValue to.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentMeasurementB30();

            // ushort.TryParse leaves the field at 0 on failure, so a bad value counts as absent. A
            // zero version later disables the power factor read.
            XAttribute juAttribute = xml_node_param.Attribute(XML_ATTR_ADDRESS_PF);
            if (juAttribute != null)
            {
                ushort.TryParse(juAttribute.Value, out m_AddressPowerFactor);
            }

            juAttribute = xml_node_param.Attribute(XML_ATTR_LENGTH_PF);
            if (juAttribute != null)
            {
                ushort.TryParse(juAttribute.Value, out m_LengthPowerFactor);
            }

            juAttribute = xml_node_param.Attribute(XML_ATTR_JBUSVERSION_PF);
            if (juAttribute != null)
            {
                ushort.TryParse(juAttribute.Value, out m_JBusVersionPowerFactor);
            }
        }

        #region Serivce value

        /// <summary>
        /// Overrides the base update with an empty body; the section content is filled by
        /// ReadServiceForced and ReadEnergySettings instead.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        #endregion Serivce value

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult returnResult = null;
            ushort[] regs;

            bool isPowerFactorSupported = false;

            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentMeasurementB30 measurementDevice = m_serviceValue as CSectionContentMeasurementB30;

            // This raw version is compared with m_JBusVersionPowerFactor below.
            double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);

            // The main block must supply at least seven registers, regs[0] to regs[6]. If this
            // read fails, nothing else is read and an internal error result is returned.
            regs = protocolModBus.ReadOperation(m_Address, m_Length);
            if (regs != null)
            {
                measurementDevice.IntegrationPeriodInst = regs[0];
                // The instantaneous period is stored as the raw register, but the average period
                // goes through the same conversion used for the load period.
                measurementDevice.IntegrationPeriodAvg = GetSuitableLoadIntegrationPeriodForValue(regs[1]);
                measurementDevice.CalculationMethodPower = EnumConversion.GetComputeMethodPower(regs[2]);
                measurementDevice.THDType = EnumConversion.GetTHDType(regs[3]);
                measurementDevice.THDMethod = EnumConversion.GetTHDMethod(regs[4]);
                measurementDevice.RankNumberTHD = EnumConversion.GetRankNumber(regs[5]);
                measurementDevice.PhaseNeutralVoltageLowestLevel = regs[6];
                measurementDevice.AvailableSynchroSource = GetAvailableSynchronizationTypes();
                // If the energy read fails, those fields keep their previous values and the result
                // is not affected.
                ReadEnergySettings();

                // Example: with JbusVersionPowerFactor set to 105, a device reporting 104 skips
                // this read, while 105 or higher performs it; a threshold of 0 never reads. If the
                // read itself fails, PowerFactor keeps its previous value while the flag still
                // says supported.
                if (jbusVersion >= m_JBusVersionPowerFactor && m_JBusVersionPowerFactor != 0)
                {
                    isPowerFactorSupported = true;
                    regs = protocolModBus.ReadOperation(m_AddressPowerFactor, m_LengthPowerFactor);
                    if (regs != null)
                    {
                        measurementDevice.PowerFactor = EnumConversion.GetPowerFactor(regs[0]);
                    }
                }

                // The entry is set when the key exists and added otherwise, so this runs correctly
                // on every repeated read of the same section content.
                if (measurementDevice.PropertyDependencyDictionary.Keys.Contains("PowerFactor"))
                {
                    measurementDevice.PropertyDependencyDictionary["PowerFactor"] = new CPropertyDependencyItem() { MinJbusVersion = m_JBusVersionPowerFactor, IsSupportedInCurrentVersion = isPowerFactorSupported };
                }
                else
                {
                    measurementDevice.PropertyDependencyDictionary.Add("PowerFactor", new CPropertyDependencyItem() { MinJbusVersion = m_JBusVersionPowerFactor, IsSupportedInCurrentVersion = isPowerFactorSupported });
                }

                // On success the result carries ServiceValue, the shared section content filled
                // above.
                returnResult = new Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // Reached only when the main block read fails; the energy and power factor blocks
                // are not read in that case.
                returnResult = new Protocol.CmdResult(s_dev_name, Cfg.ServiceName, (int)EnumGenMessageCode.ERROR_INTERNAL, "Error ReadHoldingRegisters for slave");
            }

            return returnResult;
        }

        /// <summary>
        /// Reads the energy block at m_MeasurementAddress: regs[0] is the load period, regs[1] the
        /// synchronization source, regs[3] the LED load and regs[4] the LED energy. regs[2] is not
        /// used here.
        /// </summary>
        protected override void ReadEnergySettings()
        {
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentMeasurementB30 measurementDevice = m_serviceValue as CSectionContentMeasurementB30;

            ushort[] regs = protocolModBus.ReadOperation(this.m_MeasurementAddress, this.m_MeasurementLength);
            if (regs != null)
            {
                measurementDevice.IntegrationPeriodLoad = GetSuitableLoadIntegrationPeriodForValue(regs[0]);
                measurementDevice.Synchronization = EnumConversion.GetSynchroSource(regs[1]);
                measurementDevice.LoadForLED = EnumConversion.GetLoadLED(regs[3]);
                measurementDevice.EnergyToLED = EnumConversion.GetEnergyLED(regs[4]);
            }
        }

        /// <summary>
        /// The I35 offers two synchronization sources, Timeout and DigitalInput3. ReadServiceForced
        /// stores this list on each successful main read.
        /// </summary>
        protected override IList<EnumValue> GetAvailableSynchronizationTypes()
        {
            IList<EnumValue> availableList = new List<EnumValue>();
            availableList.Add(new EnumValue() { Value = (int)B30SynchroSource.Timeout, EnumStringId = B30SynchroSourceStr + B30SynchroSource.Timeout.ToString() });
            availableList.Add(new EnumValue() { Value = (int)B30SynchroSource.DigitalInput3, EnumStringId = B30SynchroSourceStr + B30SynchroSource.DigitalInput3.ToString() });
            return availableList;
        }
    }
}
