/*
 * Builds a voltage cut-off event history from a flat block of ModBus registers. ReadServiceForced
 * checks availability, applies the request parameters and hands the read to the protocol.
 * UpdateServiceValue decodes the registers into CHistoryEvent items, each holding a
 * CVoltageCutoffEvent with no duration.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueVoltageCutOffHistory : DirisValueHistory
    {
        public const ushort WORDS_SIZE_OF_VOLTAGE_CUTOFF_EVENT = 6;

        public DirisValueVoltageCutOffHistory() :
            base()
        {
            m_serviceValue = new CHistory();
            m_protoValue = new ModBusValue ();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // The history list is replaced on every update, so earlier results never carry over. A
            // proto value that is not a ModBusValue leaves the list empty.
            ModBusValue mbvList = m_protoValue as ModBusValue;
            (m_serviceValue as CHistory).History = new List<IHistoryItem>();

            if (mbvList != null)
            {
                // Each event takes six words, in the order day, month, year, hour, minute, second.
                // The year word is added to 2000 to build the date.
                for (int i = 0; i < mbvList.ValueAsRegisters.Count(); i += WORDS_SIZE_OF_VOLTAGE_CUTOFF_EVENT)
                {
                    short day = new OneWordModBusValue(mbvList.ValueAsRegisters[i + 0]).IntValue;
                    short month = new OneWordModBusValue(mbvList.ValueAsRegisters[i + 1]).IntValue;
                    short year = new OneWordModBusValue(mbvList.ValueAsRegisters[i + 2]).IntValue;
                    short hour = new OneWordModBusValue(mbvList.ValueAsRegisters[i + 3]).IntValue;
                    short minute = new OneWordModBusValue(mbvList.ValueAsRegisters[i + 4]).IntValue;
                    short second = new OneWordModBusValue(mbvList.ValueAsRegisters[i + 5]).IntValue;

                    // A day of 0 marks an empty slot, and the slot is skipped.
                    if (day != 0) //if this entry is in recorded event list:
                    {
                        try
                        {
                            // An impossible date, such as month 13, throws and the entry is
                            // dropped without logging. Only times in range are kept.
                            DateTime dateTimeValue = new DateTime(year + 2000, month, day, hour, minute, second);

                            if (IsDateTimeInRange(dateTimeValue)) //if this entry is in time range then record it
                            {
                                CHistoryEvent histElement = new CHistoryEvent();
                                histElement.HistoryDateTime = dateTimeValue;
                                CVoltageCutoffEvent evt = new CVoltageCutoffEvent(); //A CEvent object to store voltage cut off specific value
                                evt.Duration = null; //Voltage cut off event does not have any duration
                                histElement.Event = evt;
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

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret = null;

            // When the service is unavailable, the result carries code -1 and no read is done.
            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;

                GetHistoryParameters(param);
                ret = protocolModBus.ReadServiceForced(s_dev_name, this.Cfg, null);
            }
            else
            {
                ret = new CmdResult(s_dev_name, Cfg.ServiceName, -1,
                    string.Format("Device is not in good configuration, respective module not present"));
            }

            return ret;
        }
    }
}
