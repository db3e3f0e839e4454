/*
 * Reads and writes the A-40 measurement settings over Modbus, keeping them in one
 * CSectionContentMeasurementNewA40 that both directions share. ReadServiceForced fills it from
 * three register blocks in turn: the main block at m_Address, the energy block at the address from
 * the AddressEnergy attribute, and a two-register history logging block at 38128.
 * WriteServiceForced sends the same blocks back in the same order, with an unlock before them and
 * save steps after. Paired lookup methods convert between raw register codes and the integration
 * period and synchro source enums, so a code the tables know comes back out unchanged.
 */
namespace Rennetix.DirisDevice
{
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using Rennetix.Protocol;

    /// <summary>
    /// Extends the B30 configuration with a separate energy register block, whose address and
    /// length come from XML, and with the history logging source and period at register 38128.
    /// </summary>
    public class DirisValueMeasurementConfigurationNewA40 : DirisValueDirisMeterB30Configuration
    {
        /// <summary>
        /// Prefix for the history logging source ids, so INTERNAL gets the id
        /// SynchroSource_INTERNAL.
        /// </summary>
        private const string SourceType = "SynchroSource_";
        protected const string XML_ATTR_MEASUREMENT_ADDRESS = "AddressEnergy";
        protected const string XML_ATTR_MEASUREMENT_LENGTH = "LengthEnergy";
        /// <summary>
        /// Start register of the energy block; stays 0 when the AddressEnergy attribute is missing
        /// or is not a valid ushort.
        /// </summary>
        protected ushort m_MeasurementAddress;
        /// <summary>
        /// Register count of the energy block; ReadEnergySettings uses indices 0 to 3 of the
        /// result, so it needs to cover at least four registers.
        /// </summary>
        protected ushort m_MeasurementLength;
        /// <summary>
        /// Prefix for the energy block synchronisation ids, giving for example
        /// B30SynchroSource_FROM_LOCAL_NETWORK.
        /// </summary>
        protected const string B30SynchroSourceStr = "B30SynchroSource_";
        /// <summary>
        /// Runs the base XML setup first, then replaces the protocol value list and the service
        /// value with fresh A-40 objects before it reads the energy block attributes. A null node
        /// skips the attribute reads and leaves both energy fields at 0.
        /// </summary>
        public DirisValueMeasurementConfigurationNewA40(XElement xml_node_param)
            : base(xml_node_param)
        {
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentMeasurementNewA40();
            if (xml_node_param != null)
            {
                XAttribute attribute = xml_node_param.Attribute(XML_ATTR_MEASUREMENT_ADDRESS);
                if (attribute != null)
                {
                    // TryParse writes 0 on failure, so a value such as "-1" or "70000" gives
                    // address 0 instead of throwing.
                    ushort.TryParse(attribute.Value, out this.m_MeasurementAddress);
                }
                attribute = xml_node_param.Attribute(XML_ATTR_MEASUREMENT_LENGTH);
                if (attribute != null)
                {
                    ushort.TryParse(attribute.Value, out this.m_MeasurementLength);
                }
            }
        }

        /// <summary>
        /// Empty override that does not call the base, so nothing is refreshed here and the service
        /// value is filled by ReadServiceForced instead.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        { }

        /// <summary>
        /// The energy and history blocks are read only if the main block read returns data. Only a
        /// null main read produces the -4 error. A null energy or history read leaves those fields
        /// at their previous values, and the result is still OK.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ProtocolModBus protocol = this.Protocol as ProtocolModBus;
            CSectionContentMeasurementNewA40 serviceValue = this.m_serviceValue as CSectionContentMeasurementNewA40;
            // Uses the base address and length; indices 0 to 8 are read below, so m_Length must be
            // at least 9.
            ushort[] pData = protocol.ReadOperation(this.m_Address, this.m_Length, null);
            if (pData != null)
            {
                // Registers 0 and 6 are copied as plain numbers. Register 1 goes through the A-40
                // period table, so a raw 12 becomes PERIOD15s. Register 8 is cast straight to the
                // enum.
                serviceValue.IntegrationPeriodInst = (int)pData[0];
                serviceValue.IntegrationPeriodAvg = this.GetSuitableLoadIntegrationPeriodForValue(pData[1]);
                serviceValue.CalculationMethodPower = EnumConversion.GetComputeMethodPower(pData[2]);
                serviceValue.THDType = EnumConversion.GetTHDType(pData[3]);
                serviceValue.THDMethod = EnumConversion.GetTHDMethod(pData[4]);
                serviceValue.RankNumberTHD = EnumConversion.GetRankNumber(pData[5]);
                serviceValue.PhaseNeutralVoltageLowestLevel = (int)pData[6];
                serviceValue.PowerFactor = EnumConversion.GetPowerFactor(pData[7]);
                serviceValue.AverageMinMaxMode = (AverageMinMaxMode)pData[8];
                // The energy block synchronisation choices are the three B30 sources, kept apart
                // from the three history logging sources set below.
                serviceValue.AvailableSynchroSource = GetAvailableSynchronizationTypes();
                // Writes the energy fields into the same service value; a failed read there is not
                // reported in the result.
                this.ReadEnergySettings();

                //synchro source for histo logging
                pData = protocol.ReadOperation(38128, 2, null);
                // Set before the null check, so the choice list is present even when the history
                // read fails.
                serviceValue.AvailableSources = AssignAvailableSynchroSources();
                // The result of the 38128 read is used only when it is not null. Both registers, the
                // source and the period, must be returned.
                if (pData != null)
                {
                    // Register values 0, 1 and 3 map to INTERNAL, INPUT_I1 and INPUT_I2; any other
                    // value reads as INTERNAL.
                    serviceValue.ProductHistoLogger = GetSynchroSourceValue(pData[0]);
                    serviceValue.ProductHistoLoggerPeriod = (int)pData[1];
                }
                result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
            }
            return result;
        }
        /// <summary>
        /// in case of A-40 series product types available synchro source will be different than normal
        /// diriss series, therefore this method is writtin to have an exclusive list of available
        /// synchro sources for these series
        /// </summary>
        protected virtual IList<EnumValue> AssignAvailableSynchroSources()
        {
            // Value holds the enum's integer and not the register code; the register code comes
            // from GetSuitableSynchroSourceValueforEnum, which writes INPUT_I2 as 3.
            IList<EnumValue> availableSinchrosource = new List<EnumValue>();
            availableSinchrosource.Add(new EnumValue { Value = (int)SynchroSource.INTERNAL, EnumStringId = SourceType + SynchroSource.INTERNAL });
            availableSinchrosource.Add(new EnumValue { Value = (int)SynchroSource.INPUT_I1, EnumStringId = SourceType + SynchroSource.INPUT_I1 });
            availableSinchrosource.Add(new EnumValue { Value = (int)SynchroSource.INPUT_I2, EnumStringId = SourceType + SynchroSource.INPUT_I2 });
            return availableSinchrosource;
        }

        /// <summary>
        /// Builds a new list on each call with three B30 sources in a fixed order; each id is the
        /// prefix plus the enum name.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableSynchronizationTypes()
        {
            List<EnumValue> availableSinchrosource = new List<EnumValue>();
            availableSinchrosource.Add(new EnumValue { Value = (int)B30SynchroSource.INTERNAL, EnumStringId = B30SynchroSourceStr + B30SynchroSource.INTERNAL });
            availableSinchrosource.Add(new EnumValue
            {
                Value = (int)B30SynchroSource.FROM_LOCAL_NETWORK,
                EnumStringId = B30SynchroSourceStr + B30SynchroSource.FROM_LOCAL_NETWORK
            });
            availableSinchrosource.Add(new EnumValue
            {
                Value = (int)B30SynchroSource.INPUT_I1,
                EnumStringId = B30SynchroSourceStr + B30SynchroSource.INPUT_I1
            });

            return availableSinchrosource;
        }

        /// <summary>
        /// Reads the energy block from the address and length set from XML and copies its first
        /// four registers into the service value, seen here as CSectionContentMeasurementB30. A
        /// null read leaves the four fields unchanged and is not signalled to the caller.
        /// </summary>
        protected virtual void ReadEnergySettings()
        {
            ProtocolModBus protocol = this.Protocol as ProtocolModBus;
            CSectionContentMeasurementB30 serviceValue = this.m_serviceValue as CSectionContentMeasurementB30;
            ushort[] pData = protocol.ReadOperation(this.m_MeasurementAddress, this.m_MeasurementLength, null);
            if (pData != null)
            {
                // Register 0 uses the same A-40 period table as the main block, and
                // WriteServiceForced writes it back through the inverse table.
                serviceValue.IntegrationPeriodLoad = this.GetSuitableLoadIntegrationPeriodForValue(pData[0]);
                serviceValue.Synchronization = EnumConversion.GetSynchroSource(pData[1]);
                serviceValue.LoadForLED = EnumConversion.GetLoadLED(pData[2]);
                serviceValue.EnergyToLED = EnumConversion.GetEnergyLED(pData[3]);
            }
        }

        /// <summary>
        /// Inverse of GetSuitableSynchroSourceValueforEnum for the codes 0, 1 and 3. Code 2 and any
        /// other unlisted code fall back to INTERNAL, so writing the value back afterwards sends 0.
        /// </summary>
        private SynchroSource GetSynchroSourceValue(ushort synchro)
        {
            SynchroSource source = SynchroSource.INTERNAL;
            switch (synchro)
            {
                case 0:
                    source = SynchroSource.INTERNAL;
                    break;
                case 1:
                    source = SynchroSource.INPUT_I1;
                    break;
                case 3:
                    source = SynchroSource.INPUT_I2;
                    break;
            }
            return source;
        }
        /// <summary>
        /// A-40(or Diris series productes family) has different values of integration period
        /// Therefore for these productes these method is written
        /// This method gets me the exact values for the product considered
        /// </summary>
        protected IntegrationPeriod GetSuitableLoadIntegrationPeriodForValue(ushort regval)
        {
            // Codes outside the table, such as 0 or 7, return PERIOD100ms; writing that back
            // through GetSuitableLoadValueforEnum sends 1 and not the original code.
            IntegrationPeriod period = IntegrationPeriod.PERIOD100ms;
            switch (regval)
            {
                case 1:
                    period = IntegrationPeriod.PERIOD100ms;
                    break;

                case 2:
                    period = IntegrationPeriod.PERIOD200ms;
                    break;
                case 3:
                    period = IntegrationPeriod.PERIOD500ms;
                    break;
                case 4:
                    period = IntegrationPeriod.PERIOD1s;
                    break;
                case 5:
                    period = IntegrationPeriod.PERIOD2s;
                    break;
                case 6:
                    period = IntegrationPeriod.PERIOD5s;
                    break;
                // From here the codes are not consecutive: 10, 12, 15, 20, 30 and 60 map to the 10
                // s, 15 s, 20 s, 30 s, 1 min and 10 min entries.
                case 10:
                    period = IntegrationPeriod.PERIOD10s;
                    break;
                case 12:
                    period = IntegrationPeriod.PERIOD15s;
                    break;
                case 15:
                    period = IntegrationPeriod.PERIOD20s;
                    break;
                case 20:
                    period = IntegrationPeriod.PERIOD30s;
                    break;
                case 30:
                    period = IntegrationPeriod.PERIOD1m;
                    break;
                case 60:
                    period = IntegrationPeriod.PERIOD10m;
                    break;
            }
            return period;
        }

        /// <summary>
        /// Writes the registers in order: unlock, then the main block, the energy block, a save,
        /// the history block and a second save. Each later step runs only if the step before it
        /// succeeded. The history write runs only if the first save succeeded.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            // A null from any step skips the steps after it and is returned as is.
            ICmdResult result = null;
            ProtocolModBus protocol2 = protocol as ProtocolModBus;
            ServiceModBusCfg cfg = service as ServiceModBusCfg;
            // A value of any other type returns code -2 without touching the device.
            CSectionContentMeasurementNewA40 content1 = value as CSectionContentMeasurementNewA40;
            if (content1 != null)
            {
                result = this.UnlockRegister(s_dev_name, service, value, protocol);
                if ((result != null) && result.Success)
                {
                    // The array is sized by m_Length but only indices 0 to 8 are filled, so any
                    // further registers in the block are written as 0.
                    ushort[] pValues = new ushort[this.m_Length];
                    pValues[0] = (ushort)content1.IntegrationPeriodInst;
                    // Period enums go through GetSuitableLoadValueforEnum; a value outside its
                    // table is written as 5.
                    pValues[1] = this.GetSuitableLoadValueforEnum(content1.IntegrationPeriodAvg);
                    pValues[2] = (ushort)content1.CalculationMethodPower;
                    pValues[3] = (ushort)content1.THDType;
                    pValues[4] = (ushort)content1.THDMethod;
                    pValues[5] = (ushort)content1.RankNumberTHD;
                    pValues[6] = (ushort)content1.PhaseNeutralVoltageLowestLevel;
                    pValues[7] = (ushort)content1.PowerFactor;
                    pValues[8] = (ushort)content1.AverageMinMaxMode;
                    result = protocol2.Write(s_dev_name, cfg, this.m_Address, pValues);
                    if ((result != null) && result.Success)
                    {
                        // The energy block is always written as four registers at
                        // m_MeasurementAddress, whatever m_MeasurementLength holds.
                        pValues = new ushort[4];
                        pValues[0] = this.GetSuitableLoadValueforEnum(content1.IntegrationPeriodLoad);
                        pValues[1] = (ushort)content1.Synchronization;
                        pValues[2] = (ushort)content1.LoadForLED;
                        pValues[3] = (ushort)content1.EnergyToLED;
                        result = protocol2.Write(s_dev_name, cfg, this.m_MeasurementAddress, pValues);
                        if ((result != null) && result.Success)
                        {
                            result = this.SaveRegister(s_dev_name, cfg, value, protocol);
                        }
                        if ((result != null) && result.Success)
                        {
                            pValues = new ushort[2];
                            pValues[0] = this.GetSuitableSynchroSourceValueforEnum(content1.ProductHistoLogger);
                            pValues[1] = (ushort)content1.ProductHistoLoggerPeriod;
                            // Same register pair that ReadServiceForced reads: the source code
                            // first, then the period as a plain number.
                            result = protocol2.Write(s_dev_name, cfg, 38128, pValues);
                            if ((result != null) && result.Success)
                            {
                                result = this.SaveRegister(s_dev_name, cfg, value, protocol);
                            }
                        }
                    }
                }
            }
            else
            {
                // cfg comes from an as-cast of service, so service must be a ServiceModBusCfg here
                // for ServiceName to be read.
                result = new CmdResult(s_dev_name, cfg.ServiceName, -2);
            }
            return result;
        }

        /// <summary>
        /// Inverse of GetSynchroSourceValue: INTERNAL, INPUT_I1 and INPUT_I2 give 0, 1 and 3, and
        /// any other enum value gives 0.
        /// </summary>
        private ushort GetSuitableSynchroSourceValueforEnum(SynchroSource synchroSource)
        {
            ushort val = 0;
            switch (synchroSource)
            {
                case SynchroSource.INTERNAL:
                    val = 0;
                    break;
                case SynchroSource.INPUT_I1:
                    val = 1;
                    break;
                case SynchroSource.INPUT_I2:
                    val = 3;
                    break;
            }
            return val;
        }

        /// <summary>
        /// method that fetches correct vcalue for the integration period to be written 
        /// to the product
        /// </summary>
        protected ushort GetSuitableLoadValueforEnum(IntegrationPeriod intPrdB30)
        {
            // The default 5 is the PERIOD2s code, so an enum value missing from the cases below is
            // written as 2 s.
            ushort val = 5;

            switch (intPrdB30)
            {
                case IntegrationPeriod.PERIOD100ms:
                    val = 1;
                    break;
                case IntegrationPeriod.PERIOD200ms:
                    val = 2;
                    break;

                case IntegrationPeriod.PERIOD500ms:
                    val = 3;
                    break;

                case IntegrationPeriod.PERIOD1s:
                    val = 4;
                    break;

                case IntegrationPeriod.PERIOD2s:
                    val = 5;
                    break;

                case IntegrationPeriod.PERIOD5s:
                    val = 6;
                    break;

                case IntegrationPeriod.PERIOD10s:
                    val = 10;
                    break;

                case IntegrationPeriod.PERIOD15s:
                    val = 12;
                    break;

                case IntegrationPeriod.PERIOD20s:
                    val = 15;
                    break;

                case IntegrationPeriod.PERIOD30s:
                    val = 20;
                    break;

                case IntegrationPeriod.PERIOD1m:
                    val = 30;
                    break;

                case IntegrationPeriod.PERIOD10m:
                    val = 60;
                    break;

            }
            return val;
        }
    }
}
