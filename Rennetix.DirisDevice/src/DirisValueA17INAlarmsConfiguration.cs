/*
 * Reads and writes one alarm configuration of six Modbus registers at m_Address, mapping it to and
 * from the first CfgPulseOutputA17 in a CSectionContentPulseOutputsA17. ReadServiceForced rebuilds
 * the service value's PulseOutputs list from a fresh read. WriteServiceForced encodes the first
 * entry of a supplied value in the same register order. The register order is alarm type,
 * specified time in tenths, upper and lower thresholds scaled by GetMultiplier for the alarm type,
 * hysteresis, and an enable flag where 0 means Yes and 1 means No. A failed read returns code -4
 * and missing input returns -2.
 */
using System;
using System.Collections.Generic;
using Rennetix.Services;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueA17INAlarmsConfiguration : DirisValuePulseOutputsConfigurationA17
    {
        /// <summary>
        /// Joined with an alarm type's enum name to form its string id, so the prefix plus Energy
        /// gives PulseAlarmType_Energy.
        /// </summary>
        protected const string PulseAlarmTypeStr = "PulseAlarmType_";


        /// <summary>
        /// After base construction from xml_node_param, the value holders are replaced with a
        /// Modbus value list and an A17 pulse output section, which ReadServiceForced later casts
        /// m_serviceValue back to.
        /// </summary>
        public DirisValueA17INAlarmsConfiguration(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentPulseOutputsA17();
        }

        /// <summary>
        /// Left empty; in this class the service value is filled by ReadServiceForced instead.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }


        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] regArray;
            ProtocolModBus.ProtocolModBus protocol = (base.Protocol as ProtocolModBus.ProtocolModBus);
            var val = m_serviceValue as CSectionContentPulseOutputsA17;
            // The list is replaced before the read, so a failed read leaves it empty rather than
            // holding earlier entries.
            val.PulseOutputs = new List<CfgPulseOutput>();

            // A null array is treated as a failed read. Indexes 0 to 5 below assume m_Length
            // covers at least six registers.
            regArray = protocol.ReadOperation(m_Address, m_Length);


            if (regArray != null)
            {
                CfgPulseOutputA17 cfgPulseOutput = new CfgPulseOutputA17();
                cfgPulseOutput.AvailableAlarmTypes = GetAvailableAlarmType();
                cfgPulseOutput.AlarmType = CommonConfigEnum.GetPulseAlarmTypeFromValueA17(regArray[0]);
                // Stored in tenths: a register of 25 gives 2.5.
                cfgPulseOutput.SpecifiedTime = regArray[1] / 10.0;
                // The alarm type is decoded first because the threshold scale depends on it. Each
                // raw threshold is divided by that type's factor, the inverse of what the write
                // does.
                cfgPulseOutput.AlarmUpperThreshold = regArray[2] / GetMultiplier(cfgPulseOutput.AlarmType);
                cfgPulseOutput.AlarmLowerThreshold = regArray[3] / GetMultiplier(cfgPulseOutput.AlarmType);
                cfgPulseOutput.AlarmHysteresis = (int)regArray[4];
                // The flag is inverted: 0 maps to Yes and 1 to No, see GetStatus.
                cfgPulseOutput.AlarmEnable = GetStatus(regArray[5]);
                val.PulseOutputs.Add(cfgPulseOutput);

                // Returns the whole section, which now holds exactly one pulse output.
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4,
                string.Format("Unable to read the data"));
            }

            return result;
        }
        /// <summary>
        /// Builds the fixed list of eleven alarm types offered for A17, each given as its enum
        /// value plus a string id made of the prefix and the enum name. The CfgPulseOutputA10A20
        /// instance serves only as a holder, and just its list is returned.
        /// </summary>
        private IList<EnumValue> GetAvailableAlarmType()
        {
            CfgPulseOutputA10A20 val = new CfgPulseOutputA10A20();
            val.AvailableAlarmTypes = new List<EnumValue>();
            val.AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.Energy, EnumStringId = PulseAlarmTypeStr + PulseAlarmType.Energy });
            val.AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.FourQuadantEnergy, EnumStringId = PulseAlarmTypeStr + PulseAlarmType.FourQuadantEnergy });
            val.AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.FourQuadantReactiveEnergy, EnumStringId = PulseAlarmTypeStr + PulseAlarmType.FourQuadantReactiveEnergy });
            val.AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.HarmonicContentCurrentTHD, EnumStringId = PulseAlarmTypeStr + PulseAlarmType.HarmonicContentCurrentTHD });
            val.AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.HarmonicContentVoltageTHD, EnumStringId = PulseAlarmTypeStr + PulseAlarmType.HarmonicContentVoltageTHD });
            val.AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.THDCurrentHigh, EnumStringId = PulseAlarmTypeStr + PulseAlarmType.THDCurrentHigh });
            val.AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.PhaseCurrentHigh, EnumStringId = PulseAlarmTypeStr + PulseAlarmType.PhaseCurrentHigh });
            val.AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.PhaseCurrentLow, EnumStringId = PulseAlarmTypeStr + PulseAlarmType.PhaseCurrentLow });
            val.AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.PowerFactorNegative, EnumStringId = PulseAlarmTypeStr + PulseAlarmType.PowerFactorNegative });
            val.AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.PowerFactorPositive, EnumStringId = PulseAlarmTypeStr + PulseAlarmType.PowerFactorPositive });
            val.AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.ReverseActivePower, EnumStringId = PulseAlarmTypeStr + PulseAlarmType.ReverseActivePower });
            return val.AvailableAlarmTypes;
        }
        /// <summary>
        /// Writes only the first entry of PulseOutputs; an empty list returns an error result.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] regArray;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;
            var val = value as CSectionContentPulseOutputsA17;
            if (val != null)
            {
                regArray = new ushort[6];
                // Only an A17 entry passes the as cast; an entry of another type gives null and
                // leads to error -2.
                var cfgPulseOuput = val.PulseOutputs.Count > 0 ? val.PulseOutputs[0] as CfgPulseOutputA17 : null;
                if (cfgPulseOuput != null)
                {
                    regArray[0] = CommonConfigEnum.GetValueFromPulseAlarmTypeA17(cfgPulseOuput.AlarmType);
                    // Converts to tenths, the inverse of the read; the cast truncates, so 2.57
                    // becomes 25.
                    regArray[1] = (ushort)(cfgPulseOuput.SpecifiedTime * 10);
                    // Scaled by the same factor the read divides by and rounded; the cast wraps
                    // values outside 0 to 65535.
                    regArray[2] = (ushort)Math.Round(cfgPulseOuput.AlarmUpperThreshold * GetMultiplier(cfgPulseOuput.AlarmType));
                    regArray[3] = (ushort)Math.Round(cfgPulseOuput.AlarmLowerThreshold * GetMultiplier(cfgPulseOuput.AlarmType));
                    regArray[4] = (ushort)cfgPulseOuput.AlarmHysteresis;
                    regArray[5] = SetStatus(cfgPulseOuput.AlarmEnable);
                    // All six registers go in one write starting at m_Address, and the protocol's
                    // result is returned unchanged.
                    result = proto.Write(s_dev_name, serv, m_Address, regArray);
                }
                else
                {
                    result = new CmdResult(s_dev_name, service.ServiceName, -2);
                }

            }
            else
            {
                // Reached when value is null or is not an A17 pulse output section.
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return result;
        }

        /// <summary>
        /// Decodes the enable register: 0 is Yes, 1 is No, and any other value falls back to Yes.
        /// </summary>
        private YesNoStatus GetStatus(UInt16 regVal)
        {
            switch (regVal)
            {
                case 0:
                    return YesNoStatus.Yes;
                case 1:
                    return YesNoStatus.No;
            }
            return YesNoStatus.Yes;
        }

        /// <summary>
        /// Encodes the inverse of GetStatus: Yes is 0, No is 1, and any other enum value is written
        /// as 0, which reads back as Yes.
        /// </summary>
        private UInt16 SetStatus(YesNoStatus yesNoStatus)
        {
            switch (yesNoStatus)
            {
                case YesNoStatus.Yes:
                    return (UInt16)0;
                case YesNoStatus.No:
                    return (UInt16)1;
            }
            return 0;
        }
    }
}
