/*
 * Maps the A10 pulse output and alarm configuration between Modbus registers and a single
 * CfgPulseOutputA10A20 in a CSectionContentPulseOutputsA10. ReadServiceForced decodes one
 * contiguous block from m_Address. WriteServiceForced splits the same settings into two writes:
 * three pulse registers at m_Address, then six alarm registers at m_Address_AlarmType. Thresholds
 * for phase current alarms are scaled by 1000 through the Multipliers table, divided on read and
 * multiplied on write, while other alarm types use a factor of 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Services;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValuePulseOutputsConfigurationA10 : DirisValueDirisMeterA10Configuration
    {
        /// <summary>
        /// Start register for the second write, which carries the alarm settings.
        /// </summary>
        private const UInt16 m_Address_AlarmType = 36363;

        /// <summary>
        /// Threshold scale for each alarm type, filled by the constructor; types without an entry
        /// use 1.
        /// </summary>
        IDictionary<PulseAlarmType, double> Multipliers = new Dictionary<PulseAlarmType, double>();
      


        public DirisValuePulseOutputsConfigurationA10(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
       	    m_serviceValue = new CSectionContentPulseOutputsA10();
            // Must run only once, because Dictionary.Add throws when a key already exists.
            AddParametersForMultiplier();

        }

        private void AddParametersForMultiplier()
        {
            Multipliers.Add(PulseAlarmType.PhaseCurrentHigh, 1000.0);
            Multipliers.Add(PulseAlarmType.PhaseCurrentLow, 1000.0);
            
        }

        /// <summary>
        /// Returns 1000.0 for PhaseCurrentHigh and PhaseCurrentLow and 1 otherwise. It is a double,
        /// so the read's division keeps fractions: a register of 2500 gives 2.5.
        /// </summary>
        private double GetMultiplier(PulseAlarmType alarmType)
        {
            return Multipliers.Keys.Contains(alarmType) ? Multipliers[alarmType] : 1;
        }

       protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] regArray;
            ProtocolModBus.ProtocolModBus protocol = (base.Protocol as ProtocolModBus.ProtocolModBus);
            var val = m_serviceValue as CSectionContentPulseOutputsA10;
            // The list is cleared before reading, so a failed read leaves no earlier entry behind.
            val.PulseOutputs = new List<CfgPulseOutput>();

            // Indexes up to 10 below require m_Length to cover at least eleven registers.
            regArray = protocol.ReadOperation(m_Address, m_Length);


            if (regArray != null)
            {
                CfgPulseOutputA10A20 cfgPulseOutput = new CfgPulseOutputA10A20();
                
                // Registers 0 to 2 hold the pulse settings and registers 3 and 4 are skipped.
                // Registers 5 to 10 hold the alarm settings, in the order the second write uses.
                cfgPulseOutput.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueA10A20(regArray[0]);
                cfgPulseOutput.PulseValue = CommonConfigEnum.GetPulseOutputValueFromValue(regArray[1]);
                cfgPulseOutput.PulseDuration = CommonConfigEnum.GetPulseOutputDurationFromValue(regArray[2]);
                //retentive value is not required.  
                cfgPulseOutput.AlarmType = CommonConfigEnum.GetPulseAlarmTypeFromValueA10A20(regArray[5]);
                // Taken as a raw count, without the tenths scaling the A17 variant applies.
                cfgPulseOutput.AlarmSpecifiedTime = (int)regArray[6];
                cfgPulseOutput.AlarmUpperThreshold = regArray[7]/GetMultiplier(cfgPulseOutput.AlarmType);
                cfgPulseOutput.AlarmLowerThreshold = regArray[8] / GetMultiplier(cfgPulseOutput.AlarmType);
                cfgPulseOutput.AlarmHysteresis = (int)regArray[9];
                cfgPulseOutput.RelayState = CommonConfigEnum.GetRelayStateFromValue(regArray[10]);

                val.PulseOutputs.Add(cfgPulseOutput);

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
        /// Writes only the first pulse output in the list; an empty list returns an error result.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] regArray;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;
           
            var val = value as CSectionContentPulseOutputsA10;
            if (val != null)
            {
                regArray = new ushort[3];
                // Only a CfgPulseOutputA10A20 entry passes the cast; any other type, or an empty
                // list, gives error -2.
                var cfgPulseOuput = val.PulseOutputs.Count > 0 ? val.PulseOutputs[0] as CfgPulseOutputA10A20 : null;
                if (cfgPulseOuput != null)
                {

                    regArray[0] = CommonConfigEnum.GetValueFromPulseOutputAllocationA10A20(cfgPulseOuput.PulseAllocation);
                    regArray[1] = CommonConfigEnum.GetValueFromPulseOutputValue(cfgPulseOuput.PulseValue);
                    regArray[2] = CommonConfigEnum.GetValueFromPulseOutputDuration(cfgPulseOuput.PulseDuration);
                    // This is the first write, and the alarm registers are sent only if it
                    // succeeds.
                    result = proto.Write(s_dev_name, serv, m_Address, regArray);
                   
                    if (result != null && result.Success)
                    {

                        regArray = new ushort[6];
                        regArray[0] = CommonConfigEnum.GetValueFromPulseAlarmTypeA10A20(cfgPulseOuput.AlarmType);
                        regArray[1] = (ushort)cfgPulseOuput.AlarmSpecifiedTime;
                        // Multiplies by the same factor the read divides by, so PhaseCurrentHigh
                        // 2.5 is written as 2500; the product is rounded and the cast wraps values
                        // outside 0 to 65535.
                        regArray[2] = (ushort)Math.Round(cfgPulseOuput.AlarmUpperThreshold * GetMultiplier(cfgPulseOuput.AlarmType));
                        regArray[3] = (ushort)Math.Round(cfgPulseOuput.AlarmLowerThreshold * GetMultiplier(cfgPulseOuput.AlarmType));
                        regArray[4] = (ushort)cfgPulseOuput.AlarmHysteresis;
                        regArray[5] = CommonConfigEnum.GetValueFromRelayState(cfgPulseOuput.RelayState);
                        // Its result is returned as is. If this second write fails, the pulse
                        // registers already written stay changed.
                        result = proto.Write(s_dev_name, serv, m_Address_AlarmType, regArray);


                    }
                    else
                    {
                        // A failed or null pulse write is reported as -2, which discards the
                        // protocol's own result.
                        result = new CmdResult(s_dev_name, service.ServiceName, -2);
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, service.ServiceName, -2);
                }

            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return result;
        }
        
    }
}
