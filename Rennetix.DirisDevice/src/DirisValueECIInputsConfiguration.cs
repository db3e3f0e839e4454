/*
 * Reads and writes the configuration of seven metering inputs of an ECI device over Modbus, each
 * input occupying a 27-word register block starting at m_Address. ReadServiceForced fetches the
 * 189 registers in two reads of 108 and 81 words and hands both chunks to ReadForced. ReadForced
 * slices each chunk into 27-word blocks and decodes name, mode, type, timing, weight, unit,
 * currency and custom-meter dates into CSectionContentInputECI items stored in m_serviceValue.
 * WriteServiceForced goes the other way: it unlocks the registers, encodes each input into its own
 * 27-word block, writes it at its offset, then saves. GetInputUnit/SetInputUnit convert unit
 * codes, and GetDateTime/GetThreeWordsValueFromDateTime handle the packed date fields on the read
 * and write paths.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueECIInputsConfiguration : DirisValueECIConfiguration
    {
        /// <summary>
        /// Number of Modbus words in one input's block; every field offset in ReadForced and
        /// WriteServiceForced (0 to 26) is relative to the start of such a block.
        /// </summary>
        private const UInt16 WORDSIZEOFINPUTS = 27;
        /// <summary>
        /// Size of the first read: 4 blocks of 27 words, so the first chunk decodes inputs 1 to 4.
        /// </summary>
        private const UInt16 DATASIZEOFINPUTS1 = 108;
        /// <summary>
        /// Size of the second read, starting at m_Address + 108: 3 blocks of 27 words, giving
        /// inputs 5 to 7; together the two reads cover 189 words.
        /// </summary>
        private const UInt16 DATASIZEOFINPUTS2 = 81; // the rest of registers
        /// <summary>
        /// Prefix of the EnumStringId given to each unit choice, followed by the enum name, e.g.
        /// WATT.
        /// </summary>
        const string InputUnitFunctionstr = "InputUnit_";
        /// <summary>
        /// Sets up an empty Modbus value list and the inputs container that ReadForced later fills
        /// and returns as the service value.
        /// </summary>
        public DirisValueECIInputsConfiguration(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValueList();
            m_serviceValue = new Rennetix.Services.CSectionContentInputsECI();
        }

        /// <summary>
        /// Updates the service value.
        /// </summary>
        /// <param name="cacheParam">The cache param.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// We read protocol value and convert it in service value
        /// we can do a read : we try to read with cache and genuine access
        /// </summary>
        /// <param name="s_dev_name">Name of the s_dev_name.</param>
        /// <param name="param">read parameters</param>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult readResult;
            UInt16[] valueAsRegisters;
            // The protocol is cast directly, so a Protocol that is not ProtocolModBus throws here
            // rather than producing an error result.
            ProtocolModBus.ProtocolModBus protocolModBus = (ProtocolModBus.ProtocolModBus)Protocol;

            //CRITICAL: WE CAN NOT READ ALL VIA SLOW MODE BECAUSE OF BUGS OF ECI DEVICE
            List<UInt16[]> valuesAsRegisters = new List<ushort[]>();
            // The first chunk is read alone; the second read is only attempted when this one
            // returned data.
            valueAsRegisters = protocolModBus.ReadOperation(m_Address, DATASIZEOFINPUTS1);
            {
                if (valueAsRegisters != null)
                {
                    valuesAsRegisters.Add(valueAsRegisters);
                    // The second chunk starts right after the first, at m_Address + 108, and must
                    // also succeed before anything is decoded.
                    valueAsRegisters = protocolModBus.ReadOperation((ushort)(m_Address + DATASIZEOFINPUTS1), DATASIZEOFINPUTS2);
                    if (valueAsRegisters != null)
                    {
                        valuesAsRegisters.Add(valueAsRegisters);
                        // ReadForced receives both chunks in order, so its running input counter
                        // continues across them and the seventh input overall is the block at
                        // offset 54 of the second chunk.
                        readResult = ReadForced(s_dev_name, Cfg, protocolModBus, valuesAsRegisters);

                        return readResult;
                    }
                }
            }

            // Reached when either read returned null; nothing is decoded and the previous service
            // value is left as it was.
            readResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrorCode.ERROR_KO, String.Format("Unable to read the data"));
            return readResult;
        }

        /// <summary>
        /// Decodes a list of register chunks into the inputs list, walking each chunk in 27-word
        /// steps, so each chunk's length should be a multiple of 27, otherwise the last block's
        /// field reads run past the array and throw. If the list is null, the inputs are not
        /// replaced and the current service value is returned with an OK result.
        /// </summary>
        public ICmdResult ReadForced(string s_dev_name, ServiceCfg Cfg, ProtocolModBus.ProtocolModBus protocolModBus, List<UInt16[]> valueAsRegisters)
        {
            var inputs = new List<CSectionContentInputECI>();
            // The JBUS version read here decides below whether each input gets the list of
            // selectable units.
            double version = DirisValueCommonUtilityFunctions.GetJBUSVesrion(Cfg, Protocol);
            if (valueAsRegisters != null)
            {
                // One-based position of the input across all chunks; it is not reset between
                // chunks.
                int i = 1;
                foreach (UInt16[] values in valueAsRegisters)
                {
                    // register is the start of the current block; for a 108-word chunk it takes 0,
                    // 27, 54 and 81.
                    for (int register = 0; register < values.Count(); register += WORDSIZEOFINPUTS)
                    {
                        var input = new CSectionContentInputECI();
                        UInt16[] nameMDBus = new UInt16[5];

                        // Only the seventh input (offset 54 of the second chunk in a normal read)
                        // gets TIMEDIRECTDELEGATION added to its available modes.
                        if (i == 7) //speed Mode is not present = All Available Mode
                            input.AvailableInputMode.Add(new EnumValue { Value = (int)InputMode.TIMEDIRECTDELEGATION, EnumStringId = "InputMode_" + InputMode.TIMEDIRECTDELEGATION.ToString() });

                        // Words 0 to 4 of the block hold the name, converted to text by the shared
                        // five-word helper.
                        Array.Copy(values, register, nameMDBus, 0, 5);
                        input.Name = DirisValueCommonUtilityFunctions.GetStringFromFiveWordsValue(nameMDBus);

                        input.Mode = (InputMode)values[register + 5];
                        input.Type = (InputType)values[register + 6];
                        input.Delay = values[register + 7];

                        // Words 8 and 9 are combined into one value and truncated to int, so any
                        // fractional part is dropped; WriteServiceForced writes the weight back to
                        // the same pair.
                        var weightValue = new TwoWordsModBusValue(values[register + 8], values[register + 9]).DoubleValue;
                        input.Weight = (int)weightValue;

                        // Inputs read from devices below version 2 keep whatever
                        // AvailableInputUnit a new CSectionContentInputECI holds.
                        if (version >= 2)
                        {
                            input.AvailableInputUnit = GetAvailableInputUnitForJBusVersionTwo();
                        }

                        // Word 10 is a device unit code mapped by GetInputUnit; e.g. 4 gives
                        // KILOWATTHOUR, and 9 or any unknown code gives NOT_DEFINED.
                        input.Unit = GetInputUnit(values[register + 10]);
                        input.IntegrationTime = values[register + 11];
                        input.SynchronizationType = (InputSynchronizationType)values[register + 12];
                        input.TimeOnOff = values[register + 13];
                        input.CurrencyConversionEnabled = (InputCurrencyConversionEnabled)values[register + 14];

                        // Words 15 and 16 form the conversion rate the same way as the weight,
                        // also truncated to int.
                        var currencyConvrsionRate = new TwoWordsModBusValue(values[register + 15], values[register + 16]).DoubleValue;
                        input.CurrencyConvrsionRate = (int)currencyConvrsionRate;
                        input.CustomMeterMode = (InputCustomMeterMode)values[register + 17];
                        input.CustomMeterFrequency = (InputCustomMeterFrequency)values[register + 18];
                        // Words 19 to 21 carry the start date and time as six packed bytes;
                        // GetDateTime falls back to the current time if they don't form a valid
                        // date.
                        input.CustomMeterStartDateTime = GetDateTime(values[register + 19], values[register + 20], values[register + 21]);
                        // The weekday sits in the high byte of word 22, so shifting right by 8
                        // gives the code; e.g. 0x0200 becomes 2, which maps to WEDNESDAY.
                        input.CustomMeterStartWeekDay = GetCustomMeterWeekDay((UInt16)(values[register + 22] >> 8));
                        // Words 23 to 26 repeat the same layout for the end date and the end
                        // weekday.
                        input.CustomMeterEndDateTime = GetDateTime(values[register + 23], values[register + 24], values[register + 25]);
                        input.CustomMeterEndWeekDay = GetCustomMeterWeekDay((UInt16)(values[register + 26] >> 8));

                        inputs.Add(input);
                        i++;
                    }
                }
                (m_serviceValue as CSectionContentInputsECI).Inputs = inputs;
            }

            // The result is built from m_serviceValue, the same object on every call, with its
            // Inputs replaced by the freshly decoded list.
            return new CmdResultOK(s_dev_name, Cfg.ServiceName, m_serviceValue);
        }

        /// <summary>
        /// Gets the available input unit.
        /// </summary>
        /// <returns></returns>
        private IList<EnumValue> GetAvailableInputUnitForJBusVersionTwo()
        {
            // Builds a fresh list of all seventeen unit choices on each call, so every input gets
            // its own list; the temporary input object only serves to hold it.
            CSectionContentInputECI input = new CSectionContentInputECI();
            input.AvailableInputUnit = new List<EnumValue>();

            // Value holds the enum's own integer, not the device code; NOT_DEFINED is listed first
            // although its device code is 9 (see SetInputUnit).
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.NOT_DEFINED, EnumStringId = InputUnitFunctionstr + InputUnit.NOT_DEFINED.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.WATT, EnumStringId = InputUnitFunctionstr + InputUnit.WATT.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.VOLTAMPERE, EnumStringId = InputUnitFunctionstr + InputUnit.VOLTAMPERE.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.VOLTAMPERE_REACTIVE, EnumStringId = InputUnitFunctionstr + InputUnit.VOLTAMPERE_REACTIVE.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.VOLTAMPERE_REACTIVE_THD, EnumStringId = InputUnitFunctionstr + InputUnit.VOLTAMPERE_REACTIVE_THD.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.KILOWATTHOUR, EnumStringId = InputUnitFunctionstr + InputUnit.KILOWATTHOUR.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.KILOVOLTAMPEREHOUR, EnumStringId = InputUnitFunctionstr + InputUnit.KILOVOLTAMPEREHOUR.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.KILOVOLTAMPEREHOUR_REACTIVE, EnumStringId = InputUnitFunctionstr + InputUnit.KILOVOLTAMPEREHOUR_REACTIVE.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.RESERVED, EnumStringId = InputUnitFunctionstr + InputUnit.RESERVED.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.KTOE, EnumStringId = InputUnitFunctionstr + InputUnit.KTOE.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.METER_CUBIC, EnumStringId = InputUnitFunctionstr + InputUnit.METER_CUBIC.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.METER_CUBIC_CORRECTED, EnumStringId = InputUnitFunctionstr + InputUnit.METER_CUBIC_CORRECTED.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.KILOMETER_CUBIC, EnumStringId = InputUnitFunctionstr + InputUnit.KILOMETER_CUBIC.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.KILOMETER_CUBIC_CORRECTED, EnumStringId = InputUnitFunctionstr + InputUnit.KILOMETER_CUBIC_CORRECTED.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.JOULE, EnumStringId = InputUnitFunctionstr + InputUnit.JOULE.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.KILOJOULE, EnumStringId = InputUnitFunctionstr + InputUnit.KILOJOULE.ToString() });
            input.AvailableInputUnit.Add(new EnumValue { Value = (int)InputUnit.MEGAJOULE, EnumStringId = InputUnitFunctionstr + InputUnit.MEGAJOULE.ToString() });

            return input.AvailableInputUnit;
        }

        /// <summary>
        /// Maps a device unit code (0 to 16) to InputUnit; code 9 and codes above 16 both yield
        /// NOT_DEFINED, and SetInputUnit maps NOT_DEFINED back to 9, so that unit survives a
        /// read-write round trip.
        /// </summary>
        public static InputUnit GetInputUnit(UInt16 unit)
        {
            InputUnit returnValue = InputUnit.NOT_DEFINED;

            switch (unit)
            {
                case 0:
                    returnValue = InputUnit.WATT;
                    break;
                case 1:
                    returnValue = InputUnit.VOLTAMPERE;
                    break;
                case 2:
                    returnValue = InputUnit.VOLTAMPERE_REACTIVE;
                    break;
                case 3:
                    returnValue = InputUnit.VOLTAMPERE_REACTIVE_THD;
                    break;
                case 4:
                    returnValue = InputUnit.KILOWATTHOUR;
                    break;
                case 5:
                    returnValue = InputUnit.KILOVOLTAMPEREHOUR;
                    break;
                case 6:
                    returnValue = InputUnit.KILOVOLTAMPEREHOUR_REACTIVE;
                    break;
                case 7:
                    returnValue = InputUnit.RESERVED;
                    break;
                case 8:
                    returnValue = InputUnit.KTOE;
                    break;
                case 9:
                    returnValue = InputUnit.NOT_DEFINED;
                    break;
                case 10:
                    returnValue = InputUnit.METER_CUBIC;
                    break;
                case 11:
                    returnValue = InputUnit.METER_CUBIC_CORRECTED;
                    break;
                case 12:
                    returnValue = InputUnit.KILOMETER_CUBIC;
                    break;
                case 13:
                    returnValue = InputUnit.KILOMETER_CUBIC_CORRECTED;
                    break;
                case 14:
                    returnValue = InputUnit.JOULE;
                    break;
                case 15:
                    returnValue = InputUnit.KILOJOULE;
                    break;
                case 16:
                    returnValue = InputUnit.MEGAJOULE;
                    break;
                default:
                    returnValue = InputUnit.NOT_DEFINED;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Maps a weekday code 0 to 6 onto MONDAY to SUNDAY; any other code, such as 7 or 255, is
        /// treated as MONDAY.
        /// </summary>
        private InputCustomMeterWeekDay GetCustomMeterWeekDay(UInt16 weekday)
        {
            InputCustomMeterWeekDay returnValue = InputCustomMeterWeekDay.MONDAY;

            switch (weekday)
            {
                case 0:
                    returnValue = InputCustomMeterWeekDay.MONDAY;
                    break;
                case 1:
                    returnValue = InputCustomMeterWeekDay.TUESDAY;
                    break;
                case 2:
                    returnValue = InputCustomMeterWeekDay.WEDNESDAY;
                    break;
                case 3:
                    returnValue = InputCustomMeterWeekDay.THURSDAY;
                    break;
                case 4:
                    returnValue = InputCustomMeterWeekDay.FRIDAY;
                    break;
                case 5:
                    returnValue = InputCustomMeterWeekDay.SATURDAY;
                    break;
                case 6:
                    returnValue = InputCustomMeterWeekDay.SUNDAY;
                    break;
                default:
                    returnValue = InputCustomMeterWeekDay.MONDAY;
                    break;
            }

            return returnValue;
        }

        private DateTime GetDateTime(UInt16 dayMonthRegs, UInt16 yearHourRegs, UInt16 minuteSecRegs)
        {
            DateTime date;

            // Each of the three registers holds two byte fields, taken from the low byte by
            // truncation and from the high byte by shifting right 8.
            byte day = (byte)(dayMonthRegs);
            byte month = (byte)(dayMonthRegs >> 8);
            byte hour = (byte)(yearHourRegs);
            // The year is stored as an offset from 2000, so a byte of 24 (0x18) becomes 2024; the
            // reachable range is 2000 to 2255.
            byte year = (byte)(yearHourRegs >> 8);
            byte minute = (byte)(minuteSecRegs);
            byte second = (byte)(minuteSecRegs >> 8);

            // A combination the DateTime constructor rejects, for instance from all-zero
            // registers, throws and is replaced by the current local time instead of failing the
            // whole read.
            try
            {
                date = new DateTime(year + 2000, day, month, hour, second, minute);
            }
            catch (Exception)
            {
                date = DateTime.Now;
            }

            return date;
        }

        /// <summary>
        /// Writes the service forced.
        /// </summary>
        /// <param name="s_dev_name">Name of the s_dev.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value.</param>
        /// <param name="protocol">The protocol.</param>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceCfg = service as ServiceModBusCfg;
            CSectionContentInputsECI inputsConfiguration = value as CSectionContentInputsECI;

            if (inputsConfiguration != null)
            {
                UInt16[] values;
                UInt16[] nameMDBus;
                int input = 0;

                // The registers are unlocked before any write; if unlocking fails, its result is
                // returned and nothing is written or saved.
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);

                if (cmdResult != null && cmdResult.Success)
                {
                    int index = 0;
                    // Inputs are written in list order, one Modbus write per input, so input n
                    // lands at m_Address + n × 27; e.g. the fifth input (index 4) goes to
                    // m_Address + 108, the start of the second read chunk.
                    foreach (CSectionContentInputECI inputConfiguration in inputsConfiguration.Inputs)
                    {
                        // input stays 0, so each offset below is simply the field's position
                        // inside this input's own 27-word buffer.
                        input = 0;
                        values = new UInt16[WORDSIZEOFINPUTS];
                        // The name becomes five words at offsets 0 to 4, the positions ReadForced
                        // takes the name from.
                        nameMDBus = DirisValueCommonUtilityFunctions.GetFiveWordsValueFromString(inputConfiguration.Name);

                        for (int i = 0; i < 5; i++)
                        {
                            values[input * WORDSIZEOFINPUTS + i] = nameMDBus[i];
                        }

                        values[input * WORDSIZEOFINPUTS + 5] = (UInt16)inputConfiguration.Mode;
                        values[input * WORDSIZEOFINPUTS + 6] = (UInt16)inputConfiguration.Type;
                        values[input * WORDSIZEOFINPUTS + 7] = (UInt16)inputConfiguration.Delay;

                        // The weight is split into two words for offsets 8 and 9; the same
                        // temporary array variable is reused for every multi-word field.
                        nameMDBus = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(inputConfiguration.Weight);
                        values[input * WORDSIZEOFINPUTS + 8] = nameMDBus[0];
                        values[input * WORDSIZEOFINPUTS + 9] = nameMDBus[1];
                        // SetInputUnit turns the enum back into the device code, e.g. KILOWATTHOUR
                        // into 4.
                        values[input * WORDSIZEOFINPUTS + 10] = SetInputUnit(inputConfiguration.Unit);
                        values[input * WORDSIZEOFINPUTS + 11] = (UInt16)inputConfiguration.IntegrationTime;
                        values[input * WORDSIZEOFINPUTS + 12] = (UInt16)inputConfiguration.SynchronizationType;

                        values[input * WORDSIZEOFINPUTS + 13] = (UInt16)inputConfiguration.TimeOnOff;
                        values[input * WORDSIZEOFINPUTS + 14] = (UInt16)inputConfiguration.CurrencyConversionEnabled;

                        nameMDBus = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(inputConfiguration.CurrencyConvrsionRate);
                        values[input * WORDSIZEOFINPUTS + 15] = nameMDBus[0];
                        values[input * WORDSIZEOFINPUTS + 16] = nameMDBus[1];

                        values[input * WORDSIZEOFINPUTS + 17] = (UInt16)inputConfiguration.CustomMeterMode;
                        values[input * WORDSIZEOFINPUTS + 18] = (UInt16)inputConfiguration.CustomMeterFrequency;

                        // The start date is packed into three words at offsets 19 to 21, two bytes
                        // per word.
                        nameMDBus = GetThreeWordsValueFromDateTime(inputConfiguration.CustomMeterStartDateTime.Day, inputConfiguration.CustomMeterStartDateTime.Month, inputConfiguration.CustomMeterStartDateTime.Year, inputConfiguration.CustomMeterStartDateTime.Hour, inputConfiguration.CustomMeterStartDateTime.Minute, inputConfiguration.CustomMeterStartDateTime.Second);
                        values[input * WORDSIZEOFINPUTS + 19] = nameMDBus[0];
                        values[input * WORDSIZEOFINPUTS + 20] = nameMDBus[1];
                        values[input * WORDSIZEOFINPUTS + 21] = nameMDBus[2];

                        // The weekday goes into the high byte with the low byte zero, matching the
                        // right shift in ReadForced; e.g. 2 becomes 0x0200.
                        values[input * WORDSIZEOFINPUTS + 22] = (UInt16)(((UInt16)inputConfiguration.CustomMeterStartWeekDay) << 8);

                        nameMDBus = GetThreeWordsValueFromDateTime(inputConfiguration.CustomMeterEndDateTime.Day, inputConfiguration.CustomMeterEndDateTime.Month, inputConfiguration.CustomMeterEndDateTime.Year, inputConfiguration.CustomMeterEndDateTime.Hour, inputConfiguration.CustomMeterEndDateTime.Minute, inputConfiguration.CustomMeterEndDateTime.Second);
                        values[input * WORDSIZEOFINPUTS + 23] = nameMDBus[0];
                        values[input * WORDSIZEOFINPUTS + 24] = nameMDBus[1];
                        values[input * WORDSIZEOFINPUTS + 25] = nameMDBus[2];
                        values[input * WORDSIZEOFINPUTS + 26] = (UInt16)(((UInt16)inputConfiguration.CustomMeterEndWeekDay) << 8);

                        // A failed or null result stops the loop, so later inputs are not written
                        // and the save below is skipped; inputs already written stay written.
                        cmdResult = protocolModBus.Write(s_dev_name, serviceCfg, (ushort)(m_Address + index * WORDSIZEOFINPUTS), values);
                        if (cmdResult == null || !cmdResult.Success)
                            break;

                        index++;
                    }

                    // Settings are saved only after the writes, and SaveRegister is skipped when
                    // a write failed.
                    if (cmdResult != null && cmdResult.Success)
                    {
                        cmdResult = SaveRegister(s_dev_name, serviceCfg, value, protocol);
                    }
                }
            }
            else
            {
                // A value that is not a CSectionContentInputsECI is rejected with a format error
                // before the device is touched.
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, (int)ErrorCode.ERROR_FORMAT);
            }

            return cmdResult;
        }

        /// <summary>
        /// Inverse of GetInputUnit: maps each listed unit to its device code 0 to 16, and any other
        /// value to 9, the code read back as NOT_DEFINED.
        /// </summary>
        private ushort SetInputUnit(InputUnit Unit)
        {
            ushort inputUnit;

            switch (Unit)
            {
                case InputUnit.WATT:
                    inputUnit = 0;
                    break;
                case InputUnit.VOLTAMPERE:
                    inputUnit = 1;
                    break;
                case InputUnit.VOLTAMPERE_REACTIVE:
                    inputUnit = 2;
                    break;
                case InputUnit.VOLTAMPERE_REACTIVE_THD:
                    inputUnit = 3;
                    break;
                case InputUnit.KILOWATTHOUR:
                    inputUnit = 4;
                    break;
                case InputUnit.KILOVOLTAMPEREHOUR:
                    inputUnit = 5;
                    break;
                case InputUnit.KILOVOLTAMPEREHOUR_REACTIVE:
                    inputUnit = 6;
                    break;
                case InputUnit.RESERVED:
                    inputUnit = 7;
                    break;
                case InputUnit.KTOE:
                    inputUnit = 8;
                    break;
                case InputUnit.NOT_DEFINED:
                    inputUnit = 9;
                    break;
                case InputUnit.METER_CUBIC:
                    inputUnit = 10;
                    break;
                case InputUnit.METER_CUBIC_CORRECTED:
                    inputUnit = 11;
                    break;
                case InputUnit.KILOMETER_CUBIC:
                    inputUnit = 12;
                    break;
                case InputUnit.KILOMETER_CUBIC_CORRECTED:
                    inputUnit = 13;
                    break;

                case InputUnit.JOULE:
                    inputUnit = 14;
                    break;
                case InputUnit.KILOJOULE:
                    inputUnit = 15;
                    break;
                case InputUnit.MEGAJOULE:
                    inputUnit = 16;
                    break;
                default:
                    inputUnit = 9;
                    break;
            }

            return inputUnit;
        }

        /// <summary>
        /// Packs six date fields into three words, two bytes per word with the first of each pair
        /// in the high byte: day|month, (year − 2000)|hour, minutes|seconds. For 15 March 2024
        /// 10:30:45 this gives 0x0F03, 0x180A and 0x1E2D.
        /// </summary>
        private ushort[] GetThreeWordsValueFromDateTime(int day, int month, int year, int hour, int minutes, int seconds)
        {
            ushort[] threeWordsTable = new ushort[3];
            byte[] fourWordsTable = new byte[6];

            fourWordsTable[0] = (byte)day;
            fourWordsTable[1] = (byte)month;
            // The byte cast wraps years outside 2000 to 2255.
            fourWordsTable[2] = (byte)(year - 2000);
            fourWordsTable[3] = (byte)hour;
            fourWordsTable[4] = (byte)minutes;
            fourWordsTable[5] = (byte)seconds;

            for (int ii = 0; ii < 3; ii++)
            {
                ushort wordVal = 0;

                if (fourWordsTable.Length > ii * 2 + 1)
                    wordVal = (ushort)((fourWordsTable[ii * 2] << 8) | fourWordsTable[ii * 2 + 1]);
                else if (fourWordsTable.Length > ii * 2)
                    wordVal = (ushort)(fourWordsTable[ii * 2] << 8);

                threeWordsTable[ii] = wordVal;
            }

            return threeWordsTable;
        }

    }
}
