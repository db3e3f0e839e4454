using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Voltage sag/swell events. Each read returns 70 registers, which is 5 events of 14 registers,
    /// and two consecutive reads cover 10 events.
    /// </summary>
    public abstract class DirisValueVoltageSagSwellHistory : DirisValueHistory
    {

        public const ushort WORDS_SIZE_OF_VOLTAGE_SAG_SWELL_EVENT = 14;
        /// <summary>
        /// The second read starts at Address + 70.
        /// </summary>
        public const ushort DATA_SIZE_OF_VOLTAGE_SAG_SWELL_EVENTS = 70; //messages length in modbus specification (5.5.3.23) is 65 which is defective, length must be 70

        public const string XML_ATTR_ADDRESS = "Address";
        /// <summary>
        /// A missing or unparsable Address leaves it at 0.
        /// </summary>
        private ushort m_Address;

        protected DirisValueVoltageSagSwellHistory(XElement xml_node_param):
            base()
        {
            m_serviceValue = new CHistory();
            m_protoValue = new ModBusValueList();
            if (xml_node_param != null)
            {
                XAttribute attr;
                attr = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_Address);
                }
            }
        }

        protected abstract CVoltageSagSwellEvent CreateVoltageSagSwellEvent();

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ModBusValueList mbvList = m_protoValue as ModBusValueList;
            (m_serviceValue as CHistory).History = new List<IHistoryItem>();

            if (mbvList.ValueAsRegisters != null)
            {
                foreach (ushort[] ptrArray in mbvList.ValueAsRegisters)
                {
                    for (int i = 0; i < ptrArray.Count(); i += WORDS_SIZE_OF_VOLTAGE_SAG_SWELL_EVENT)
                    {
                        CHistoryEvent histElement = new CHistoryEvent();
                        CVoltageSagSwellEvent eventValue = CreateVoltageSagSwellEvent();

                        short voltageType = new OneWordModBusValue(ptrArray[i + 0]).IntValue; //The first register contains the phase-to-phase voltage sag/swell type
                        eventValue.PhaseToPhaseVoltageType = ConvertVoltageValueToElectricalParam(voltageType);
                        // The raw value is in hundredths of a volt, so multiplying by 10 gives
                        // millivolts. For example, 23000 becomes 230000 mV, which is 230 V.
                        eventValue.PhaseToPhaseVoltageValue.MilliVolts = new TwoWordsModBusValue(ptrArray[i + 1], ptrArray[i + 2]).DoubleValue * 10; // 2,3 The second and the third registers contains the phase-to-phase voltage sag/swell value with x0.01 format

                        voltageType = new OneWordModBusValue(ptrArray[i + 3]).IntValue; //The fourth register contains the phase-to-neutral voltage sag/swell type
                        eventValue.PhaseToNeutralVoltageType = ConvertVoltageValueToElectricalParam(voltageType);
                        eventValue.PhaseToNeutralVoltageValue.MilliVolts = new TwoWordsModBusValue(ptrArray[i + 4], ptrArray[i + 5]).DoubleValue * 10; // 5,6 The fifth and the sixth register contains the phase-to-neutral voltage sag/swell value with x0.01 format
                        // The duration is taken as milliseconds.
                        eventValue.Duration = TimeSpan.FromMilliseconds(new TwoWordsModBusValue(ptrArray[i + 6], ptrArray[i + 7]).IntValue); // 7,8 The seventh and the eighth registers contains the voltage sag/swell duration value

                        short day = new OneWordModBusValue(ptrArray[i + 8]).IntValue; //The ninth register contains the day of month\When no event occurred, the value is zero
                        short month = new OneWordModBusValue(ptrArray[i + 9]).IntValue; //The tenth register contains the month\When no event occurred, the value is zero
                        short year = new OneWordModBusValue(ptrArray[i + 10]).IntValue; //The eleventh register contains the last 2 digits of the year\When no event occurred, the value is zero
                        short hour = new OneWordModBusValue(ptrArray[i + 11]).IntValue; //The twelfth register contains the hour\When no event occurred, the value is zero
                        short minute = new OneWordModBusValue(ptrArray[i + 12]).IntValue; //The thirteenth register contains the minute\When no event occurred, the value is zero
                        short second = new OneWordModBusValue(ptrArray[i + 13]).IntValue; //The fourteenth register contains the second\When no event occurred, the value is zero

                        // A day of 0 marks an empty slot. Empty slots and out-of-range events are
                        // built but never added.
                        if (day != 0) //if this entry is in recorded event list:
                        {
                            try
                            {
                                DateTime dateTimeValue = new DateTime(year + 2000, month, day, hour, minute, second);

                                if (IsDateTimeInRange(dateTimeValue)) //if this entry is in time range then record it
                                {
                                    histElement.HistoryDateTime = dateTimeValue;
                                    histElement.Event = eventValue;
                                    (m_serviceValue as CHistory).History.Add(histElement);
                                }
                            }
                            catch //ignore if datetime value is faulty
                            {
                            }
                        }
                    }
                }
            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret = null;
            ushort[] rsp = null;

            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
                List<ushort[]> listOfRsp = new List<ushort[]>();

                GetHistoryParameters(param);
                // Both blocks must be read. If either fails, the call returns -4 and nothing is
                // put into the cache.
                rsp = protocolModBus.ReadOperation(m_Address, DATA_SIZE_OF_VOLTAGE_SAG_SWELL_EVENTS);
                if (rsp != null)
                {
                    listOfRsp.Add(rsp);
                    rsp = protocolModBus.ReadOperation((ushort)(m_Address + DATA_SIZE_OF_VOLTAGE_SAG_SWELL_EVENTS), DATA_SIZE_OF_VOLTAGE_SAG_SWELL_EVENTS);
                    if (rsp != null)
                    {
                        listOfRsp.Add(rsp);
                        // The two blocks are stored as a list of arrays, which is the shape
                        // UpdateServiceValue iterates.
                        SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, listOfRsp);
                        ret = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                    }
                    else
                    {
                        ret = new CmdResult(s_dev_name, Cfg.ServiceName, -4,
                          string.Format("Unable to read the data"));
                    }
                }
                else
                {
                    ret = new CmdResult(s_dev_name, Cfg.ServiceName, -4,
                      string.Format("Unable to read the data"));
                }
            }
            else
            {
                ret = new CmdResult(s_dev_name, Cfg.ServiceName, -1,
                    string.Format("Device is not in good configuration, respective module not present"));
            }

            return ret;
        }

        /// <summary>
        /// converts voltage value types to valid electrical parameter types
        /// </summary>
        /// <param name="voltageType"></param>
        /// <returns></returns>
        private static CElectricalParameter.EELECTRICALPARAMETERS ConvertVoltageValueToElectricalParam(short voltageType)
        {
            CElectricalParameter.EELECTRICALPARAMETERS resultType;
            switch (voltageType)
            {
                case (int)EElectricalMeasurementParamValueTypes.SHORT_V1_V2:
                    resultType = CElectricalParameter.EELECTRICALPARAMETERS.VPhasePhase_L1_L2;
                    break;
                case (int)EElectricalMeasurementParamValueTypes.SHORT_V2_V3:
                    resultType = CElectricalParameter.EELECTRICALPARAMETERS.VPhasePhase_L2_L3;
                    break;
                case (int)EElectricalMeasurementParamValueTypes.SHORT_V3_V1:
                    resultType = CElectricalParameter.EELECTRICALPARAMETERS.VPhasePhase_L3_L1;
                    break;
                case (int)EElectricalMeasurementParamValueTypes.SHORT_V1:
                    resultType = CElectricalParameter.EELECTRICALPARAMETERS.V1;
                    break;
                case (int)EElectricalMeasurementParamValueTypes.SHORT_V2:
                    resultType = CElectricalParameter.EELECTRICALPARAMETERS.V2;
                    break;
                case (int)EElectricalMeasurementParamValueTypes.SHORT_V3:
                    resultType = CElectricalParameter.EELECTRICALPARAMETERS.V3;
                    break;
                default:
                    resultType = CElectricalParameter.EELECTRICALPARAMETERS.NONE;
                    break;
            }
            return resultType;
        }
    }
}
