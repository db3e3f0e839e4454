/*
 * Reads a device's alarm log page by page and turns each logged event into a CBasicAlarm. The
 * constructor takes two register addresses from XML: the R1 area receives command words and the R2
 * area holds a page of records. ReadServiceForced writes FIRST_DATA_VALUE to R1, reads a page from
 * R2 and writes NEXT_DATA_VALUE to acknowledge it, repeating while pages come back full. The alarm
 * list is built directly in ReadServiceForced, so UpdateServiceValue does nothing.
 */
namespace Rennetix.DirisDevice
{
    using System;
    using System.Linq;
    using System.Xml.Linq;

    using Rennetix.DCSDataAccessLayer.Model;
    using Rennetix.Device;
    using Rennetix.Protocol;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;

    public class CountisEciValueAlarms : DeviceValue
    {
        #region Internal Data Members

        public const string XML_ATTR_ADDRESSR1AREA = "AddressR1Area";
        public const string XML_ATTR_ADDRESSR2AREA = "AddressR2Area";

        /// <summary>
        /// Both addresses are 0 when the attribute is missing or is not a valid unsigned 16-bit
        /// number, because TryParse writes 0 on failure.
        /// </summary>
        private ushort m_R1Area;
        private ushort m_R2Area;

        /// <summary>
        /// Registers read per page: two header words followed by the records.
        /// </summary>
        public const ushort ALARM_DATA_LEN = 122;

        DeviceAlarmsAvailable declaredAlarmsIDListForThisDevice;

        /// <summary>
        /// This is the epoch of the record timestamps; a record whose time is not after it is
        /// treated as empty and skipped.
        /// </summary>
        public static DateTime DATETIMEOF2000 = new DateTime(2000, 01, 01, 00, 00, 00);

        #endregion

        #region Constructors

        public CountisEciValueAlarms()
        {
            m_serviceValue = new CBasicAlarms();
            m_protoValue = new ModBusValue();

        }

        public CountisEciValueAlarms(XElement xml_node_param)
        {

            m_serviceValue = new CBasicAlarms();
            m_protoValue = new ModBusValue();

            if (xml_node_param != null)
            {
                XAttribute attr;

                // R1 address
                attr = xml_node_param.Attribute(XML_ATTR_ADDRESSR1AREA);
                if (attr != null)
                {
                    UInt16.TryParse(attr.Value, out m_R1Area);
                }

                //R2 address
                attr = xml_node_param.Attribute(XML_ATTR_ADDRESSR2AREA);
                if (attr != null)
                {
                    UInt16.TryParse(attr.Value, out m_R2Area);
                }

            }
        }

        #endregion

        public const ushort FIRST_DATA_VALUE = 0x0001;
        public const ushort NEXT_DATA_VALUE = 0xFFFE;
        /// <summary>
        /// A page holding this many records counts as full, so another page is requested.
        /// </summary>
        public const ushort MAX_RECORD_COUNT = 15;
        public const ushort HEADER_SIZE = 2;

        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// The seconds may be fractional; for example, 86400 gives a point one day after
        /// DATETIMEOF2000.
        /// </summary>
        public static DateTime DateTimeFromSecondsSince2000(double seconds) 
        {
            DateTime dtRes = DATETIMEOF2000;
            dtRes = dtRes.AddSeconds(seconds);

            return dtRes;
        }

        /// <summary>
        /// If the opening write fails, its result (or null) is returned. Otherwise an OK result
        /// carrying the collected alarms is returned, even if a later read or acknowledgement
        /// failed.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ushort[] regsRecords;
            ushort[] writeVals = new ushort[1];
            bool validDateTime = false, readAck = false;
            int nbRecords = 0, recSize = 0;

            // Class instantiation
            ICmdResult writeResult;

            ProtocolModBus protocolModbus = this.Protocol as ProtocolModBus;
            ServiceModBusCfg serviceConfig = this.Cfg as ServiceModBusCfg;
            declaredAlarmsIDListForThisDevice = this.BaseDevice.AlarmsAvailable;

            writeVals[0] = FIRST_DATA_VALUE;
            writeResult = protocolModbus.Write(s_dev_name, serviceConfig, m_R1Area, writeVals);

            // Previous alarms are cleared only after the opening write succeeds; otherwise they
            // are kept.
            if (writeResult != null && writeResult.Success)
            {
                (this.m_serviceValue as CBasicAlarms).Alarms.Clear();

                //read all the array without the header size !
                do
                {
                    // A failed read leaves readAck false, so the loop ends.
                    readAck = false;
                    regsRecords = protocolModbus.ReadOperation(m_R2Area, ALARM_DATA_LEN, null);

                    if (regsRecords != null && regsRecords.Length >= HEADER_SIZE)
                    {
                        // Header word 0 is the record count and word 1 is the record size in
                        // registers.
                        nbRecords = regsRecords[0];
                        recSize = regsRecords[1];

                        // Records start right after the header. With recSize 8 they sit at 2, 10,
                        // 18 and so on, and 15 of them fill 2 + 15 * 8 = 122 registers.
                        int recordIndex = HEADER_SIZE;

                        // The length check ensures words 4 and 5 of a record exist before they are
                        // read. The counter i restarts at 0 on every page and becomes the alarm
                        // index.
                        for (int i = 0; i < nbRecords && recordIndex >= HEADER_SIZE && recordIndex + 5 < regsRecords.Length; ++i)
                        {
                            DateTime recordDateTime = DateTimeFromSecondsSince2000(new TwoWordsModBusValue(regsRecords[recordIndex + 4], regsRecords[recordIndex + 5]).DoubleValue);

                            validDateTime = recordDateTime > DATETIMEOF2000;

                            if (validDateTime)
                            {
                                string tmp_alarmID = string.Empty;
                                // Word 0 of the record is the device alarm ID. An ID absent from
                                // the declared list yields an empty AlarmID, and the record is
                                // dropped below.
                                tmp_alarmID = declaredAlarmsIDListForThisDevice.DeviceAlarms.Where(s => s.DeviceAlarmID == regsRecords[recordIndex]).DefaultIfEmpty(new DeviceAlarmAvailable() { AlarmID = string.Empty, DeviceAlarmID = 0 }).FirstOrDefault().AlarmID;
                                bool alarmStatus = false;
                                // Word 3 is the event code: 1 or 3 marks the alarm active, and any
                                // other value marks it inactive.
                                if (regsRecords[recordIndex+3]== 1 || regsRecords[recordIndex + 3] == 3)
                                    alarmStatus = true;
                                else
                                    alarmStatus = false;                                                                                                                                    

                                if (!string.IsNullOrEmpty(tmp_alarmID))
                                {
                                    (this.m_serviceValue as CBasicAlarms).Alarms.Add(new CBasicAlarm(i) { AlarmID = tmp_alarmID, Status = alarmStatus, LastUpdateDate = recordDateTime });
                                }
                            }

                            recordIndex += recSize;
                        }

                        // The acknowledgement is written for every page read; the loop goes on
                        // only while it succeeds and the page was full.
                        // acknowledge it
                        writeVals[0] = NEXT_DATA_VALUE;
                        writeResult = protocolModbus.Write(s_dev_name, serviceConfig, m_R1Area, writeVals);

                        readAck = (writeResult != null && writeResult.Success);

                    }

                } while (readAck && nbRecords == MAX_RECORD_COUNT);

                

                writeResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);

            }
            return writeResult;
        }
    }
}
