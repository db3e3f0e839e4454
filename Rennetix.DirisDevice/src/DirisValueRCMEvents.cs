/*
 * Reads the RCM event log page by page. ReadServiceForced writes a reset value to a reader pointer
 * register and reads a fixed block whose header gives a record count and a record length. It then
 * writes an advance value before each further block, until a record with an empty date appears or
 * the count is zero. The collected rows are stored in the cache. UpdateServiceValue turns each row
 * of the list proto value into a history item, keeping only alarm and test events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueRCMEvents : DeviceValue
    {
        /// <summary>
        /// The first register of a row identifies the event kind. Rows with any other identifier
        /// produce no history item.
        /// </summary>
        private const ushort ALARM_ID = 0x4000;
        private const ushort TEST_ID = 0x4002;

        public DirisValueRCMEvents()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CRCMEvents();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CRCMEvents ev = (CRCMEvents) m_serviceValue;
            // The history is rebuilt from scratch on every update.
            ev.History = new List<IHistoryItem>();

            foreach (var row in ((ModBusValueList) m_protoValue).ValueAsRegisters)
            {
                // A row needs at least 15 registers, because fields are read up to index 14.
                // Shorter or null rows are skipped.
                CRCMEvent histoEvent = (row != null && row.Length > 14) ? CreateEvent(row[0]) : null;

                if (histoEvent != null)
                {
                    histoEvent.EventType = (CRCMEvents.EVENT_TYPE) row[1];
                    histoEvent.Severity = (CRCMEvents.EVENT_SEVERITY) row[2];
                    histoEvent.Status = (CRCMEvents.EVENT_STATUS) row[3];
                    // The date is converted from the registers that start at index 4. The duration
                    // comes from the registers that start at index 8, read as milliseconds.
                    histoEvent.Date = ModBusVariableConversion.DateConversionTableToValue(row.Skip(4).ToArray());
                    histoEvent.Duration = TimeSpan.FromMilliseconds(ModBusVariableConversion.UInt32ConversionTableToValue(row.Skip(8).ToArray()));
                    // Cause is set only for the values 1 and 2. Any other value leaves the
                    // default.
                    if (row[10] > 0 && row[10] <= 2) histoEvent.Cause = (CRCMEvents.EVENT_CAUSE) row[10];

                    //low & hight values
                    histoEvent.ValueLow = new TwoWordsModBusValue(row[11], row[12]).IntValue;
                    // Each bound is a 32-bit integer built from two consecutive registers: 11 and
                    // 12 for the low value, 13 and 14 for the high value.
                    histoEvent.ValueHigh = new TwoWordsModBusValue(row[13], row[14]).IntValue;

                    CHistoValue histo = new CHistoValue(histoEvent);
                    // Each history item carries the event's own date as its timestamp.
                    histo.HistoryDateTime = histoEvent.Date;
                    ev.History.Add(histo);
                }
            }
        }

        /// <summary>
        /// Returns the event subclass for a known identifier, or null for any other, which tells
        /// UpdateServiceValue to skip the row.
        /// </summary>
        private static CRCMEvent CreateEvent(ushort id)
        {
            CRCMEvent ev = null;

            switch (id)
            {
                case ALARM_ID:
                    ev = new CRCMEventAlarm();
                    break;

                case TEST_ID:
                    ev = new CRCMEventTest();
                    break;
            }

            return ev;
        }

        /// <summary>
        /// Writing FIRST_DATA_VALUE to this register restarts the reader. Writing NEXT_DATA_VALUE
        /// moves it to the next block.
        /// </summary>
        private static readonly ushort RESET_READER_PTR = 0x4A00;
        private static readonly ushort FIRST_DATA_VALUE = 0x0001;
        private static readonly ushort NEXT_DATA_VALUE = 0xFFFE;

        private static readonly ushort RCM_DATA_PTR = 0x4A10;
        /// <summary>
        /// Each block read spans 0x6B (107) registers: two header registers followed by the
        /// records.
        /// </summary>
        private static readonly ushort RCM_DATA_LEN = 0x6B;

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResultRcm = null;
            ushort[] data = new ushort[1];
            ushort[] res;
            List<ushort[]> rcmData;

            ushort totalCount = 0;
            ushort left = 0;

            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;

            data[0] = FIRST_DATA_VALUE;
            cmdResultRcm = proto.Write(s_dev_name, Cfg as ServiceModBusCfg, RESET_READER_PTR, data);
            // If the reset write fails, its result is returned as it is, which may be null, and
            // nothing is cached.
            if (cmdResultRcm != null && cmdResultRcm.Success)
            {
                rcmData = new List<ushort[]>();
                bool end = false;
                do
                {
                    // left is still 0 on the first pass, so the block right after the reset is
                    // read without an advance write.
                    if (left > 0)
                    {
                        data[0] = NEXT_DATA_VALUE;
                        cmdResultRcm = proto.Write(s_dev_name, Cfg as ServiceModBusCfg, RESET_READER_PTR, data);
                        // A failed advance write ends the loop with that failed result, so the
                        // cache update is skipped.
                        if (cmdResultRcm == null || !cmdResultRcm.Success) break;
                    }

                    res = proto.ReadOperation(RCM_DATA_PTR, RCM_DATA_LEN, null);
                    if (res != null)
                    {
                        // res[0] is the number of records in the block and res[1] is the length of
                        // each record, used as the stride.
                        totalCount = res[0];
                        left = res[1];
                        for (int ix = 0; ix < totalCount && !end; ix++)
                        {
                            // Example: with a record length of 15, record 2 is taken from
                            // Skip(32).Take(15), that is, registers 32 to 46.
                            ushort[] values = res.Skip(2 + ix * left).Take(left).ToArray();
                            // The first record with an empty date ends both loops. That record and
                            // any later ones in the block are dropped.
                            end = IsDateEmpty(values);
                            if(!end)rcmData.Add(values);
                        }
                    }
                    else
                    {
                        // A failed block read replaces the result with an error, which also skips
                        // the cache update.
                        cmdResultRcm = new CmdResult(s_dev_name, Cfg.ServiceName, ResultCode.Error,
                            String.Format("Unable to read the data for slave {0}", proto.SlaveAddress));
                        break;
                    }
                } while (totalCount > 0 && !end);

                //Save RCM data in cache
                if (cmdResultRcm != null && cmdResultRcm.Success)
                {
                    // Rows are cached under the final service name. The OK result wraps
                    // ServiceValue as it stands at this point.
                    Manager.SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, rcmData);
                    cmdResultRcm = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
            }

            return cmdResultRcm;
        }

        private static bool IsDateEmpty(ushort[] dataRegs)
        {
            // A record shorter than four registers also counts as empty, which ends reading.
            return dataRegs.Length < 4 || (dataRegs[0] == 0 && dataRegs[1] == 0 && dataRegs[2] == 0 && dataRegs[3] == 0);
        }
    }
}
