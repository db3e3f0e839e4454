/*
 * Reads and writes the measurement settings of a B30 meter over ModBus, using up to three blocks:
 * a seven-word main block at the inherited address, a four-word block at an address taken from
 * XML, and a one-word power factor setting. The four-word block holds the load integration period,
 * synchronization source and LED settings; the power factor is used only on devices whose JBUS
 * version is high enough. Register addresses, lengths and the minimum JBUS version for the power
 * factor come from attributes of the XML node given to the constructor. A read fills a
 * CSectionContentMeasurementB30 section from those blocks. A write unlocks the registers, writes
 * the blocks in turn stopping at the first failure, and then saves them. Two switch tables
 * translate integration period register codes to and from the IntegrationPeriod enum.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Service.Cfg;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Load Integration Period + LED Load
    /// Reads service 50001
    /// Writes service 50101
    /// </summary>
    public class DirisValueMeasurementConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DirisValueMeasurementConfigurationB30));
        /// <summary>Address to write the measurement of load (LongVal.Name=LoadIntegrationPeriod)</summary>
        protected const string XML_ATTR_MEASUREMENT_ADDRESS = "AddressEnergy";
        /// <summary>Length to write the measurement of load (LongVal.Name=LoadIntegrationPeriod)</summary>
        protected const string XML_ATTR_MEASUREMENT_LENGTH  = "LengthEnergy";
        /// <summary>Address to write the measurement of load (LongVal.Name=LoadIntegrationPeriod)</summary>
        protected ushort m_MeasurementAddress = 0;
        /// <summary>Length to write the measurement of load (LongVal.Name=LoadIntegrationPeriod)</summary>
        protected ushort m_MeasurementLength  = 0;

        /// <summary>Load Integration period string id</summary>
        protected const string B30SynchroSourceStr    = "B30SynchroSource_";

        /// <summary>
        /// XML attribute name and parsed register address for the power factor; together with the
        /// length and version fields below, each stays 0 when its attribute is missing.
        /// </summary>
        protected const string XML_ATTR_ADDRESS_PF  = "AddressPowerFactor";
        protected ushort m_Address_PF = 0;

        protected const string XML_ATTR_LENGTH_PF = "LengthPowerFactor";
        protected ushort m_Length_PF = 0;

        /// <summary>
        /// Minimum JBUS version that has the power factor register; 0 means the power factor is
        /// never read or written.
        /// </summary>
        protected const string XML_ATTR_JBUSVERSION_PF = "JbusVersionPowerFactor";
        protected ushort m_JbusVersionPF = 0;
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueMeasurementConfigurationB30(XElement xml_node_param) : base(xml_node_param)
        {
            // create proto value
            m_protoValue     = new ModBusValueList();
            m_serviceValue   = new CSectionContentMeasurementB30();
            // extract m_Address
            if ( xml_node_param != null )
            {
                // Every attribute below is parsed the same way. A missing attribute leaves the
                // field at its initial 0. An attribute that is not a valid ushort (negative, above
                // 65535 or non-numeric) also gives 0, because TryParse sets its out value to
                // default on failure. No error is reported in either case.
                XAttribute att = xml_node_param.Attribute(XML_ATTR_MEASUREMENT_ADDRESS);
                if ( att != null )
                {
                    if(!ushort.TryParse(att.Value, out m_MeasurementAddress))
                    {
                    }
                }
                else
                {
                }
                // extract m_Length
                att = xml_node_param.Attribute(XML_ATTR_MEASUREMENT_LENGTH);
                if ( att != null )
                {
                    if(!ushort.TryParse(att.Value, out m_MeasurementLength))
                    {
                    }
                }
                else
                {
                }

                att = xml_node_param.Attribute(XML_ATTR_ADDRESS_PF);
                if (att != null)
                {
                    if (!ushort.TryParse(att.Value, out m_Address_PF))
                    {

                    }
                }
                else
                {

                }

                att = xml_node_param.Attribute(XML_ATTR_LENGTH_PF);
                if (att != null)
                {
                    if (!ushort.TryParse(att.Value, out m_Length_PF))
                    {

                    }
                }
                else
                {

                }

                att = xml_node_param.Attribute(XML_ATTR_JBUSVERSION_PF);
                if (att != null)
                {
                    if (!ushort.TryParse(att.Value, out m_JbusVersionPF))
                    {

                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }
        /// <summary>
        /// Update Service Value part
        /// </summary>
        /// <param name="cacheParam">value to read in cache </param>
        protected override void UpdateServiceValue( object cacheParam = null )
        {
        }
        /// <summary>
        /// Read in Slave, force read
        /// </summary>
        /// <param name="param">unused</param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name,  object param)
        {
            ICmdResult res;
            // update proto
            ushort[] vals;
            // Stays false unless the device JBUS version reaches m_JbusVersionPF, and is recorded
            // in the property dependency entry below.
            bool isPFSupport = false;
            // update proto
            ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentMeasurementB30 content = m_serviceValue as CSectionContentMeasurementB30;
            // read in proto
            vals = protoModBus.ReadOperation(m_Address, m_Length, null);
            // The JBUS version is read before the null check so the power factor test below can
            // use it.
            double currentJbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(this.Cfg, this.Protocol);
            if ( vals != null )
            {
                // update service value
                content.IntegrationPeriodInst = vals[0];
                // Word 0 is stored as a raw number, while word 1 is translated through the
                // integration period code table, e.g. 2 becomes _30MN.
                content.IntegrationPeriodAvg = GetSuitableLoadIntegrationPeriodForValue(vals[1]);
                content.CalculationMethodPower = vals[2].GetComputeMethodPower();
                content.THDType = vals[3].GetTHDType();
                content.THDMethod                       = vals[4].GetTHDMethod();
                content.RankNumberTHD                   = vals[5].GetRankNumber();
                content.PhaseNeutralVoltageLowestLevel  = vals[6];
                content.AvailableSynchroSource          = GetAvailableSynchronizationTypes(); 

                // Reads the second block into the same content. If that read returns null, the
                // energy and LED fields keep their previous values and the overall result is still
                // OK.
                ReadEnergySettings();

                // PowerFactor:
                if (currentJbusVersion >= m_JbusVersionPF && m_JbusVersionPF != 0)
                {
                    isPFSupport = true;
                    // read PowerFactor:
                    vals = protoModBus.ReadOperation(m_Address_PF, m_Length_PF, null);

                    // isPFSupport is already true here, so a failed power factor read leaves
                    // PowerFactor unchanged but still marks it as supported.
                    if (vals != null)
                    {
                        
                        content.PowerFactor = vals[0].GetPowerFactor();                        
                    }
                }
                // The entry is replaced or added on every successful read. It reflects the last
                // version check, telling consumers whether PowerFactor applies and from which JBUS
                // version.
                if (content.PropertyDependencyDictionary.Keys.Contains("PowerFactor"))
                    content.PropertyDependencyDictionary["PowerFactor"] = new CPropertyDependencyItem() { MinJbusVersion = m_JbusVersionPF, IsSupportedInCurrentVersion = isPFSupport };
                else
                {
                    content.PropertyDependencyDictionary.Add("PowerFactor", new CPropertyDependencyItem() { MinJbusVersion = m_JbusVersionPF, IsSupportedInCurrentVersion = isPFSupport });
                }
                 
                res = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // Only a failed main block read gives this error; failed energy or power factor
                // reads do not.
                res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)ServiceReturnCode.ReadError, "Unable to read the data");
            }
            //return result
            return res;
        }
        /// <summary>
        /// Virtual so device variants can offer a different set. This version offers External, L1
        /// and Inter, with string ids built from B30SynchroSourceStr.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableSynchronizationTypes()
        {
            List<EnumValue> res = new List<EnumValue>();
            res.Add(new EnumValue() { Value = (int)B30SynchroSource.External, EnumStringId = B30SynchroSourceStr + B30SynchroSource.External.ToString() });
            res.Add(new EnumValue() { Value = (int)B30SynchroSource.L1, EnumStringId = B30SynchroSourceStr + B30SynchroSource.L1.ToString() });
            res.Add(new EnumValue() { Value = (int)B30SynchroSource.Inter, EnumStringId = B30SynchroSourceStr + B30SynchroSource.Inter.ToString() });
            return res;
        }
        /// <summary>
        /// Second block word order: 0 is the load integration period code, 1 the synchronization
        /// source, 2 the load LED and 3 the energy LED. At least four words must come back.
        /// </summary>
        protected virtual void ReadEnergySettings()
        {
            ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentMeasurementB30 content = m_serviceValue as CSectionContentMeasurementB30;
            // read in proto
            ushort[] vals = protoModBus.ReadOperation(m_MeasurementAddress, m_MeasurementLength, null);
            if (vals != null)
            {
                // update service value
                content.IntegrationPeriodLoad   = GetSuitableLoadIntegrationPeriodForValue(vals[0]);
                content.Synchronization         = vals[1].GetSynchroSource();
                content.LoadForLED              = vals[2].GetLoadLED();
                content.EnergyToLED             = vals[3].GetEnergyLED();
            }
        }
        /// <summary>
        /// Get suitable Load Integration Period For Value
        /// </summary>
        /// <param name="regval"></param>
        /// <returns></returns>
        protected IntegrationPeriod GetSuitableLoadIntegrationPeriodForValue(ushort regval)
        {
            // Codes not in the table, for example 7, fall back to _15MN, the same result as code
            // 1. The codes are not ordered by duration: 5 is _5MN but 6 is _10H.
            IntegrationPeriod result = IntegrationPeriod._15MN;
            switch (regval)
            {
                case 1: result = IntegrationPeriod._15MN; break;
                case 2: result = IntegrationPeriod._30MN; break;
                case 3: result = IntegrationPeriod._1H; break;
                case 4: result = IntegrationPeriod._2H; break;
                case 5: result = IntegrationPeriod._5MN; break;
                case 6: result = IntegrationPeriod._10H; break;
                case 10: result = IntegrationPeriod._10MN; break;
                case 12: result = IntegrationPeriod._12H; break;
                case 15: result = IntegrationPeriod._15S; break;
                case 20: result = IntegrationPeriod._20MN; break;
                case 30: result = IntegrationPeriod._30S; break;
                case 60: result = IntegrationPeriod._60MN; break;
    
            }
            return result;

        }
       
        /// <summary>
        /// Write in Slave, force write
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service configuration</param>
        /// <param name="value">value to write</param>
        /// <param name="protocol">protocol used to write</param>
        /// <returns>operation result</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ushort[] vals;
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            // get values and update proto
            ServiceModBusCfg cfg = service as ServiceModBusCfg;
            CSectionContentMeasurementB30 val = value as CSectionContentMeasurementB30;
            if (val != null)
            {
                // Unlock comes first, and every later step runs only if the previous one
                // succeeded. The first failure therefore stops the sequence, skips SaveRegister
                // and is the returned result; a null unlock result is returned as null.
                res = UnlockRegister(s_dev_name, service, value, protocol);
                double currentJbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(this.Cfg, this.Protocol);
                if (res != null && res.Success)
                {
                    // The buffer holds the 7 words of the main block.
                    vals = new ushort[7];

                    // Mirrors the read: word 0 is written raw, and word 1 goes through
                    // GetSuitableLoadValueforEnum.
                    vals[0] = (ushort)val.IntegrationPeriodInst;
                    vals[1] = GetSuitableLoadValueforEnum(val.IntegrationPeriodAvg);
                    vals[2] = (ushort)val.CalculationMethodPower;
                    vals[3] = (ushort)val.THDType;
                    vals[4] = (ushort)val.THDMethod;
                    vals[5] = (ushort)val.RankNumberTHD;
                    vals[6] = (ushort)val.PhaseNeutralVoltageLowestLevel;
                    res = protoModBus.Write(s_dev_name, cfg, m_Address, vals);
                }
                // write PowerFactor:
                if (res != null && res.Success)
                {
                    // Same version gate as the read. With m_JbusVersionPF at 0 or an older device,
                    // this step is skipped and res keeps the main block write result.
                    if (currentJbusVersion >= m_JbusVersionPF && m_JbusVersionPF != 0)
                    {
                        vals = new ushort[1];

                        vals[0] = (ushort)val.PowerFactor;

                        res = protoModBus.Write(s_dev_name, cfg, m_Address_PF, vals);
                    }
                }

                // write loadintegration and led for load settings : 
                if (res != null && res.Success)
                {
                    // Four-word block at m_MeasurementAddress, with the same word order that
                    // ReadEnergySettings reads.
                    vals = new ushort[4];
                    vals[0] = GetSuitableLoadValueforEnum(val.IntegrationPeriodLoad);
                    vals[1] = (ushort)val.Synchronization;
                    vals[2] = (ushort)val.LoadForLED;
                    vals[3] = (ushort)val.EnergyToLED;
                    res = protoModBus.Write(s_dev_name, cfg, m_MeasurementAddress, vals);
                    if (res != null && res.Success)
                    {
                        // relock register
                        res = SaveRegister(s_dev_name, cfg, value, protocol);
                    }
                }

            }
            else
            {
                // Neither the unlock nor any write happens when the value has the wrong type.
                log.ErrorFormat("Failed to write service {0} : value is not of type {1}", cfg.ServiceName, typeof(CSectionContentMeasurementB30));
                res = new CmdResult(s_dev_name, cfg.ServiceName, (int)ServiceReturnCode.Failed);
            }
            // return result
            return res;
        }
        /// <summary>
        /// Get suitable Load Value for Enum
        /// </summary>
        /// <param name="intPrdB30"></param>
        /// <returns></returns>
        protected ushort GetSuitableLoadValueforEnum(IntegrationPeriod intPrdB30)
        {
            // Inverse of GetSuitableLoadIntegrationPeriodForValue; an enum value missing from the
            // table is written as 5, the code for _5MN. Round trip example: register code 7 reads
            // as _15MN and is written back as 1.
            ushort result = 5;
            switch (intPrdB30)
            {
                case IntegrationPeriod._15MN: result = 1; break;
                case IntegrationPeriod._30MN: result = 2; break;
                case IntegrationPeriod._1H: result = 3; break;
                case IntegrationPeriod._2H: result = 4; break;
                case IntegrationPeriod._5MN: result = 5; break;
                case IntegrationPeriod._10H: result = 6; break;
                case IntegrationPeriod._10MN: result = 10; break;
                case IntegrationPeriod._12H: result = 12; break;
                case IntegrationPeriod._15S: result = 15; break;
                case IntegrationPeriod._20MN: result = 20; break;
                case IntegrationPeriod._30S: result = 30; break;
                case IntegrationPeriod._60MN: result = 60; break;
            }
            return result;
        }
    }
}
