/*
 * Pages through a Diris custom alarm log. Writing FIRST_DATA_VALUE to the R1 area selects the
 * first page, and each page is read from the R2 area. A page holds a two-word header with the
 * record count and the record stride, then the records. After each page NEXT_DATA_VALUE is written
 * to request the next one. Paging stops when a page holds fewer than MAX_RECORD_COUNT records or
 * when a read or write fails. UpdateServiceValue is empty because the alarm list is built during
 * the read.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueCustomAlarms : DeviceValue
    {

        #region members

        /// <summary>
        /// Register used to command paging; 0 when built without XML or when the attribute is
        /// missing or invalid.
        /// </summary>
        ushort m_R1Area;
        /// <summary>
        /// Register from which each page is read.
        /// </summary>
        ushort m_R2Area;

        public const ushort FIRST_DATA_VALUE = 1;
        public const ushort NEXT_DATA_VALUE = 0xFFFE;
        /// <summary>
        /// Only a page with exactly this many records makes the loop request another page.
        /// </summary>
        public const ushort MAX_RECORD_COUNT = 15;
        public const ushort HEADER_SIZE = 2;
        /// <summary>
        /// Registers read per page: a 2-word header plus up to 15 records of 8 words at a stride of
        /// 8 reach index 121.
        /// </summary>
        public const ushort ALARM_DATA_LEN = 122;
        /// <summary>
        /// Epoch of the device timestamps, and also the cutoff below which records are rejected as
        /// undated.
        /// </summary>
        public static DateTime DATETIMEOF2000 = new DateTime(2000, 1, 1, 0, 0, 0);
        public const string XML_ATTR_ADDRESSR1AREA = "AddressR1Area";
        public const string XML_ATTR_ADDRESSR2AREA = "AddressR2Area";
        #endregion

        #region constructor

        public DirisValueCustomAlarms()
            : base()
        {
            m_serviceValue = new CCustomAlarms();
            m_protoValue = new ModBusValue();
        }

        public DirisValueCustomAlarms(XElement xml_node_param)
            : base()
        {
            m_serviceValue = new CCustomAlarms();
            m_protoValue = new ModBusValue();

            if (xml_node_param != null)
            {
                XAttribute addrAttrib = xml_node_param.Attribute(XML_ATTR_ADDRESSR1AREA);
                if (addrAttrib != null)
                {
                    ushort.TryParse(addrAttrib.Value, out m_R1Area);
                }

                addrAttrib = xml_node_param.Attribute(XML_ATTR_ADDRESSR2AREA);
                if (addrAttrib != null)
                {
                    ushort.TryParse(addrAttrib.Value, out m_R2Area);
                }
            }
        }

        #endregion

        #region methods

        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// A DIRIS alarm contain a date. This date corresponds to the number of second elapsed since 01/01/2000 at 00:00:00.
        /// This method calculate the alarm date corresponding to its number of second since 01/01/2000.
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns>The date corresponding to the given number of seconds</returns>
       public static DateTime DateTimeFromSecondsSince2000(double seconds)
        {
            // For 86400 seconds, the result is midnight on 2 January 2000.
            DateTime res = DATETIMEOF2000;
            res=res.AddSeconds(seconds);

            return res;
        }

        /// <summary>
        /// When the first paging write fails, that write's result is returned as is and the
        /// previous alarms are kept.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult modBusRes;

            ushort[] registerValues = new ushort[1];
            ushort[] recordDatas;
            bool readValuesAreFalse = false;
            bool dateValid = false;

            int currentRecordCount = 0;
            int offset = 0;

            ModBusValue currVal = m_protoValue as ModBusValue;
            ProtocolModBus.ProtocolModBus pModBus = Protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg ModBusCfg = Cfg as ServiceModBusCfg;

            registerValues[0] = FIRST_DATA_VALUE;
            modBusRes = pModBus.Write(s_dev_name, ModBusCfg, m_R1Area, registerValues);

            // The list is cleared only after paging has started, so earlier alarms survive a
            // failed start.
            if (modBusRes != null && modBusRes.Success)
            {
                ((CCustomAlarms) m_serviceValue).CustomAlarms.Clear();

                do
                {
                    recordDatas = pModBus.ReadOperation(m_R2Area, ALARM_DATA_LEN);

                    // A null or too-short page ends the paging.
                    if (recordDatas != null && recordDatas.Length >= HEADER_SIZE)
                    {
                        // Header word 0 is the record count and word 1 is the stride between
                        // records.
                        currentRecordCount = recordDatas[0];
                        offset = recordDatas[1];

                        int index = HEADER_SIZE;
                        for (int recordNumber = 0; recordNumber < currentRecordCount; recordNumber++)
                        {
                            // Stops parsing this page if a record's eight words, index to index+7,
                            // would run past the data read.
                            if (index < 0 || index + 7 >= recordDatas.Length)
                            {
                                break;
                            }
                            // Record words 4 and 5 hold the start time in seconds since 2000.
                            DateTime dateAlarm = DateTimeFromSecondsSince2000(new TwoWordsModBusValue(recordDatas[index + 4], recordDatas[index + 5]).DoubleValue);

                            // A record with zero seconds maps exactly to the epoch, fails this
                            // test and is skipped, though the index still advances.
                            dateValid = (dateAlarm > DATETIMEOF2000);

                            if (dateValid)
                            {
                                // Record word 0 is numbered from one, so a raw 0 gives
                                // "CustomEvent1"; words 1 and 2 are cast to the type and severity
                                // enums.
                                CCustomAlarm alarmData = new CCustomAlarm()
                                {
                                    AlarmId = "CustomEvent" + (recordDatas[index] + 1),
                                    AlarmType = (ALARM_TYPE)recordDatas[index + 1],
                                    AlarmSeverity = (ALARM_SEVERITY)recordDatas[index + 2],
                                    StartDate = dateAlarm,

                                    //[6 : 7] represent the duration of an alarm in sec. 
                                    Duration = TimeSpan.FromSeconds(new TwoWordsModBusValue(recordDatas[index + 6], recordDatas[index + 7]).DoubleValue)
                                };

                                // Record word 3 carries the combined status and verification code.
                                FillStatusInformation(recordDatas[index + 3], alarmData);
                                ((CCustomAlarms) m_serviceValue).CustomAlarms.Add(alarmData);
                            }

                            // With a stride of 8, records start at words 2, 10, 18 and so on.
                            index += offset;
                        }

                        if (!readValuesAreFalse)
                        {
                            // Asks the device for the next page; a failed write ends paging after
                            // this page.
                            registerValues[0] = NEXT_DATA_VALUE;
                            modBusRes = pModBus.Write(s_dev_name, ModBusCfg, m_R1Area, registerValues);
                            readValuesAreFalse = (modBusRes == null || !modBusRes.Success);
                        }
                    }
                    else
                    {
                        // A null or short page ends paging, and the alarms gathered so far are
                        // still returned as OK.
                        readValuesAreFalse = true;
                    }
                }
                while (!readValuesAreFalse && currentRecordCount == MAX_RECORD_COUNT);

                // OK is returned whenever paging started, however it ended.
                modBusRes = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }

            return modBusRes;
        }

       /// <summary>
       /// Maps codes 0 and 2 to on and verified, 1 to off and verified, 3 to off and unverified,
       /// and 4 to on and unverified; any other code leaves the alarm's defaults untouched.
       /// </summary>
       private void FillStatusInformation(int statusValue, CCustomAlarm customAlarmData)
       {
            switch(statusValue)
            {
                case 0:
                    customAlarmData.AlarmStatus = ALARM_STATUS.ON;
                    customAlarmData.AlarmVerification = ALARM_VERIFIED.ON;
                    break;
                case 1:
                    customAlarmData.AlarmStatus = ALARM_STATUS.OFF;
                    customAlarmData.AlarmVerification = ALARM_VERIFIED.ON;
                    break;
                case 2:
                    customAlarmData.AlarmStatus = ALARM_STATUS.ON;
                    customAlarmData.AlarmVerification = ALARM_VERIFIED.ON;
                    break;
                case 3:
                    customAlarmData.AlarmStatus = ALARM_STATUS.OFF;
                    customAlarmData.AlarmVerification = ALARM_VERIFIED.OFF;
                    break;
                case 4:
                    customAlarmData.AlarmStatus = ALARM_STATUS.ON;
                    customAlarmData.AlarmVerification = ALARM_VERIFIED.OFF;
                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
