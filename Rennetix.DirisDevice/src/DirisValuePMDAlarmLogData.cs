/*
 * Reads a device's alarm log over Modbus, one page at a time, and turns each record into a
 * CAlarmData in a CAlarmLogs list. Each page works the same way: ReadServiceForced writes a
 * command word to the command register and reads a three-word header. It then reads a block of
 * records from the data area and decodes each record. The first record word gives the alarm type,
 * which picks a type-specific decoder that reads fixed word offsets inside the record. System
 * alarms need one more register read to find their subtype. Paging stops on an empty header, a
 * short page, a record whose key matches the caller's key, or any protocol error.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using log4net;
using Ixvetia.Framework.Extension;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

#endregion

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// DeviceValue whose service value is a CAlarmLogs list that only ReadServiceForced fills;
    /// UpdateServiceValue is empty, so the list changes only on a forced read.
    /// </summary>
    public class DirisValuePMDAlarmLogData : DeviceValue
    {
        #region Xml Attributes

        /// <summary>
        /// Attribute names read by the constructor. The last two are optional and have defaults;
        /// the others must be present.
        /// </summary>
        protected const string XML_ATTR_ADDRESS_COMMAND_AREA = "AddressCommandArea";
        protected const string XML_ATTR_ADDR_HEADER_AREA = "AddressHeaderArea";
        protected const string XML_ATTR_ADDR_DATA_AREA = "AddressDataArea";
        protected const string XML_ATTR_LENGTH = "Length";
        protected const string XML_ATTR_DATA_NUMBER = "DataNumber";
        protected const string XML_ATTR_ADDRESS_SYSTEM_ALARM_TYPE = "AddressSystemAlarmType";
        protected const string XML_ATTR_SYSTEM_ALARM_TYPE_OFFSET = "SystemAlarmTypeOffset";

        #endregion

        #region Private Memebers

        /// <summary>
        /// Register addresses: _commandArea takes the single command word, _headerArea holds the
        /// three header words and _dataArea holds the records of the current page.
        /// </summary>
        protected ushort _commandArea;
        protected ushort _headerArea;
        protected ushort _dataArea;
        protected ushort _length;
        /// <summary>
        /// Page-size threshold: a header whose record count is below this value marks the last
        /// page.
        /// </summary>
        protected ushort _dataNumber;
        /// <summary>
        /// Base address of the registers that hold the subtype of a system alarm, one register per
        /// alarm table index.
        /// </summary>
        protected ushort _systemAlarmTypeAddress;
        /// <summary>
        /// Distance in registers between the subtype registers of consecutive table indexes.
        /// </summary>
        private ushort _alarmTypeAddressOffeset;

        #endregion Private Memebers

        #region Constants

        /// <summary>
        /// Default stride used when the node has no SystemAlarmTypeOffset attribute.
        /// </summary>
        protected const ushort SYSTEM_ALARM_SETTINGS_OCCURANCES_OFFSET = 10;

        /// <summary>
        /// Command word written on the first pass of a read; later passes write the first header
        /// word instead.
        /// </summary>
        protected const ushort FIRST_DATA_VALUE = 0xFFFF;
        /// <summary>
        /// Header words: the next command value, the record count and the record size in words.
        /// </summary>
        protected const ushort HEADER_SIZE = 3;
        protected const ushort COMMAND_SIZE = 1;

        #endregion Constants

        private readonly ILog _logger;

        /// <summary>
        ///     Default constructor for a class DirisValuePMDAlarmLogData.
        /// </summary>
        /// <param name="xmlNodeParam">Xml Node.</param>
        public DirisValuePMDAlarmLogData(XElement xmlNodeParam)
        {
            // The logger is used only for unknown system alarm subtypes and for the enum
            // conversion catch blocks.
            _logger = LogManager.GetLogger(typeof(DirisValuePMDAlarmLogData));

            m_serviceValue = new CAlarmLogs();
            m_protoValue = new ModBusValueList();

            // With a null node every address, count and stride stays zero.
            if (xmlNodeParam != null)
            {
                // XElement.Attribute returns null for a missing attribute, so any of these five
                // required attributes being absent makes .Value throw NullReferenceException.
                _length = xmlNodeParam.Attribute(XML_ATTR_LENGTH).Value.To<ushort>();
                _dataNumber = xmlNodeParam.Attribute(XML_ATTR_DATA_NUMBER).Value.To<ushort>();
                _commandArea = xmlNodeParam.Attribute(XML_ATTR_ADDRESS_COMMAND_AREA).Value.To<ushort>();
                _headerArea = xmlNodeParam.Attribute(XML_ATTR_ADDR_HEADER_AREA).Value.To<ushort>();
                _dataArea = xmlNodeParam.Attribute(XML_ATTR_ADDR_DATA_AREA).Value.To<ushort>();
                // The null-conditional operator lets a missing attribute fall back to 0 for the
                // base address and to 10 for the stride.
                _systemAlarmTypeAddress = xmlNodeParam.Attribute(XML_ATTR_ADDRESS_SYSTEM_ALARM_TYPE)?.Value.To<ushort>() ??
                                     0;
                _alarmTypeAddressOffeset = xmlNodeParam.Attribute(XML_ATTR_SYSTEM_ALARM_TYPE_OFFSET)?.Value.To<ushort>() ??
                                           SYSTEM_ALARM_SETTINGS_OCCURANCES_OFFSET;
            }
        }

        /// <summary>
        /// Forced read of the whole alarm log, page by page, into the CAlarmLogs held in
        /// m_serviceValue. When param is a CKeyParam, its Key marks a record at which reading
        /// stops. When Cfg is not a ServiceModBusCfg nothing is read, hasProtocolError stays false,
        /// and an OK result carries the current, uncleared ServiceValue.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name,
            object param)
        {
            ICmdResult result;
            ushort[] alarmDataCount;
            // Loop state: wasReadFinish ends paging normally and hasProtocolError ends it with a
            // failure result.
            bool wasReadFinish = false;
            bool hasProtocolError = false;
            // Hold the second and third header words of the current page; their product is the
            // number of data words read.
            ushort headersStartAddress = 0;
            ushort headerStructSize = 0;
            // One-element buffer reused on every pass: it starts as 0xFFFF and is then overwritten
            // with the first header word of each page.
            ushort[] sendCommandValues = new ushort[]
            {
                FIRST_DATA_VALUE
            };

            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;

            ServiceModBusCfg serviceModBusCfg = Cfg as ServiceModBusCfg;

            CAlarmLogs cAlarmLogs = m_serviceValue as CAlarmLogs;

            CKeyParam param2 = param as CKeyParam;

            // check if it has a right parameters
            if (serviceModBusCfg != null)
            {
                // Cleared before the loop so the result holds only records from this read.
                cAlarmLogs.Alarms.Clear();

                // One pass per page; the loop runs until a stop condition or an error is set.
                do
                {
                    // report "send command" that says that the device is ready to send alarm data
                    result = protocolModBus.Write(s_dev_name, serviceModBusCfg, _commandArea, sendCommandValues);
                    // A null write result counts as success; only a non-null result with Success
                    // false is an error.
                    hasProtocolError = result != null && !result.Success;

                    if (!hasProtocolError)
                    {
                        // read alarm header area
                        ushort[] readHeaders = protocolModBus.ReadOperation(_headerArea, HEADER_SIZE, null);
                        // A null or empty header read is an error. A non-empty read shorter than
                        // three words would make the indexing below throw.
                        hasProtocolError = readHeaders == null || readHeaders.Length == 0;

                        if (!hasProtocolError)
                        {
                            // update command data by structure of headers
                            sendCommandValues[0] = readHeaders[0];
                            headersStartAddress = readHeaders[1];
                            headerStructSize = readHeaders[2];

                            // The header words are unsigned, so this is true only when the count
                            // is zero, meaning the device has no more records.
                            wasReadFinish = headersStartAddress <= 0;
                            // A non-zero count with a zero record size is an error; without it the
                            // record loop would step by zero.
                            hasProtocolError = !wasReadFinish && headerStructSize == 0;

                            // The data read length is count times size, truncated to 16 bits. For
                            // example, header [5, 4, 21] reads 84 words: four records at offsets
                            // 0, 21, 42 and 63.
                            if (!wasReadFinish && !hasProtocolError)
                            {
                                // read alarm data
                                alarmDataCount = protocolModBus.ReadOperation(_dataArea,
                                    (ushort) (headersStartAddress*headerStructSize), null);
                                // A null or empty data read ends paging with the failure result.
                                hasProtocolError = alarmDataCount == null || alarmDataCount.Length == 0;

                                if (!hasProtocolError)
                                {
                                    CAlarmData alarmData = null;

                                    // Each step needs at least six words, because the common
                                    // fields use words i to i+5 even when the record size is
                                    // smaller. With 84 words and size 21, offsets 0, 21, 42 and 63
                                    // pass, since 63 + 21 = 84, and 84 stops. The loop also ends
                                    // as soon as a key match sets wasReadFinish.
                                    for (int i = 0;
                                         HasRegisters(alarmDataCount, i, Math.Max((int)headerStructSize, 6)) && !wasReadFinish;
                                         i += headerStructSize)
                                    {
                                        alarmData = new CAlarmData();
                                        // The high byte of the first record word is the alarm
                                        // table index; ReadSystemData and the insulation decoder
                                        // reuse it.
                                        alarmData.AlarmTableIndex = Convert.ToByte(alarmDataCount[i] >> 8);
                                        // The low byte of the same word is the alarm type, which
                                        // selects the decoder in InitSpecificAlarmData.
                                        alarmData.AlarmCause = GetAlarmLogType(Convert.ToByte(alarmDataCount[i] & 0xFF));
                                        // For system alarms this performs an extra Modbus read;
                                        // for every other type it returns 0 with no read.
                                        alarmData.SystemAlarmCauseType = ReadSystemData(alarmDataCount[i], alarmData.AlarmCause, protocolModBus);
                                        // Values 0, 1 and 2 map to named levels; any other value
                                        // falls back to Warming.
                                        alarmData.Criticality = GetCriticality(alarmDataCount[i + 1]);
                                        // Words 2 and 3 form a 32-bit count of seconds added to 1
                                        // January 2000, and words 4 and 5 form the duration in
                                        // seconds; EndDate is the start plus that duration.
                                        alarmData.StartDate = new DateTime(2000, 1, 1).AddSeconds(new TwoWordsModBusValue(alarmDataCount[i + 2], alarmDataCount[i + 3]).DoubleValue);
                                        alarmData.Duration =
                                            TimeSpan.FromSeconds(new TwoWordsModBusValue(alarmDataCount[i + 4], alarmDataCount[i + 5]).DoubleValue);
                                        alarmData.EndDate = alarmData.StartDate.Add(alarmData.Duration);
                                        // Returns null when the type has no decoder or the record
                                        // is too short for its offsets; such records are dropped
                                        // below.
                                        alarmData.SpecificData = InitSpecificAlarmData(alarmDataCount, i, alarmData.AlarmCause, alarmData.SystemAlarmCauseType);
                                        // A record whose key equals the caller's key ends paging.
                                        // That record and any later ones in the page are not
                                        // added, so the list holds only records read before it.
                                        wasReadFinish = param2?.Key == alarmData.Key;

                                        // Records with null specific data are left out, including
                                        // unknown types, short records and system Reset alarms.
                                        if (!wasReadFinish && alarmData.SpecificData != null)
                                            cAlarmLogs.Alarms.Add(alarmData);
                                    }

                                    // A page with fewer records than DataNumber is taken as the
                                    // last. For example, with DataNumber 10 a header count of 4
                                    // ends reading after this page.
                                    wasReadFinish |= headersStartAddress < _dataNumber;
                                }
                            }
                        }
                    }
                } while (!(wasReadFinish || hasProtocolError));
            }

            // report to the calling code (all or incomplete data)
            result = hasProtocolError
                ? (ICmdResult)new CmdResult(s_dev_name, Cfg.FinalServiceName, -4,
                    "Unable to read the data")
                : new CmdResultOK(s_dev_name, Cfg.FinalServiceName, ServiceValue);

            // A protocol error gives a CmdResult with code -4 and discards nothing already added.
            // Otherwise a CmdResultOK carries the collected alarms under Cfg.FinalServiceName.
            return result;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// True when words recordIndex through recordIndex+count-1 exist. For example, with 84
        /// words, index 63 and count 21 give 84 ≤ 84, which is true, while count 22 gives false. A
        /// null array or a negative index gives false.
        /// </summary>
        private static bool HasRegisters(ushort[] regsData, int recordIndex, int count)
        {
            return regsData != null && recordIndex >= 0 && recordIndex + count <= regsData.Length;
        }

        /// <summary>
        /// For system alarms only, reads one register whose address depends on the table index in
        /// the high byte of the record's first word, and converts it to a SystemAlarmType. A failed
        /// or empty read leaves the result at 0.
        /// </summary>
        private SystemAlarmType ReadSystemData(ushort regsData, AlarmLogType alarmCause, ProtocolModBus.ProtocolModBus protocolModBus)
        {
            SystemAlarmType systemAlarmType = 0;
            if (alarmCause == AlarmLogType.System)
            {
                // The address is the base plus (table index − 1) × stride. For example, with base
                // 4000, stride 10 and table index 3, the offset is 20 and the register read is
                // 4020.
                var addressOffset = (ushort)((Convert.ToByte(regsData >> 8) - 1) * this._alarmTypeAddressOffeset);
                var readSystemAlarmType = protocolModBus.ReadOperation((ushort)(this._systemAlarmTypeAddress + addressOffset), (ushort)1, null);

                if (readSystemAlarmType != null && readSystemAlarmType.Length != 0)
                {
                    systemAlarmType = GetSystemAlarmType(readSystemAlarmType[0]);
                }
            }

            return systemAlarmType;
        }

        /// <summary>
        /// Picks the decoder for the record's alarm type. Each branch first checks that the record
        /// is long enough for the highest word offset its decoder reads: 21 words reach word 20,
        /// and 11 words reach word 10. Any type not listed returns null.
        /// </summary>
        private CSpecificDataLogBase InitSpecificAlarmData(ushort[] regsData, int recordIndex, AlarmLogType alarmCause, SystemAlarmType systemAlarmType)
        {
            CSpecificDataLogBase cSpecificDataLogBase = null;

            switch (alarmCause)
            {
                // Analog threshold alarms read words 6 to 20, so they need 21 words.
                case AlarmLogType.LowVoltage:
                case AlarmLogType.HighVoltage:
                case AlarmLogType.LowCurrent:
                case AlarmLogType.HighCurrent:
                case AlarmLogType.LowFrequency:
                case AlarmLogType.HighFrequency:
                    if (HasRegisters(regsData, recordIndex, 21))
                        cSpecificDataLogBase = InitAnalogAlarmLogData(regsData, recordIndex);
                    break;
                case AlarmLogType.Logic:
                    if (HasRegisters(regsData, recordIndex, 11))
                    cSpecificDataLogBase = new CLogicalAlarmSpecificData(
                        GetInputForAcknowlegement(regsData[recordIndex + 8]),
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10]);
                    break;
                case AlarmLogType.CompletionLogicInactive:
                case AlarmLogType.CompletionLogicActive:
                    if (HasRegisters(regsData, recordIndex, 11))
                    cSpecificDataLogBase = new CCombinationAlarmSpecificData(
                        regsData[recordIndex + 8],
                        regsData[recordIndex + 9],
                        GetCombinationAlarmSource(regsData[recordIndex + 10]));
                    break;
                case AlarmLogType.EN50160:
                    if (HasRegisters(regsData, recordIndex, 11))
                    cSpecificDataLogBase = new CEN50160AlarmSpecificData(
                        GetEventAlarmType(regsData[recordIndex + 8]),
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10]);
                    break;
                case AlarmLogType.Inrush:
                    if (HasRegisters(regsData, recordIndex, 11))
                    cSpecificDataLogBase = new CInrushAlarmSpecificData(
                        GetAlarmLoadNumber(regsData[recordIndex + 8]),
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10]);
                    break;
                // No length check here; InitSystemAlarmSpecificData checks per subtype, since
                // subtypes use different offsets.
                case AlarmLogType.System:
                    cSpecificDataLogBase = InitSystemAlarmSpecificData(regsData, systemAlarmType, recordIndex);
                    break;
                case AlarmLogType.Insulation:
                    if (HasRegisters(regsData, recordIndex, 21))
                        cSpecificDataLogBase = InitInsulationAlarmLogData(regsData, recordIndex);
                    break;
                // Custom alarms read no registers, so no length check is made.
                case AlarmLogType.Custom:
                    cSpecificDataLogBase = InitCustomAlarmLogData(regsData, recordIndex);
                    break;
                case AlarmLogType.Threshold:
                case AlarmLogType.Pulse:
                    if (HasRegisters(regsData, recordIndex, 11))
                        cSpecificDataLogBase = InitProtectionAlarmLogData(regsData, recordIndex);
                    break;
                // These two types use only words 9 and 10.
                case AlarmLogType.Active:
                case AlarmLogType.RemanentActive:
                    if (HasRegisters(regsData, recordIndex, 11))
                    cSpecificDataLogBase = new CRCMAlarmSpecificData(
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10]);
                    break;
                    // Assigning the parameter here has no effect outside this method; the null
                    // return is what makes the caller drop the record.
                    default:
                    alarmCause = AlarmLogType.Unknown;
                    break;
            }

            return cSpecificDataLogBase;
        }

        /// <summary>
        /// Decodes the specific data of a system alarm by subtype, using the subtype from
        /// ReadSystemData rather than from the record. Each case checks the length for its highest
        /// offset: 8 words cover the 32-bit value in words 6 and 7, and 11 or 12 words cover words
        /// 8 to 10 or 11.
        /// </summary>
        private CSpecificDataLogBase InitSystemAlarmSpecificData(ushort[] regsData, SystemAlarmType systemAlarmType, int recordIndex)
        {
            CSpecificDataLogBase cSpecificDataLogBase = null;
            switch (systemAlarmType)
            {
                case SystemAlarmType.NetRotationAlarm:
                    if (HasRegisters(regsData, recordIndex, 11))
                    cSpecificDataLogBase = new CSystemNetRotationAlarmSpecificData(
                        GetSystemAlarmType(regsData[recordIndex + 8]),
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10]);
                    break;
                case SystemAlarmType.AssociationVIAlarm:
                    if (HasRegisters(regsData, recordIndex, 12))
                    cSpecificDataLogBase = new CSystemAssociationVIAlarmSpecificData(
                        GetSystemAlarmType(regsData[recordIndex + 8]),
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10],
                        regsData[recordIndex + 11]);
                    break;
                case SystemAlarmType.CTInversionAlarm:
                    if (HasRegisters(regsData, recordIndex, 12))
                    cSpecificDataLogBase = new CSystemCTDiconnectedAlarmSpecificData(
                        GetSystemAlarmType(regsData[recordIndex + 8]),
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10],
                        regsData[recordIndex + 11]);
                    break;
                case SystemAlarmType.ErrorOnEmailSending:
                    if (HasRegisters(regsData, recordIndex, 8))
                    cSpecificDataLogBase =
                        new CSystemErrorOnEmailSendingSpecificData(
                            GetEmailSendingErrorType(new TwoWordsModBusValue(regsData[recordIndex + 6], regsData[recordIndex + 7]).IntValue));
                    break;
                // Reset alarms carry no specific data, so they return null and the caller drops
                // them.
                case SystemAlarmType.Reset: 
                    break;
                case SystemAlarmType.SlaveNotResponding:
                    if (HasRegisters(regsData, recordIndex, 8))
                    cSpecificDataLogBase =
                        new CSystemSlaveNotRespondingSpecificData(
                            new TwoWordsModBusValue(regsData[recordIndex + 6], regsData[recordIndex + 7]).IntValue);
                    break;
                case SystemAlarmType.ConflictDetected:
                    if (HasRegisters(regsData, recordIndex, 8))
                    cSpecificDataLogBase = new CSystemConflictDetectedSpecificData(
                        new TwoWordsModBusValue(regsData[recordIndex + 6], regsData[recordIndex + 7]).IntValue);
                    break;
                case SystemAlarmType.MACAddressNotSet:
                    if (HasRegisters(regsData, recordIndex, 9))
                        cSpecificDataLogBase = InitSystemMACAddressSpecificData(regsData, recordIndex);
                    break;
                case SystemAlarmType.RTCBackupBatteryFailureAlarm:
                    if (HasRegisters(regsData, recordIndex, 8))
                    cSpecificDataLogBase = new CSystemRTCBackupBatteryAlarmSpecificData(
                        new TwoWordsModBusValue(regsData[recordIndex + 6], regsData[recordIndex + 7]).DoubleValue);
                    break;
                case SystemAlarmType.PrimarySettingsAlarm:
                    if (HasRegisters(regsData, recordIndex, 12))
                    cSpecificDataLogBase = new CSystemPrimSettingsAlarmSpecificData(
                        GetSystemAlarmType(regsData[recordIndex + 8]),
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10],
                        regsData[recordIndex + 11]);
                    break;
                case SystemAlarmType.FTPServerLog:
                    if (HasRegisters(regsData, recordIndex, 8))
                        cSpecificDataLogBase = InitFTPSystemSpecificData(regsData, recordIndex);
                    break;
                case SystemAlarmType.UDCSaturationAlarm:
                    if (HasRegisters(regsData, recordIndex, 11))
                    cSpecificDataLogBase = new CSystemUDCSaturationAlarmSpecificData(
                        GetSystemAlarmType(regsData[recordIndex + 8]),
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10]);
                    break;
                case SystemAlarmType.ISOMSystemAlarm:
                    if (HasRegisters(regsData, recordIndex, 17))
                        cSpecificDataLogBase = InitIsomSystemAlarmLogData(regsData, recordIndex);
                    break;
                case SystemAlarmType.VNetOutOfRange:
                    if (HasRegisters(regsData, recordIndex, 11))
                    cSpecificDataLogBase = new CSystemVNetOutOfRangeAlarmSpecificData(
                        GetSystemAlarmType(regsData[recordIndex + 8]),
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10]);
                    break;
                // Only word 11 is read, so the check needs 12 words even though words 8 to 10 are
                // not used.
                case SystemAlarmType.ProductTemperatureOutOfRange:
                    if (HasRegisters(regsData, recordIndex, 12))
                    cSpecificDataLogBase = new CSystemProductTemperatureSpecificData(
                        regsData[recordIndex + 11]);
                    break;
                case SystemAlarmType.InjectedIMOutOfRange:
                    if (HasRegisters(regsData, recordIndex, 11))
                    cSpecificDataLogBase = new CSystemInjectedCurrentOutOfRangeSpecificData(
                        GetSystemAlarmType(regsData[recordIndex + 8]),
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10]);
                    break;
                case SystemAlarmType.IM5WSATROutOfRange:
                    if (HasRegisters(regsData, recordIndex, 11))
                    cSpecificDataLogBase = new CSystemInjectedCurrentOutOfRangeSpecificData(
                        GetSystemAlarmType(regsData[recordIndex + 8]),
                        regsData[recordIndex + 9],
                        regsData[recordIndex + 10]);
                    break;
                // An unlisted subtype is logged as a warning and returns null, so the record is
                // dropped.
                default:
                    _logger.Warn($"Unknown system alarm::Type={systemAlarmType}");
                    break;
            }

            return cSpecificDataLogBase;
        }

        /// <summary>
        /// Words 6 and 7 form a 32-bit flag value: bit 0x1 means not set, 0x2 means wrong format
        /// and 0x4 means conflict with another device. Word 8 is passed on as is. For example, 5
        /// sets the first and third flags.
        /// </summary>
        private CSpecificDataLogBase InitSystemMACAddressSpecificData(
            ushort[] regsData,
            int recordIndex)
        {
            var macValues = new TwoWordsModBusValue(regsData[recordIndex + 6], regsData[recordIndex + 7]).IntValue;
            bool isMACAddressNotSet = (macValues & 0x0001) == 0x0001;
            bool isMACAddressFormatIncorrect = (macValues & 0x0002) == 0x0002;
            bool isMACAddressConflictingWithAnotherDevice = (macValues & 0x0004) == 0x0004;

            return new CSystemMACAddressNotSetSpecificData(
                isMACAddressNotSet,
                isMACAddressFormatIncorrect,
                isMACAddressConflictingWithAnotherDevice,
                regsData[recordIndex + 8]
                );
        }

        /// <summary>
        /// Words 6 and 7 form a 32-bit value, which is passed on whole together with two flags
        /// taken from bits 0x4 and 0x8.
        /// </summary>
        private CSpecificDataLogBase InitFTPSystemSpecificData(
            ushort[] regsData,
            int recordIndex)
        {
            int regValue = new TwoWordsModBusValue(regsData[recordIndex + 6], regsData[recordIndex + 7]).IntValue;

            bool isFTPConnectionFailed = (regValue & 0x0004) == 0x0004;
            bool isFTPAuthenticationFailed = (regValue & 0x0008) == 0x0008;

            return new CSystemFTPSpecificData(regValue, isFTPConnectionFailed, isFTPAuthenticationFailed);
        }

        /// <summary>
        /// Words 6 and 7 are the variable id, whose name comes from ServiceIdDictionary. Words 13
        /// to 16 and 17 to 20 are signed four-word nominal and limit values.
        /// </summary>
        private CAnalogAlarmSpecificData InitAnalogAlarmLogData(ushort[] regsData, int recordIndex)
        {
            int variableId = new TwoWordsModBusValue(regsData[recordIndex + 6], regsData[recordIndex + 7]).IntValue;
            string variableTitle = ServiceIdDictionary.GetInstance().GetNameFromId(variableId);
            long variableValueNominal = DirisValueCommonUtilityFunctions.GetSignedValueFromFourWords(regsData
                .Skip(recordIndex + 13)
                .Take(4).ToArray());
            long variableValueLimit = DirisValueCommonUtilityFunctions.GetSignedValueFromFourWords(regsData
                .Skip(recordIndex + 17)
                .Take(4).ToArray());

            // Words 8 to 11 pass through unchanged; word 12 is scaled by one tenth, so 235 becomes
            // 23.5.
            return new CAnalogAlarmSpecificData(variableTitle
                , variableId
                , regsData[recordIndex + 8]
                , regsData[recordIndex + 9], regsData[recordIndex + 10]
                , regsData[recordIndex + 11]
                , (double)regsData[recordIndex + 12] / 10
                , variableValueNominal
                , variableValueLimit);
        }

   

        /// <summary>
        /// Same id and name lookup as the analog decoder, followed by words 8 to 10, so it needs
        /// only 11 words.
        /// </summary>
        private CProtectionAlarmSpecificData InitProtectionAlarmLogData(ushort[] regsData, int recordIndex)
        {
            int variableId = new TwoWordsModBusValue(regsData[recordIndex + 6], regsData[recordIndex + 7]).IntValue;
            string variableTitle = ServiceIdDictionary.GetInstance().GetNameFromId(variableId);

            return new CProtectionAlarmSpecificData(variableTitle
            , variableId
            , regsData[recordIndex + 8]
            , regsData[recordIndex + 9], regsData[recordIndex + 10]);
        }

        /// <summary>
        /// Builds the list of set error bits for a system alarm. The bit source is words 11 and 12
        /// added together and kept to 16 bits; words 8 to 10 are passed on. The caller checks for
        /// 17 words because word 16 is read.
        /// </summary>
        private CSystemISOMAlarmSpecificData InitIsomSystemAlarmLogData(ushort[] regsData, int recordIndex)
        {
            // For example, words 0x0001 and 0x0004 give 0x0005.
            var errorIds = (ushort) ((regsData[recordIndex + 11] + regsData[recordIndex + 12]) & 0xffff);
            int parameterId = regsData[recordIndex + 16];

            var binaryError = Convert.ToString(errorIds, 2);
            // The binary string is padded to 16 characters, most significant bit first, and split
            // into one 0 or 1 per character.
            var errorBits = binaryError.PadLeft(16, '0').Select(bit => int.Parse(bit.ToString())).ToArray();

            var errorIndexes = new int[1];
            var dictionaryErrors = new Dictionary<int, IsomSystemErrorType>();

            var errorCounter = 0;

            // Reversing the bits makes errorCounter equal the bit number counted from the least
            // significant bit. For example, 0x0005 records indexes 0 and 2.
            foreach (var bit in errorBits.Reverse())
            {
                if (bit == 1)
                {
                    dictionaryErrors[errorCounter] = GetIsomSystemErrorType(errorCounter);
                }

                errorCounter++;
            }

            // Only the dictionary keys, which are the set bit numbers, reach the result.
            errorIndexes = dictionaryErrors.Select(item => item.Key).ToArray();
            
            var alarmData = new CSystemISOMAlarmSpecificData(GetSystemAlarmType(regsData[recordIndex + 8]),
                regsData[recordIndex + 9], regsData[recordIndex + 10], errorIndexes);
            return alarmData;
        }

        /// <summary>
        /// Casting an int to an enum never checks the value, so any number passes through, whether
        /// or not it names a member.
        /// </summary>
        private IsomSystemErrorType GetIsomSystemErrorType(int value)
        {
            var alarmtypeval = (IsomSystemErrorType)0;
            try
            {
                alarmtypeval = (IsomSystemErrorType)value;
            }
            catch(Exception ex)
            {
                _logger.Error("Error! isom system alarm type not found!", ex);
                alarmtypeval = IsomSystemErrorType.NO_ERROR;
            }
            return alarmtypeval;
        }

        /// <summary>
        /// Method that init the insulation alarm data.
        /// </summary>
        /// <param name="regsData">Data of alarm bytes.</param>
        /// <param name="recordIndex">Index in frame where start the alarm data.</param>
        /// <returns>Reference to AlarmData created from data</returns>
        private CInsulationAlarmSpecificData InitInsulationAlarmLogData(ushort[] regsData, int recordIndex)
        {
            // Words 13 to 16 form a signed four-word value passed on as a double.
            var nowU12Value = DirisValueCommonUtilityFunctions.GetSignedValueFromFourWords(regsData
                .Skip(recordIndex + 13)
                .Take(4).ToArray());
 
            // Words 17 to 20 form a signed value divided by 10000, so 25000 becomes 2.5.
            var nowRISRValue = (DirisValueCommonUtilityFunctions.GetSignedValueFromFourWords(regsData
                .Skip(recordIndex + 17)
                .Take(4).ToArray()) / 10000d);


            // Word 8 is the insulation alarm type, words 6 and 7 a 32-bit value, and the last
            // argument is the table index from the high byte of the record's first word.
            return new CInsulationAlarmSpecificData(
                GetInsulationAlarmType(regsData[recordIndex + 8]), 
                regsData[recordIndex + 9],
                regsData[recordIndex + 10],
                new TwoWordsModBusValue(regsData[recordIndex + 6], regsData[recordIndex + 7]).IntValue
                , regsData[recordIndex + 11],
                (double)nowU12Value,
                nowRISRValue,
                Convert.ToByte(regsData[recordIndex] >> 8));

        }

        /// <summary>
        /// Method that init the custom alarm data.
        /// </summary>
        /// <param name="regsData">Data of alarm bytes.</param>
        /// <param name="recordIndex">Index in frame where start the alarm data.</param>
        /// <returns>Reference to AlarmData created from data</returns>
        private CCustomAlarmSpecificData InitCustomAlarmLogData(ushort[] regsData, int recordIndex)
        {
            // Returns an empty object whatever the register contents, so custom alarms are always
            // kept by the caller.
            return new CCustomAlarmSpecificData();
        }

        /// <summary>
        /// The cast keeps any byte value. Values with no matching case reach the default branch of
        /// InitSpecificAlarmData and the record is dropped.
        /// </summary>
        private AlarmLogType GetAlarmLogType(byte alarmlogTypeVal)
        {
            var alarmtypeval = AlarmLogType.Unknown;
            try
            {
                alarmtypeval = (AlarmLogType)alarmlogTypeVal;
            }
            catch
            {
            }

            return alarmtypeval;
        }

        /// <summary>
        /// Converts a register or subtype value to SystemAlarmType; unnamed values pass through and
        /// reach the warning branch of InitSystemAlarmSpecificData.
        /// </summary>
        private SystemAlarmType GetSystemAlarmType(ushort value)
        {
            var alarmtypeval = (SystemAlarmType)0;
            try
            {
                alarmtypeval = (SystemAlarmType)value;
            }
            catch(Exception ex)
            {
                _logger.Error("Error! system alarm type not found!", ex);
                alarmtypeval = SystemAlarmType.NONE;
            }

            return alarmtypeval;
        }

        /// <summary>
        /// Converts word 8 of an insulation record with the same unchecked cast.
        /// </summary>
        private InsulationAlarmType GetInsulationAlarmType(ushort value)
        {
            var alarmtypeval = (InsulationAlarmType)0;
            try
            {
                alarmtypeval = (InsulationAlarmType)value;
            }
            catch (Exception ex)
            {
                _logger.Error("Error! insulation alarm type not found!", ex);
                alarmtypeval = InsulationAlarmType.NONE;
            }

            return alarmtypeval;
        }

        /// <summary>
        /// Values 0, 1 and 2 map to WarmingOff, Warming and Critical; any other value keeps the
        /// initial Warming.
        /// </summary>
        private B30Criticality GetCriticality(ushort value)

        {
            var value2 = B30Criticality.Warming;

            switch (value)
            {
                case 0:
                    value2 = B30Criticality.WarmingOff;
                    break;
                case 1:
                    value2 = B30Criticality.Warming;
                    break;
                case 2:
                    value2 = B30Criticality.Critical;
                    break;
            }

            return value2;
        }

        /// <summary>
        /// Maps the zero-based input number 0 to 9 onto Input1 to Input10; 255 and any other value
        /// give None.
        /// </summary>
        private Inputs GetInputForAcknowlegement(ushort value)
        {
            var value2 = Inputs.None;

            switch (value)
            {
                case 0:
                    value2 = Inputs.Input1;
                    break;
                case 1:
                    value2 = Inputs.Input2;
                    break;
                case 2:
                    value2 = Inputs.Input3;
                    break;
                case 3:
                    value2 = Inputs.Input4;
                    break;
                case 4:
                    value2 = Inputs.Input5;
                    break;
                case 5:
                    value2 = Inputs.Input6;
                    break;
                case 6:
                    value2 = Inputs.Input7;
                    break;
                case 7:
                    value2 = Inputs.Input8;
                    break;
                case 8:
                    value2 = Inputs.Input9;
                    break;
                case 9:
                    value2 = Inputs.Input10;
                    break;
                case 255:
                    value2 = Inputs.None;
                    break;
            }

            return value2;
        }

        /// <summary>
        /// Maps 0 to 3 onto Load1 to Load4; 255 and any other value give None.
        /// </summary>
        private LoadNumber GetAlarmLoadNumber(ushort value)
        {
            var value2 = LoadNumber.None;

            switch (value)
            {
                case 0:
                    value2 = LoadNumber.Load1;
                    break;
                case 1:
                    value2 = LoadNumber.Load2;
                    break;
                case 2:
                    value2 = LoadNumber.Load3;
                    break;
                case 3:
                    value2 = LoadNumber.Load4;
                    break;
                case 255:
                    value2 = LoadNumber.None;
                    break;
            }

            return value2;
        }

        /// <summary>
        /// Maps 0 to 3 onto Voltage, Swell, Dip and Interrupt; unlisted values fall back to
        /// Voltage.
        /// </summary>
        private EventType GetEventAlarmType(ushort value)
        {
            var value2 = EventType.Voltage;

            switch (value)
            {
                case 0:
                    value2 = EventType.Voltage;
                    break;
                case 1:
                    value2 = EventType.Swell;
                    break;
                case 2:
                    value2 = EventType.Dip;
                    break;
                case 3:
                    value2 = EventType.Interrupt;
                    break;
            }

            return value2;
        }

        /// <summary>
        /// Maps codes 1 to 8 onto named email errors; 0 and any unlisted code give the enum's zero
        /// value.
        /// </summary>
        private EmailStateOrErrorType GetEmailSendingErrorType(int value)
        {
            EmailStateOrErrorType value2 = 0;

            switch (value)
            {
                case 1:
                    value2 = EmailStateOrErrorType.CAN_T_OUTPUT_MAIL;
                    break;
                case 2:
                    value2 = EmailStateOrErrorType.SMTP_SERVER_DOES_NOT_RESPOND;
                    break;
                case 3:
                    value2 = EmailStateOrErrorType.INVALID_DESTINATION_ADDRESS;
                    break;
                case 4:
                    value2 = EmailStateOrErrorType.PWD_OR_USER_ERROR;
                    break;
                case 5:
                    value2 = EmailStateOrErrorType.SERVER_DNS_INACCESSIBLE;
                    break;
                case 6:
                    value2 = EmailStateOrErrorType.SENDER_REJECTED;
                    break;
                case 7:
                    value2 = EmailStateOrErrorType.RECIPIENT_ERROR;
                    break;
                case 8:
                    value2 = EmailStateOrErrorType.MAIL_SENDING_FAILED;
                    break;
            }

            return value2;
        }

        /// <summary>
        /// Maps 0, 1 and 2 onto Rest, ALARM and PRE_ALARM; any other value gives Rest.
        /// </summary>
        private CombinationAlarmSource GetCombinationAlarmSource(ushort value)
        {
            var value2 = CombinationAlarmSource.Rest;

            switch (value)
            {
                case 0:
                    value2 = CombinationAlarmSource.Rest;
                    break;
                case 1:
                    value2 = CombinationAlarmSource.ALARM;
                    break;
                case 2:
                    value2 = CombinationAlarmSource.PRE_ALARM;
                    break;
            }

            return value2;
        }
    }
}
