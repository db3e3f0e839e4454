/*
 * Reads and writes the measurement configuration section of a device as a
 * CSectionContentMeasurementB30. Register addresses, lengths and the JBUS version that gates the
 * power-factor register come from XML attributes in the constructor. ReadServiceForced fills the
 * service value from a seven-register block, the energy settings and, when the device's JBUS
 * version allows it, the power-factor register. WriteServiceForced sends the same fields back in a
 * fixed sequence between UnlockRegister and SaveRegister. The service value is filled only by
 * these reads, not by UpdateServiceValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// 测量配置 service
    /// </summary>
    public class DirisValueMeasurementConfigurationUHead : DirisValueMeasurementConfigurationB30
    {
        protected const string XML_ATTR_ADDRESS_PF = "AddressPowerFactor";
        /// <summary>
        /// Start register of the power-factor block. It stays 0 when the attribute is missing, and
        /// also when the attribute does not parse, because TryParse writes 0 on failure.
        /// </summary>
        protected UInt16 m_AddressPowerFactor = 0;

        protected const string XML_ATTR_LENGTH_PF = "LengthPowerFactor";
        protected UInt16 m_LengthPowerFactor = 0;


        protected const string XML_ATTR_JBUSVERSION_PF = "JbusVersionPowerFactor";
        /// <summary>
        /// Lowest raw JBUS version that has the power-factor register. A value of 0 means power
        /// factor is never read or written, whatever version the device reports.
        /// </summary>
        protected UInt16 m_JBusVersionPowerFactor = 0;

        #region 构造函数

        public DirisValueMeasurementConfigurationUHead(XElement xml_node_param)
            : base(xml_node_param)
        {
            // These assignments run after the base constructor, so they replace any protocol or
            // service value set there.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentMeasurementB30();

            // Each of the three attributes follows the same pattern: a missing or unparsable
            // attribute leaves its field at 0.
            XAttribute attribute = xml_node_param.Attribute(XML_ATTR_ADDRESS_PF);
            if (attribute != null)
            {
                if (!UInt16.TryParse(attribute.Value, out this.m_AddressPowerFactor))
                {
                }
            }
            else
            {
            }

            attribute = xml_node_param.Attribute(XML_ATTR_LENGTH_PF);
            if (attribute != null)
            {
                if (!UInt16.TryParse(attribute.Value, out this.m_LengthPowerFactor))
                {
                }
            }
            else
            {
            }

            attribute = xml_node_param.Attribute(XML_ATTR_JBUSVERSION_PF);
            if (attribute != null)
            {
                if (!UInt16.TryParse(attribute.Value, out this.m_JBusVersionPowerFactor))
                {
                }
            }
            else
            {
            }
        }
        #endregion

        #region CDeviceValue override
        /// <summary>
        /// 重载基类方法, cache param is not used
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            //pass, 只有回调函数中调update 
        }
        #endregion

        #region DeviceValue override

        /// <summary>
        /// 读结果
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            ushort[] regs;

            bool isPowerFactorAvilable = false;
           double jbusVersionRaw = 0;
           ProtocolModBus.ProtocolModBus protoColModBus = this.Protocol as ProtocolModBus.ProtocolModBus;
           CSectionContentMeasurementB30 serviceValue = m_serviceValue as CSectionContentMeasurementB30;
            // Raw JBUS version of the device, compared below with m_JBusVersionPowerFactor to
            // decide whether the power-factor register exists.
            jbusVersionRaw = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(this.Cfg, this.Protocol);

            #region value
            // Main block. The code reads regs[0] to regs[6] in the same order that
            // WriteServiceForced writes them, so the configured length must cover at least seven
            // registers.
            regs = protoColModBus.ReadOperation(this.m_Address, this.m_Length);
            if (regs != null)
            {
                serviceValue.IntegrationPeriodInst = (int)regs[0]; // Integration Period of Instantaneous Value
                // Converts the raw register value into the service's integration period.
                // GetSuitableLoadValueforEnum performs the reverse step when writing.
                serviceValue.IntegrationPeriodAvg = this.GetSuitableLoadIntegrationPeriodForValue(regs[1]); // Average 1 Integration Period of USRIS
                serviceValue.CalculationMethodPower = EnumConversion.GetComputeMethodPower(regs[2]);// Calculation method Power
                serviceValue.THDType = EnumConversion.GetTHDType(regs[3]);
                serviceValue.THDMethod = EnumConversion.GetTHDMethod(regs[4]);
                serviceValue.RankNumberTHD = EnumConversion.GetRankNumber(regs[5]);
                serviceValue.PhaseNeutralVoltageLowestLevel = regs[6];
                // The list of synchronization sources comes from the override below, not from the
                // device.
                serviceValue.AvailableSynchroSource = GetAvailableSynchronizationTypes();
                

                // Energy settings come from a separate read in the base class. Its outcome does
                // not change cmdResult.
                this.ReadEnergySettings();

                // Example: with the gate set to 3, a device reporting 2 skips the read and is
                // marked unsupported, while a device reporting 3 or more reads it. A gate of 0
                // always skips the read.
                if (jbusVersionRaw >= m_JBusVersionPowerFactor && m_JBusVersionPowerFactor != 0)
                {
                    isPowerFactorAvilable = true;
                    regs = protoColModBus.ReadOperation(this.m_AddressPowerFactor, this.m_LengthPowerFactor);
                    // If this read fails, PowerFactor keeps its previous value, but the property
                    // is still marked supported and the result stays OK.
                    if (regs != null)
                    {
                        serviceValue.PowerFactor = EnumConversion.GetPowerFactor(regs[0]);
                    }
                }

                // Replaces the entry when it is present and adds it otherwise, so repeated reads
                // leave a single PowerFactor entry that reflects the current device.
                if (serviceValue.PropertyDependencyDictionary.Keys.Contains("PowerFactor"))
                {
                    serviceValue.PropertyDependencyDictionary["PowerFactor"] = new CPropertyDependencyItem() { MinJbusVersion = m_JBusVersionPowerFactor, IsSupportedInCurrentVersion = isPowerFactorAvilable };
                }
                else
                {
                    serviceValue.PropertyDependencyDictionary.Add("PowerFactor", new CPropertyDependencyItem() { MinJbusVersion = m_JBusVersionPowerFactor, IsSupportedInCurrentVersion = isPowerFactorAvilable });
                }
                // Success depends only on the main block read; the other reads cannot turn this
                // into an error.
                cmdResult = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                // Error -4 when the main block cannot be read; no other field is read in that
                // case.
                cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, "Error ReadHoldingRegisters for slave");
            }
            #endregion

            return cmdResult;
        }

        /// <summary>
        /// Runs unlock, the seven-register block, the optional power factor, the four-register
        /// energy/LED block, then save. Each step runs only if the previous one succeeded. The last
        /// result obtained is returned, so a failed unlock or write is returned unchanged.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] sendArr;
            // One register per field, matching regs[0] to regs[6] in ReadServiceForced.
            int lengthSendArr = 7;
            ProtocolModBus.ProtocolModBus protoColModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;
            CSectionContentMeasurementB30 serviceValue = value as CSectionContentMeasurementB30;

            if (serviceValue != null)
            {
                cmdResult = this.UnlockRegister(s_dev_name, service, value, protocol);

               // Uses the same version gate as ReadServiceForced to decide whether the
               // power-factor register is written.
               double jbusVersionRaw = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(this.Cfg, this.Protocol);

                if (cmdResult != null && cmdResult.Success)
                {

                    sendArr = new ushort[lengthSendArr];
                    sendArr[0] = (ushort)serviceValue.IntegrationPeriodInst;
                    sendArr[1] = this.GetSuitableLoadValueforEnum(serviceValue.IntegrationPeriodAvg);
                    sendArr[2] = (ushort)(int)serviceValue.CalculationMethodPower;
                    sendArr[3] = (ushort)serviceValue.THDType;
                    sendArr[4] = (ushort)serviceValue.THDMethod;
                    sendArr[5] = (ushort)serviceValue.RankNumberTHD;
                    sendArr[6] = (ushort)serviceValue.PhaseNeutralVoltageLowestLevel;

                    cmdResult = protoColModBus.Write(s_dev_name, serviceModBus, this.m_Address, sendArr);

                    if (cmdResult != null && cmdResult.Success)
                    {
                        // When the gate is not met, this write is skipped and cmdResult keeps the
                        // success of the main block write.
                        if (jbusVersionRaw >= m_JBusVersionPowerFactor && m_JBusVersionPowerFactor != 0)
                        {
                            sendArr = new ushort[1];
                            sendArr[0] = (ushort)serviceValue.PowerFactor;
                            cmdResult = protoColModBus.Write(s_dev_name, serviceModBus, this.m_AddressPowerFactor, sendArr);
                        }
                    }
                    if (cmdResult != null && cmdResult.Success)
                    {
                        // The energy/LED block has four registers at m_MeasurementAddress: load
                        // integration period, synchronization, load for LED and energy to LED.
                        sendArr = new ushort[4];
                        sendArr[0] = this.GetSuitableLoadValueforEnum(serviceValue.IntegrationPeriodLoad);
                        sendArr[1] = (ushort)serviceValue.Synchronization;
                        sendArr[2] = (ushort)(int)serviceValue.LoadForLED;
                        sendArr[3] = (ushort)(int)serviceValue.EnergyToLED;

                        cmdResult = protoColModBus.Write(s_dev_name, serviceModBus, this.m_MeasurementAddress, sendArr);

                        if (cmdResult != null && cmdResult.Success)
                        {
                            // SaveRegister runs only after every write has succeeded; any failed
                            // write returns that failure without saving.
                            cmdResult = this.SaveRegister(s_dev_name, serviceModBus, value, protocol);
                        }
                    }
                    
                }
                

            }
            else
            {
                // 参数不对
                cmdResult = new CmdResult(s_dev_name, serviceModBus.ServiceName, -2);
            }

            return cmdResult;
        }

        #endregion

        /// <summary>
        /// Offers only Net and InternalClock. Each string ID is the prefix followed by the enum
        /// name, for example B30SynchroSourceStr + "Net".
        /// </summary>
        protected override IList<EnumValue> GetAvailableSynchronizationTypes()
        {
            List<EnumValue> lst = new List<EnumValue>();
            lst.Add(new EnumValue() { Value = (int)B30SynchroSource.Net, EnumStringId = DirisValueMeasurementConfigurationB30.B30SynchroSourceStr + B30SynchroSource.Net.ToString() });
            lst.Add(new EnumValue() { Value = (int)B30SynchroSource.InternalClock, EnumStringId = DirisValueMeasurementConfigurationB30.B30SynchroSourceStr + B30SynchroSource.InternalClock.ToString() });
            return lst;
        }
    }
}
