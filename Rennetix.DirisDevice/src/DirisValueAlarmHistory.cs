/*
 * Reads the alarm history from a ModBus device and decodes it into dated alarm events.
 * ReadServiceForced first applies the caller's history parameters. It then makes two back-to-back
 * reads of DATA_SIZE_OF_ALARM_EVENTS words, starting at the address from the XML "Address"
 * attribute, and stores both blocks in the cache only when both reads succeed. UpdateServiceValue
 * rebuilds the CHistory list from the register arrays in m_protoValue, cutting each array into
 * 14-word records. Records with no day, with an invalid date, or outside IsDateTimeInRange are
 * dropped.
 */
using System;
using System.Collections.Generic;
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.Services;

using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Alarms "History" Service
    /// </summary>
    public class DirisValueAlarmHistory : DirisValueHistory
    {
        /// <summary>
        /// Words size of one ALARM Event
        /// </summary>
        public const ushort WORDS_SIZE_OF_ALARM_EVENT = 14;
        /// <summary>
        /// Words fetched by each read. 70 / 14 = 5 alarm records per read, so the two reads cover
        /// ten records.
        /// </summary>
        public const ushort DATA_SIZE_OF_ALARM_EVENTS = 70;

        /// <summary>
        /// XML attribute that holds the first register address of the alarm table.
        /// </summary>
        public const string XML_ATTR_ADDRESS = "Address";

        /// <summary>
        /// Stays 0 when the attribute is absent, and also when its text fails to parse, because
        /// TryParse writes 0 on failure.
        /// </summary>
        private ushort m_Address;

        /// <summary>
        /// Sets up the list-shaped protocol value, so that more than one register block can be
        /// held, and an empty CHistory before the address is parsed.
        /// </summary>
        public DirisValueAlarmHistory(XElement xml_node_param) : base()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CHistory();

            if (xml_node_param != null)
            {
                XAttribute addrAttr = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (addrAttr != null)
                {
                    // A value such as "70000", which does not fit in a ushort, fails the parse and
                    // leaves the address at 0.
                    if (!ushort.TryParse(addrAttr.Value, out m_Address))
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

        // Protected members
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValueList mbval = m_protoValue as ModBusValueList;
            (m_serviceValue as CHistory).History = new List<Services.IHistoryItem>();
            // With no registers the history stays empty.
            if ((m_protoValue as ModBusValueList).ValueAsRegisters != null)
            {
               foreach (ushort[] v in mbval.ValueAsRegisters)
                {
                    // Steps one record at a time. For a 70-word block, records start at 0, 14, 28,
                    // 42 and 56, and fields sit at offsets 0 to 13 from each start.
                    for (int index = 0; index < v.Count(); index += WORDS_SIZE_OF_ALARM_EVENT)
                    {
                        CHistoryEvent historyEvent = new CHistoryEvent();
                        CAlarmEvent alarmEvent = new CAlarmEvent();

                        // Offset 0 is the alarm number, and offsets 1 and 4 are the lower and
                        // upper threshold type codes.
                        alarmEvent.AlarmNumber = (new OneWordModBusValue(v[index])).IntValue;
                        alarmEvent.LowerThresholdType = ConvertAlarmValueToElectricalParam((new OneWordModBusValue(v[index + 1])).IntValue);
                        // Offsets 2-3 and 5-6 each pair two words into one floating-point
                        // threshold.
                        alarmEvent.LowerThresholdValue = (new TwoWordsModBusValue(v[index + 2], v[index + 3])).SingleValue;
                        alarmEvent.UpperThresholdType = ConvertAlarmValueToElectricalParam((new OneWordModBusValue(v[index + 4])).IntValue);
                        alarmEvent.UpperThresholdValue = (new TwoWordsModBusValue(v[index + 5], v[index + 6])).SingleValue;
                        // Offset 7 holds the alarm duration in whole seconds.
                        alarmEvent.Duration = TimeSpan.FromSeconds((new OneWordModBusValue(v[index + 7])).IntValue);

                        // Offsets 8 to 13 hold day, month, year, hour, minute and second as
                        // separate words.
                        Int16 day = (new OneWordModBusValue(v[index + 8])).IntValue;
                        Int16 month = (new OneWordModBusValue(v[index + 9])).IntValue;
                        Int16 year = (new OneWordModBusValue(v[index + 10])).IntValue;
                        Int16 hour = (new OneWordModBusValue(v[index + 11])).IntValue;
                        Int16 minutes = (new OneWordModBusValue(v[index + 12])).IntValue;
                        Int16 seconds = (new OneWordModBusValue(v[index + 13])).IntValue;

                        // A day of 0 marks an empty slot, and the whole record is skipped.
                        if (day != 0)//Check if date is present
                        {
                            try
                            {
                                // The year word is added to 2000, so 23 gives 2023. An impossible
                                // field such as month 13 throws, the catch drops the record, and
                                // the loop goes on.
                                DateTime tDateTime = new DateTime(year + 2000, month, day, hour, minutes, seconds);
                                // Only events that IsDateTimeInRange accepts are added to the
                                // history.
                                if (IsDateTimeInRange(tDateTime))
                                {
                                    historyEvent.HistoryDateTime = tDateTime;
                                    historyEvent.Event = alarmEvent;
                                    (m_serviceValue as CHistory).History.Add(historyEvent);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the device's parameter codes to CElectricalParameter values. Codes 13 and 14 have
        /// no case, so they and any code outside 1-31 give NONE.
        /// </summary>
        private static CElectricalParameter.EELECTRICALPARAMETERS ConvertAlarmValueToElectricalParam(Int16 val)
        {
            CElectricalParameter.EELECTRICALPARAMETERS param;

            switch (val)
            {
                case 1: param = CElectricalParameter.EELECTRICALPARAMETERS.I1; break;
                case 2: param = CElectricalParameter.EELECTRICALPARAMETERS.I2; break;
                case 3: param = CElectricalParameter.EELECTRICALPARAMETERS.I3; break;
                case 4: param = CElectricalParameter.EELECTRICALPARAMETERS.IN; break;
                case 5: param = CElectricalParameter.EELECTRICALPARAMETERS.U12; break;
                case 6: param = CElectricalParameter.EELECTRICALPARAMETERS.U23; break;
                case 7: param = CElectricalParameter.EELECTRICALPARAMETERS.U31; break;
                case 8: param = CElectricalParameter.EELECTRICALPARAMETERS.FREQUENCY; break;
                case 9: param = CElectricalParameter.EELECTRICALPARAMETERS.P_POSITIVE_SUM; break;
                case 10: param = CElectricalParameter.EELECTRICALPARAMETERS.Q_POSITIVE_SUM; break;
                case 11: param = CElectricalParameter.EELECTRICALPARAMETERS.Q_NEGATIVE_SUM; break;
                case 12: param = CElectricalParameter.EELECTRICALPARAMETERS.S_SUM; break;
                case 15: param = CElectricalParameter.EELECTRICALPARAMETERS.PF_POSITIVE; break;
                case 16: param = CElectricalParameter.EELECTRICALPARAMETERS.PF_NEGATIVE; break;
                case 17: param = CElectricalParameter.EELECTRICALPARAMETERS.TEMPERATURE; break;
                case 18: param = CElectricalParameter.EELECTRICALPARAMETERS.THD_V1; break;
                case 19: param = CElectricalParameter.EELECTRICALPARAMETERS.THD_V2; break;
                case 20: param = CElectricalParameter.EELECTRICALPARAMETERS.THD_V3; break;
                case 21: param = CElectricalParameter.EELECTRICALPARAMETERS.THD_VN; break;
                case 22: param = CElectricalParameter.EELECTRICALPARAMETERS.V1; break;
                case 23: param = CElectricalParameter.EELECTRICALPARAMETERS.V2; break;
                case 24: param = CElectricalParameter.EELECTRICALPARAMETERS.V3; break;
                case 25: param = CElectricalParameter.EELECTRICALPARAMETERS.THD_I1; break;
                case 26: param = CElectricalParameter.EELECTRICALPARAMETERS.THD_I2; break;
                case 27: param = CElectricalParameter.EELECTRICALPARAMETERS.THD_I3; break;
                case 28: param = CElectricalParameter.EELECTRICALPARAMETERS.THD_IN; break;
                case 29: param = CElectricalParameter.EELECTRICALPARAMETERS.P_SUM; break;
                case 30: param = CElectricalParameter.EELECTRICALPARAMETERS.P_NEGATIVE_SUM; break;
                case 31: param = CElectricalParameter.EELECTRICALPARAMETERS.PF_SUM; break;
                default: param = CElectricalParameter.EELECTRICALPARAMETERS.NONE; break;
            }

            return param;
        }

        /// <summary>
        /// The service must pass the availability check against Cfg and Protocol. Otherwise the
        /// result is ERRCODE_DEVICE_NOT_WELL_CFG and nothing is read.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult returnVal;

            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;
                List<ushort[]> whole_val_list = new List<ushort[]>();

                // set history parameters
                GetHistoryParameters(param);

                // First block of five records.
                ushort[] rev_value = protoModBus.ReadOperation(m_Address, DATA_SIZE_OF_ALARM_EVENTS);
                if (rev_value != null)
                {
                    whole_val_list.Add(rev_value);
                    // The second block starts right after the first. The sum is cast to ushort, so
                    // it wraps: for example, 65500 + 70 becomes 34.
                    rev_value = protoModBus.ReadOperation((ushort)(m_Address+ DATA_SIZE_OF_ALARM_EVENTS), DATA_SIZE_OF_ALARM_EVENTS);
                    if (rev_value != null)
                    {
                        whole_val_list.Add(rev_value);
                    }
                }

                // rev_value holds the last read that was attempted, so it is null if either read
                // failed. In that case nothing is cached; if the first read fails, the second is
                // never sent.
                if (rev_value != null)
                {
                    // Ajout in history cacheitem
                    SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, whole_val_list);

                    // The OK result carries ServiceValue as it stands after the cache update.
                    returnVal = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    returnVal = new CmdResult(s_dev_name, Cfg.ServiceName, eErrorCode.ERRCODE_UNABLE_TO_CONNECT, String.Format("Unable to read the data for slave {0}", protoModBus.SlaveAddress));
                }
            }
            else
            {
                returnVal = new CmdResult(s_dev_name, Cfg.ServiceName, eErrorCode.ERRCODE_DEVICE_NOT_WELL_CFG, "Device is not in good configuration, respective module not present");
            }

            return returnVal;
        }
    }
}
