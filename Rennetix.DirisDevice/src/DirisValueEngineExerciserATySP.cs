/*
 * Converts an engine-exerciser schedule between the service content object and a block of Modbus
 * registers. A read fetches m_Length words from m_Address. It decodes four 11-word entries and one
 * trailing word into CustomList and MinIdealTimeToRun. A write packs the same 45-word layout from
 * the content, calls UnlockRegister, writes the block in one call and calls SaveRegister if the
 * write succeeds. Dates are carried as three words of two bytes each, and weekdays as a number
 * from 1 to 7 in the high byte of a word.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueEngineExerciserATySP : DirisValueATySPConfiguration
    {
        public DirisValueEngineExerciserATySP(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Both ReadServiceForced and WriteServiceForced cast the content to
            // CSectionContentEngineExerciser, so the type created here must stay in step with
            // them.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentEngineExerciser();
        }

        /// <summary>
        /// This override does nothing in this class; the schedule content is filled directly by
        /// ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        #region Read overrides

        /// <summary>
        /// The block must hold at least 45 words (4 entries × 11 words + 1), so the configured
        /// m_Length has to cover that. A null read result gives ERR_MODBUS_READ.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            #region Step 1 : Parameters recup

            ICmdResult cmdResult;
            UInt16[] modbusValues;
            var modbusProtocol = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            var content = m_serviceValue as CSectionContentEngineExerciser;

            // The list is replaced before the read is attempted, so after a failed read the
            // content holds an empty list rather than the previous entries.
            content.CustomList = new List<CfgEngineExerciser>();

            #endregion


            modbusValues = modbusProtocol.ReadOperation(this.m_Address, this.m_Length);
            if (modbusValues != null)
            {

                // i takes the values 0, 11, 22 and 33, which are the first words of the four
                // entries. Each entry holds three enum words, then three date words and one
                // weekday word for the start, then the same four words for the end.
                for (var i = 0; i < 4 * 11; i = i + 11)
                {
                    var customTime = new CfgEngineExerciser();
                    // The raw word is cast to the enum without a range check, so a code the enum
                    // does not name is kept as an unnamed enum value.
                    customTime.CustomMode = (SwitchCustomMode)modbusValues[i];
                    customTime.CustomValidationType = (SwitchCustomValidationType)modbusValues[i + 1];
                    customTime.CustomFrequency = (SwitchCustomFrequency)modbusValues[i + 2];
                    customTime.CustomStartTime = GetDateTime(modbusValues[i + 3], modbusValues[i + 4], modbusValues[i + 5]);
                    // Only the high byte carries the weekday: for the word 0x0300 the shift gives
                    // 3, which maps to Wednesday.
                    customTime.CustomStartWeekDay = GetCustomMeterWeekDay((UInt16)(modbusValues[i + 6] >> 8));
                    customTime.CustomEndTime = GetDateTime(modbusValues[i + 7], modbusValues[i + 8], modbusValues[i + 9]);
                    customTime.CustomEndWeekDay = GetCustomMeterWeekDay((UInt16)(modbusValues[i + 10] >> 8));
                    content.CustomList.Add(customTime);
                }
                // Word 44, right after the last entry, holds the minimum run time.
                content.MinIdealTimeToRun = modbusValues[(4 * 11)];
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, ErrCode.ERR_MODBUS_READ, String.Format("Unable to read the data"));
            }


            return cmdResult;
        }

        /// <summary>
        /// Maps 1 to 7 onto Monday through Sunday. A value of 0 and any value above 7 also give
        /// Sunday, so an unset weekday reads back as Sunday.
        /// </summary>
        private InputCustomMeterWeekDay GetCustomMeterWeekDay(UInt16 weekday)
        {
            InputCustomMeterWeekDay customWeekDays;
            switch (weekday)
            {
                case 1: customWeekDays = InputCustomMeterWeekDay.Monday; break;
                case 2: customWeekDays = InputCustomMeterWeekDay.Tuesday; break;
                case 3: customWeekDays = InputCustomMeterWeekDay.Wednesday; break;
                case 4: customWeekDays = InputCustomMeterWeekDay.Thursday; break;
                case 5: customWeekDays = InputCustomMeterWeekDay.Friday; break;
                case 6: customWeekDays = InputCustomMeterWeekDay.Saturday; break;
                case 7: customWeekDays = InputCustomMeterWeekDay.Sunday; break;
                default: customWeekDays = InputCustomMeterWeekDay.Sunday; break;
            }
            return customWeekDays;
        }

        /// <summary>
        /// Splits each of the three words into two bytes. The first word gives the day from its low
        /// byte and the month from its high byte. The second gives the hour and the year offset
        /// from 2000. The third gives the minutes and the seconds.
        /// </summary>
        private DateTime GetDateTime(UInt16 dayMonthRegs, UInt16 yearHourRegs, UInt16 minuteSecRegs)
        {

            DateTime currentDateTime;
            var day = (byte)dayMonthRegs;
            var month = (byte)(dayMonthRegs >> 8);
            var hour = (byte)yearHourRegs;
            var year = (byte)(yearHourRegs >> 8);
            var minutes = (byte)minuteSecRegs;
            var seconds = (byte)(minuteSecRegs >> 8);
            try
            {
                currentDateTime = new DateTime(year + 2000, day, month, hour, seconds, minutes);
            }
            catch (Exception)
            {
                // Any combination that DateTime rejects, such as the zero bytes of an unset entry,
                // raises an exception here. It is replaced by the current local time, so a read
                // never fails because of a bad date.
                currentDateTime = DateTime.Now;
            }
            return currentDateTime;
        }

        #endregion

        #region Write overrides
        /// <summary>
        /// Requires at least 4 entries in CustomList. A null entry leaves its 11 words at 0.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            UInt16[] modbusValues = new UInt16[(4 * 11) + 1];
            UInt16[] temporaryUints;
            Rennetix.ProtocolModBus.ProtocolModBus modbusProtocol = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modbusService = service as ServiceModBusCfg;
            CSectionContentEngineExerciser _value = value as CSectionContentEngineExerciser;
            // Any value that is not a CSectionContentEngineExerciser ends with ERR_MODBUS_WRITE,
            // and nothing is sent to the device.
            if (_value != null)
            {
                modbusValues = new UInt16[(4 * 11) + 1];
                int j = 0;
                // j walks CustomList[0] to CustomList[3] while i steps through the word offsets 0,
                // 11, 22 and 33. This keeps the entry order the same as in the read loop.
                for (var i = 0; i < 4 * 11; i = i + 11)
                {
                    var valueCustom = _value.CustomList[j];
                    if (valueCustom != null)
                    {
                        modbusValues[i] = (UInt16)valueCustom.CustomMode;
                        modbusValues[i + 1] = (UInt16)valueCustom.CustomValidationType;
                        modbusValues[i + 2] = (UInt16)valueCustom.CustomFrequency;
                        // Each date is passed as separate components and packed into three words
                        // by GetThreeWordsValueFromDateTime.
                        temporaryUints = GetThreeWordsValueFromDateTime(valueCustom.CustomStartTime.Day,
                            valueCustom.CustomStartTime.Month, valueCustom.CustomStartTime.Year, valueCustom.CustomStartTime.Hour,
                            valueCustom.CustomStartTime.Minute, valueCustom.CustomStartTime.Second);
                        modbusValues[i + 3] = temporaryUints[0];
                        modbusValues[i + 4] = temporaryUints[1];
                        modbusValues[i + 5] = temporaryUints[2];
                        modbusValues[i + 6] = GetFourthWordCustomWeekDay(valueCustom.CustomStartWeekDay);
                        temporaryUints = GetThreeWordsValueFromDateTime(valueCustom.CustomEndTime.Day,
                            valueCustom.CustomEndTime.Month, valueCustom.CustomEndTime.Year, valueCustom.CustomEndTime.Hour,
                            valueCustom.CustomEndTime.Minute, valueCustom.CustomEndTime.Second);
                        modbusValues[i + 7] = temporaryUints[0];
                        modbusValues[i + 8] = temporaryUints[1];
                        modbusValues[i + 9] = temporaryUints[2];
                        modbusValues[i + 10] = GetFourthWordCustomWeekDay(valueCustom.CustomEndWeekDay);
                    }
                    j++;
                }
                // Word 44 carries the minimum run time, the same position the read side uses.
                modbusValues[(4 * 11)] = (UInt16)_value.MinIdealTimeToRun;
                cmdResult = UnlockRegister(s_dev_name, modbusService, null, protocol);
                // All 45 words go out in a single write starting at m_Address.
                cmdResult = modbusProtocol.Write(s_dev_name, modbusService, this.m_Address, modbusValues);
                // SaveRegister runs only after a successful write; a failed or null write result
                // becomes ERR_MODBUS_WRITE.
                if (cmdResult != null && cmdResult.Success)
                {
                    cmdResult = SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, service.ServiceName, ErrCode.ERR_MODBUS_WRITE);
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, ErrCode.ERR_MODBUS_WRITE);
            }

            return cmdResult;

        }

        /// <summary>
        /// Encodes Monday through Sunday as 1 to 7 in the high byte; for example, Friday gives 5
        /// &lt;&lt; 8 = 0x0500. Any other enum value gives 0.
        /// </summary>
        private UInt16 GetFourthWordCustomWeekDay(InputCustomMeterWeekDay inputCustomMeterWeekDay)
        {
            UInt16 dayofweek = 0;
            switch (inputCustomMeterWeekDay)
            {
                case InputCustomMeterWeekDay.Monday: dayofweek = 1; break;
                case InputCustomMeterWeekDay.Tuesday: dayofweek = 2; break;
                case InputCustomMeterWeekDay.Wednesday: dayofweek = 3; break;
                case InputCustomMeterWeekDay.Thursday: dayofweek = 4; break;
                case InputCustomMeterWeekDay.Friday: dayofweek = 5; break;
                case InputCustomMeterWeekDay.Saturday: dayofweek = 6; break;
                case InputCustomMeterWeekDay.Sunday: dayofweek = 7; break;
                default: dayofweek = 0; break;
            }
            return (UInt16)(dayofweek << 8);
        }

        /// <summary>
        /// Packs the six date parts into three words, each pair as high byte then low byte. For
        /// example, 15 March 2024 10:30:45 gives day and month as 0x0F03, year offset 24 and hour
        /// 10 as 0x180A, and minutes 30 and seconds 45 as 0x1E2D.
        /// </summary>
        private UInt16[] GetThreeWordsValueFromDateTime(int day, int month, int year, int hour, int minutes, int seconds)
        {
            var values = new UInt16[3];

            // The year is kept as its offset from 2000 in one byte, so 2024 becomes 24. Every part
            // is cut to 8 bits.
            var steps = new byte[6] { (byte)day, (byte)month, (byte)(year - 2000), (byte)hour, (byte)minutes, (byte)seconds };

            for (int i = 0; i < 3; ++i)
            {
                UInt16 value = 0;
                if (steps.Length > i * 2 + 1)
                    value = (ushort)((steps[i * 2] << 8) | (steps[i * 2 + 1]));
                else if (steps.Length > i * 2)
                    value = (ushort)(steps[i * 2] << 8);
                values[i] = value;
            }

            return values;
        }

        #endregion



    }
}
