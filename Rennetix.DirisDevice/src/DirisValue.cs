/*
 * Converts raw Modbus register blocks read from Diris devices into service objects: impulse
 * meters, phase angle, cut-off and voltage-event histories, EN50160 events and EN50160 event
 * curves. Each class derives from a device-value base and pairs a protocol value holding registers
 * (m_protoValue) with a service object (m_serviceValue), both set in its constructor.
 * UpdateServiceValue decodes the registers into that service object. Two classes also override
 * ReadServiceForced: the impulse-meter class first checks that at least one counter is enabled,
 * and the EN50160 events class pages through the device's event buffer with writes and reads, then
 * hands the collected records to the cache manager. The curve classes mostly supply register
 * addresses and per-type header offsets to their base classes.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    #region DirisValueImpulseMetersD18
    /// <summary>
    /// Decodes one register block for 20 impulse counters into CMeter entries and keeps only
    /// enabled counters. The block has five consecutive areas: totals at 0-79, partials at 80-159,
    /// enable flags at 160-179, names at 180-579 and units at 580-779. The Update methods hard-code
    /// these start offsets as sums of the size constants below, so changing a size constant means
    /// changing those literals too.
    /// </summary>
    public class DirisValueImpulseMetersD18 : DirisValueMeters
    {
        //=========================================================================
        #region Var
        //Const nb
        private const int SIZE_OF_AN_IMPULSE_VALUE = 0x04;
        private const int SIZE_OF_A_PARTIAL_IMPULSE_VALUE = 0x04;
        /// <summary>
        /// A counter name takes 20 registers and a unit takes 10, with each register holding one
        /// character.
        /// </summary>
        private const int SIZE_OF_COUNTER_NAME = 0x14;
        private const int SIZE_OF_UNIT_NAME = 0x0A;
        private const int SIZE_OF_ENABLE_VALUE = 0x01;
        private const int NB_IMPULSE_COUNTERS = 20;
        /// <summary>
        /// 4×20 + 4×20 + 1×20 + 20×20 + 10×20 = 780, which is where the unit area ends.
        /// </summary>
        private const int NB_REGISTERS_READ = (SIZE_OF_AN_IMPULSE_VALUE * NB_IMPULSE_COUNTERS) + (SIZE_OF_A_PARTIAL_IMPULSE_VALUE * NB_IMPULSE_COUNTERS) + (SIZE_OF_ENABLE_VALUE * NB_IMPULSE_COUNTERS) + (SIZE_OF_COUNTER_NAME * NB_IMPULSE_COUNTERS) + (SIZE_OF_UNIT_NAME * NB_IMPULSE_COUNTERS);

        //Const start addr
        private const UInt16 IMPULSEMETER_STARTADDR = 29856;
        /// <summary>
        /// One enable register per counter, read directly from the device by
        /// CheckTheAvailablityOfThisService.
        /// </summary>
        private const UInt16 IMPULSEMETER_LEN = 20;

        //Get value var
        private int offset;
        /// <summary>
        /// Scratch fields shared by all the Update methods. Each method sets both before its loop,
        /// so no value is carried from one call to the next.
        /// </summary>
        private int nbRegisteredValueToRead;
        #endregion

        //=========================================================================
        #region Update
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // If the register buffer is null, nothing is touched and the meter list from the
            // previous update stays as it was.
            ModBusValue protocolConversionNeedModValue = m_protoValue as ModBusValue;

            if (protocolConversionNeedModValue.ValueAsRegisters != null)
            {
                //Reset all meter values
                (m_serviceValue as CMeters).Meters.Clear();
                // UpdateEnable is the only step that adds meters (20 of them, in counter order),
                // and the later steps index Meters[j], so it must run first. Disabled meters are
                // removed only at the end, so that index j still matches the counter position
                // while every field is being filled.
                UpdateEnable(protocolConversionNeedModValue);
                UpdateTotalValues(protocolConversionNeedModValue);
                UpdatePartialValues(protocolConversionNeedModValue);
                UpdateNames(protocolConversionNeedModValue);
                UpdateUnits(protocolConversionNeedModValue);
                //Remove the meter if is disable
                (m_serviceValue as CMeters).Meters.RemoveAll(delegate (CMeter meter) { return !meter.Enable; });
            }
        }
        /// <summary>
        /// Reads each 64-bit total from four registers, most significant word first. For example,
        /// registers 0, 0, 1, 2 give 1×65536 + 2 = 65538. Each meter also gets the maximum total
        /// value from the base class.
        /// </summary>
        private void UpdateTotalValues(ModBusValue modbus_value)
        {
            //Start of buffer to get
            offset = 0;
            //Set the number of value to read
            nbRegisteredValueToRead = SIZE_OF_AN_IMPULSE_VALUE * NB_IMPULSE_COUNTERS + offset;

            UInt16 reg1 = 0, reg2 = 0, reg3 = 0, reg4 = 0;

            for (int i = offset, j = 0; i < nbRegisteredValueToRead; i += SIZE_OF_AN_IMPULSE_VALUE, j++)
            {
                reg1 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i]);
                reg2 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 1]);
                reg3 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 2]);
                reg4 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 3]);
                (m_serviceValue as CMeters).Meters[j].TotalValue = ((UInt64)(reg1) << 48) + ((UInt64)(reg2) << 32) + ((UInt64)(reg3) << 16) + ((UInt64)(reg4));
                (m_serviceValue as CMeters).Meters[j].MaxTotalValue = GetMaxTotalValue();
            }
        }
        /// <summary>
        /// Reads the partial values in the same four-register, high-word-first format. The loop
        /// runs over the absolute indices 80 up to 160, which gives 20 counters.
        /// </summary>
        private void UpdatePartialValues(ModBusValue modbus_value)
        {
            //Set the number of value to read
            nbRegisteredValueToRead = 160;

            UInt16 reg1 = 0, reg2 = 0, reg3 = 0, reg4 = 0;

            offset = 80;
            for (int i = offset, j = 0; i < nbRegisteredValueToRead; i += SIZE_OF_A_PARTIAL_IMPULSE_VALUE, j++)
            {
                reg1 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i]);
                reg2 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 1]);
                reg3 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 2]);
                reg4 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 3]);
                (m_serviceValue as CMeters).Meters[j].PartialValue = ((UInt64)(reg1) << 48) + ((UInt64)(reg2) << 32) + ((UInt64)(reg3) << 16) + ((UInt64)(reg4));
            }
        }
        /// <summary>
        /// Registers 160-179 hold one enable flag per counter, and any nonzero value counts as
        /// enabled. This step creates the 20 meters that the other steps fill in.
        /// </summary>
        private void UpdateEnable(ModBusValue modbus_value)
        {
            offset = 160;
            //Set the number of value to read
            nbRegisteredValueToRead = 20 + offset;

            for (int i = offset; i < nbRegisteredValueToRead; i ++)
            {
                CMeter newmeter = new CMeter();
                newmeter.Enable = Convert.ToBoolean(modbus_value.ValueAsRegisters[i]);
                (m_serviceValue as CMeters).Meters.Add(newmeter);
            }
        }
        /// <summary>
        /// Units occupy registers 580-779, ten registers per counter. The loop end is the absolute
        /// index 580 + 200.
        /// </summary>
        private void UpdateUnits(ModBusValue modbus_value)
        {
            string unit_name = string.Empty;
            
            offset = 580;

            //Set the number of value to read
            nbRegisteredValueToRead = 200 + offset;

            for (int i = offset, j = 0; i < nbRegisteredValueToRead; i += SIZE_OF_UNIT_NAME, j++)
            {
                unit_name = string.Empty;
                //Convert value to char
                for (int k = 0; k < SIZE_OF_UNIT_NAME; k++)
                {
                    // A zero register is skipped rather than ending the string, so zero padding
                    // anywhere in the field is dropped. For example, registers 'k','W','h',0,…,0
                    // give "kWh".
                    if (modbus_value.ValueAsRegisters[i + k] == 0)
                        continue;

                    unit_name += Convert.ToChar(modbus_value.ValueAsRegisters[i + k]);
                }
                //Set name
                (m_serviceValue as CMeters).Meters[j].Unit = unit_name;
            }
        }
        /// <summary>
        /// Names occupy registers 180-579, twenty registers per counter, built the same way as the
        /// units: each nonzero register becomes one character.
        /// </summary>
        private void UpdateNames(ModBusValue modbus_value)
        {
            //Impulse Meters Names start address
            offset = 180;
            string name;
            //Impulse Meters index:0-19
            int k = 0;

            //Set the number of value to read
            nbRegisteredValueToRead = 400 + offset;

            //Read each value starting from beginning.
            for (int i = offset; i < nbRegisteredValueToRead; i += SIZE_OF_COUNTER_NAME, k++)
            {
                name = string.Empty;
                //Convert value to char
                for (int j = 0; j < SIZE_OF_COUNTER_NAME; j++)
                {
                    if (modbus_value.ValueAsRegisters[i + j] == 0)
                        continue;

                    name += Convert.ToChar(modbus_value.ValueAsRegisters[i + j]);
                }
                //Set name
                (m_serviceValue as CMeters).Meters[k].Name = name;
            }
        }
        #endregion

        //=============================================
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueImpulseMetersD18(XElement xml_node_param)
            : base(xml_node_param)
        {

        }
        #endregion

        //=============================================
        #region Read Methods
        /// <summary>
        /// Applied when a service is read by Socopclf
        /// Previously, we need to check the configuration device before read a value
        /// This method check the device architecture before read
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // Reads only when at least one counter is enabled on the device. Otherwise it returns
            // a failed result with code -1 and does not call the protocol at all.
            ICmdResult result = null;

            //Check if service is allowed to read, device can have some modules not installed that can be impacting the read process
            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
                result = Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
            else
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -1, string.Format("Device is not in good configuration, respective module not present"));

            return result;
        }
        //=========================================================
        /// <summary>
        /// Check the compatibility for this device
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            bool bresult = false;

            UInt16[] impulsemeter_enable;
            // Assumes the protocol is the Modbus one. The check does its own read of 20 enable
            // registers, separate from the main service read.
            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;

            //Read enable registers
            impulsemeter_enable = prot.ReadOperation(IMPULSEMETER_STARTADDR, IMPULSEMETER_LEN);
            //Read registers
            if (impulsemeter_enable != null)
            {
                // Returns true on the first nonzero register. If the read returns null, or every
                // register is zero, the result stays false.
                foreach (UInt16 enable in impulsemeter_enable)
                {
                    if (Convert.ToBoolean(enable))
                    {
                        bresult = true;
                        break;
                    }
                }
            }
            return bresult;
        }
        #endregion
    }
    #endregion

    #region DirisValuePhi
    /// <summary>
    /// Converts a single register given in tenths of a degree. For example, an IntValue of 123
    /// becomes 12.3 degrees.
    /// </summary>
    public class DirisValuePhi : DeviceValue
    {
        //=============================================
        #region Update
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CPhi).Degree = (m_protoValue as OneWordModBusValue).IntValue / 10f;
        }
        #endregion

        //=============================================
        #region Constructor
        public DirisValuePhi()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CPhi();
        }
        #endregion
    }
    #endregion

    #region DirisValueHistoricalOfPPositiv
    public class DirisValueHistoricalOfPPositiv : DeviceValue
    {
        //=============================================
        #region Update
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }
        #endregion

        //=============================================
        #region Constructor
        public DirisValueHistoricalOfPPositiv()
            : base()
        {
            // Pairs a two-word Modbus value with a CHistoricalOfP service object.
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CHistoricalOfP();
        }
        #endregion
    }
    #endregion

    #region DirisValueHistoricalOfCutOff
    public class DirisValueHistoricalOfCutOff : DeviceValue
    {
        /// <summary>
        /// Each cut-off record is six registers: day, month, year, hour, minute and second.
        /// </summary>
        private const int WORDS_SIZE_OF_CUT_OFF_DATE = 6;
        //=============================================
        #region Update
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue value = m_protoValue as ModBusValue;
            // A null buffer leaves the previous list untouched. Otherwise the list is rebuilt from
            // scratch on each update.
            if (value.ValueAsRegisters != null)
            {
                (m_serviceValue as CHistoricalOfCutOffMgr).HistoricalOfCutOff.Clear();
                for (int i = 0; i < value.ValueAsRegisters.Count(); i += WORDS_SIZE_OF_CUT_OFF_DATE)
                {
                    // If the register values do not form a valid date, the DateTime constructor
                    // throws. A trailing record shorter than six registers fails on indexing. In
                    // both cases the record is dropped and decoding moves on to the next one.
                    try
                    {
                        OneWordModBusValue du_D = new OneWordModBusValue(value.ValueAsRegisters[i]);
                        OneWordModBusValue du_M = new OneWordModBusValue(value.ValueAsRegisters[i + 1]);
                        OneWordModBusValue du_Y = new OneWordModBusValue(value.ValueAsRegisters[i + 2]);
                        OneWordModBusValue du_h = new OneWordModBusValue(value.ValueAsRegisters[i + 3]);
                        OneWordModBusValue du_m = new OneWordModBusValue(value.ValueAsRegisters[i + 4]);
                        OneWordModBusValue du_s = new OneWordModBusValue(value.ValueAsRegisters[i + 5]);

                        // The year register holds an offset that is added to 2000.
                        CDateTime dateValue = new CDateTime(new DateTime(du_Y.IntValue + 2000, (int)du_M.IntValue, (int)du_D.IntValue,
                            (int)du_h.IntValue, (int)du_m.IntValue, (int)du_s.IntValue));

                        (m_serviceValue as CHistoricalOfCutOffMgr).HistoricalOfCutOff.Add(dateValue);
                    }
                    catch (Exception ex)
                    {
                    }


                }
            }
        }
        #endregion

        //=============================================
        #region Constructor
        public DirisValueHistoricalOfCutOff()
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CHistoricalOfCutOffMgr(new List<CDateTime>());
        }
        #endregion
    }
    #endregion

    #region DirisValueEN50160EventCurvesUV
    public class DirisValueEN50160EventCurvesUV : DirisValueEN50160EventCurves
    {
        //=============================================
        #region Constructor
        public DirisValueEN50160EventCurvesUV()
            : base()
        {
        }
        #endregion
        //=============================================
        #region Others
        protected override void MapHeader(ushort[] frame, CCurve curve)
        {
            // Keeps the base header mapping, then overwrites Exp with 0 and sets the unit to volts
            // for the voltage curves.
            base.MapHeader(frame, curve);
            curve.Exp = 0;
            curve.Unit = "V";
        }
        #endregion
    }
    #endregion

    #region DirisValueEN50160EventCurvesI
    public class DirisValueEN50160EventCurvesI : DirisValueEN50160EventCurves
    {
        //=============================================
        #region Constructor
        public DirisValueEN50160EventCurvesI()
            : base()
        {
        }
        #endregion
        //=============================================
        #region Others
        protected override void MapHeader(ushort[] frame, CCurve curve)
        {
            // Same as the voltage variant, but the unit is amperes.
            base.MapHeader(frame, curve);
            curve.Exp = 0;
            curve.Unit = "A";
        }
        #endregion
    }
    #endregion

    #region DirisValueEN50160EventCurvesDates
    public class DirisValueEN50160EventCurvesDates : DirisValueEventCurvesDates
    {
        /// <summary>
        /// These values are the same as the begin-date and date-count pointers in
        /// DirisValueEN50160EventCurves.
        /// </summary>
        private static readonly UInt16 BEGIN_DATE_PTR = 0xF8C0;
        private static readonly UInt16 EN50160_CURVE_DATE_COUNT_PTR = 0xF8D0;

        //=============================================
        #region Others
        public override UInt16 BeginDatePtr
        {
            get
            {
                return BEGIN_DATE_PTR;
            }
        }

        public override UInt16 CurvesDatesCountPtr
        {
            get
            {
                return EN50160_CURVE_DATE_COUNT_PTR;
            }
        }
        #endregion
    }
    #endregion

    #region DirisValueEN50160Events
    public class DirisValueEN50160Events : DeviceValue
    {
        /// <summary>
        /// Writing FIRST_DATA_VALUE to this register makes the next read start from the first page
        /// of events. Writing NEXT_DATA_VALUE moves to the following page.
        /// </summary>
        private static readonly UInt16 RESET_READER_PTR = 0xF6C0;
        private static readonly UInt16 FIRST_DATA_VALUE = 0x0001;
        private static readonly UInt16 NEXT_DATA_VALUE = 0xFFFE;
        private static readonly UInt16 EN50160_DATA_PTR = 0xF6D0;
        /// <summary>
        /// One page is 106 registers: an event count, a per-event length, then the event records.
        /// </summary>
        private static readonly UInt16 EN50160_DATA_LEN = 106;
        /// <summary>
        /// Each signed unit of a sliding-reference byte stands for 0.2 percent of the nominal
        /// value.
        /// </summary>
        private static readonly double EN50160_SLIDING_VOLTAGE_REF_FACTOR = 0.2;//EN50160 spec:"+20%" factor(+20:-20)
        private static readonly double EN50160_DELTA_VOLTAGE_REF_FACTOR = 0.5;
        /// <summary>
        /// Sentinels that mark a field as not valid: 127 for signed bytes, 255 for unsigned bytes
        /// and 65535 for 16-bit words. Fields holding a sentinel are not added to the event.
        /// </summary>
        private static readonly SByte NO_VALID_SIGNED_8BITS_VALUE = 127;
        private static readonly byte NO_VALID_UNSIGNED_8BITS_VALUE = 255;
        private static readonly UInt16 NO_VALID_16BITS_VALUE = 65535;

        //=============================================
        #region Update
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Each element of the protocol list is one event's register array, and each becomes
            // one CEN50160_Event wrapped in a history item.
            CEN50160_Events anEN50160 = m_serviceValue as CEN50160_Events;

            // Despite its name, HighOctet is the mask 0xFF and keeps the lower 8 bits. Shifting
            // right by 8 gives the upper byte.
            byte HighOctet = 0xFF;
            sbyte HighOctetSByte;
            byte LowOctet = 0x00;

            double valueSlidingReference;
            double valueDeltaPercent;

            // The history list is replaced on every update, so events do not pile up across reads.
            anEN50160.History = new List<IHistoryItem>();

            foreach (ushort[] event_values in (m_protoValue as ModBusValueList).ValueAsRegisters)
            {
                CEN50160_Event anEvent = new CEN50160_Event();

                // The date comes from the start of the array. The duration is a 32-bit millisecond
                // count starting at word 4.
                anEvent.Date = ModBusVariableConversion.DateConversionTableToValue(event_values);
                anEvent.Duration = TimeSpan.FromMilliseconds(ModBusVariableConversion.UInt32ConversionTableToValue(event_values.Skip(4).ToArray()));
                // Word 6 holds the network type in its low byte and the nature in its high byte.
                // Word 7 holds the hysteresis and threshold in the same way. Word 8 is the
                // classification, taken as a whole word.
                anEvent.NetworkType = (CEN50160_Events.ENETWORK_TYPE)(event_values[6] & HighOctet);
                LowOctet = (byte)(event_values[6] >> 8);
                anEvent.Nature = (CEN50160_Events.ENATURE_TYPE)(LowOctet & HighOctet);
                anEvent.Hysteresis = (ushort)(event_values[7] & HighOctet);
                LowOctet = (byte)(event_values[7] >> 8);
                anEvent.Threshold = (ushort)(LowOctet & HighOctet);
                anEvent.Classification = event_values[8];

                // Persistent-deviation events take no source from word 9. For other natures, word
                // 9's low byte is the end source and its high byte is the start source.
                if (anEvent.Nature == CEN50160_Events.ENATURE_TYPE.EVENT_TYPE_PERSISTENT_DEVIATION)
                {
                    /*Source None*/
                    anEvent.SourceEnd = CEN50160_Events.ESOURCE_TYPE.ESOURCE_NONE;
                    anEvent.SourceStart = CEN50160_Events.ESOURCE_TYPE.ESOURCE_NONE;
                }
                else
                {
                    anEvent.SourceEnd = (CEN50160_Events.ESOURCE_TYPE)(event_values[9] & HighOctet);
                    LowOctet = (byte)(event_values[9] >> 8);
                    anEvent.SourceStart = (CEN50160_Events.ESOURCE_TYPE)(LowOctet & HighOctet);
                }

                // Words 10-15 are three 32-bit nominal references (V, U and I), each assembled
                // from its register pair by Swap.
                anEvent.RefVNominal = TwoWordsModBusValue.Swap(event_values[10], event_values[11]);
                anEvent.RefUNominal = TwoWordsModBusValue.Swap(event_values[12], event_values[13]);
                anEvent.RefINominal = TwoWordsModBusValue.Swap(event_values[14], event_values[15]);

                //Sliding RefV
                if (CalculateSlidingRefVoltageValue((sbyte)(event_values[16] & HighOctet), anEvent.RefVNominal, out valueSlidingReference))
                {
                    anEvent.SlidingRefVValues.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_VP1, valueSlidingReference));
                }

                // Word 16 holds two signed percent bytes: the low byte for VP1 and the high byte
                // for VP2. The byte is masked after shifting, so a high byte of 0xF6 still ends up
                // as -10 once cast back to sbyte.
                HighOctetSByte = (sbyte)(event_values[16] >> 8);
                if (CalculateSlidingRefVoltageValue((sbyte)(HighOctetSByte & HighOctet), anEvent.RefVNominal, out valueSlidingReference))
                {
                    anEvent.SlidingRefVValues.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_VP2, valueSlidingReference));
                }

                //Sliding RefU
                if (CalculateSlidingRefVoltageValue((sbyte)(event_values[17] & HighOctet), anEvent.RefUNominal, out valueSlidingReference))
                {
                    anEvent.SlidingRefUValues.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_VL1, valueSlidingReference));
                }

                // Words 17 and 18 carry the same kind of signed byte pairs, for the VL and UL
                // sources.
                HighOctetSByte = (sbyte)(event_values[17] >> 8);
                if (CalculateSlidingRefVoltageValue((sbyte)(HighOctetSByte & HighOctet), anEvent.RefVNominal, out valueSlidingReference))
                {
                    anEvent.SlidingRefVValues.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_VL2, valueSlidingReference));
                }

                if (CalculateSlidingRefVoltageValue((sbyte)(event_values[18] & HighOctet), anEvent.RefUNominal, out valueSlidingReference))
                {
                    anEvent.SlidingRefUValues.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_UL1, valueSlidingReference));
                }

                HighOctetSByte = (sbyte)(event_values[18] >> 8);
                if (CalculateSlidingRefVoltageValue((sbyte)(HighOctetSByte & HighOctet), anEvent.RefUNominal, out valueSlidingReference))
                {
                    anEvent.SlidingRefUValues.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_UL2, valueSlidingReference));
                }

                //DeltaV
                if (CalculateDeltaPercent((byte)(event_values[19] & HighOctet), out valueDeltaPercent))
                {
                    anEvent.DeltaVPercentage.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_VP1, valueDeltaPercent));
                }

                // Words 19-21 hold unsigned byte pairs in half-percent steps: the low byte for the
                // first source and the high byte for the second.
                LowOctet = (byte)(event_values[19] >> 8);
                if (CalculateDeltaPercent((byte)(LowOctet & HighOctet), out valueDeltaPercent))
                {
                    anEvent.DeltaVPercentage.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_VP2, valueDeltaPercent));
                }

                // DeltaU
                if (CalculateDeltaPercent((byte)(event_values[20] & HighOctet), out valueDeltaPercent))
                {
                    anEvent.DeltaUPercentage.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_VL1, valueDeltaPercent));
                }

                LowOctet = (byte)(event_values[20] >> 8);
                if (CalculateDeltaPercent((byte)(LowOctet & HighOctet), out valueDeltaPercent))
                {
                    anEvent.DeltaVPercentage.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_VL2, valueDeltaPercent));
                }

                if (CalculateDeltaPercent((byte)(event_values[21] & HighOctet), out valueDeltaPercent))
                {
                    anEvent.DeltaUPercentage.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_UL1, valueDeltaPercent));
                }

                LowOctet = (byte)(event_values[21] >> 8);
                if (CalculateDeltaPercent((byte)(LowOctet & HighOctet), out valueDeltaPercent))
                {
                    anEvent.DeltaUPercentage.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, double>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_UL2, valueDeltaPercent));
                }

                // Words 22-25 are current deviations for IL1, IL2, IL3 and IN, stored as raw
                // 16-bit values without scaling.
                if (isAValidDeltaIPercent(event_values[22]))
                {
                    anEvent.DeltaIPercentage.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, UInt16>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_IL1, event_values[22]));
                }

                if (isAValidDeltaIPercent(event_values[23]))
                {
                    anEvent.DeltaIPercentage.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, UInt16>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_IL2, event_values[23]));
                }

                if (isAValidDeltaIPercent(event_values[24]))
                {
                    anEvent.DeltaIPercentage.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, UInt16>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_IL3, event_values[24]));
                }

                if (isAValidDeltaIPercent(event_values[25]))
                {
                    anEvent.DeltaIPercentage.CustomDictItem.Add(new CCustomDictionaryItem<CEN50160_Events.ESOURCE_TYPE, UInt16>(
                        CEN50160_Events.ESOURCE_TYPE.ESOURCE_IN, event_values[25]));
                }

                // The history item takes its timestamp from the event date.
                CHistoValue histoValue = new CHistoValue(anEvent);

                histoValue.HistoryDateTime = anEvent.Date;
                anEN50160.History.Add(histoValue);
            }
        }
        /// <summary>
        /// Turns a signed percent code into an absolute reference value. For example, a value of
        /// -10 with a nominal of 230 gives -10×0.2/100×230 + 230 = 225.4. If the value is 127, the
        /// method returns false and outputs 0.
        /// </summary>
        private bool CalculateSlidingRefVoltageValue(SByte value, int refNominal, out double slidingRefVoltageValue)
        {
            bool rt = false;

            slidingRefVoltageValue = 0.0;

            if (value != NO_VALID_SIGNED_8BITS_VALUE)
            {
                slidingRefVoltageValue = ((double)value * EN50160_SLIDING_VOLTAGE_REF_FACTOR / 100) * (double)refNominal + (double)refNominal;
                rt = true;
            }

            return rt;
        }
        /// <summary>
        /// Scales an unsigned byte by 0.5. For example, 10 gives 5.0 percent. If the value is 255,
        /// the method returns false and outputs 0.
        /// </summary>
        private bool CalculateDeltaPercent(byte value, out double deltaPercent)
        {
            bool rt = false;

            deltaPercent = 0f;

            if (value != NO_VALID_UNSIGNED_8BITS_VALUE)
            {
                deltaPercent = (double)value * EN50160_DELTA_VOLTAGE_REF_FACTOR;
                rt = true;
            }
            return rt;
        }
        /// <summary>
        /// A word is valid unless it equals the 65535 sentinel.
        /// </summary>
        private bool isAValidDeltaIPercent(UInt16 value)
        {
            bool rt = false;

            if (value != NO_VALID_16BITS_VALUE)
            {
                rt = true;
            }
            return rt;
        }
        

        private void CalculationOfDispDipInPercent(CEN50160_Event anevent)
        {
        }
        #endregion

        //=============================================
        #region Constructor
        public DirisValueEN50160Events()
            : base()
        {
            // The protocol value holds a list of register arrays, one per event, which is filled
            // through the cache manager after a forced read.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CEN50160_Events();
        }
        #endregion

        //=============================================
        #region Read Methods
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // Collects events page by page: it resets the reader, reads a page, and writes "next"
            // before each later read. Collection stops when a page reports zero events, when a
            // record with an empty date is found, or when a write or read fails. The cache is
            // updated only when the final result is still successful.
            ICmdResult result;
            UInt16[] values = new UInt16[1];
            UInt16[] EventsData;
            List<UInt16[]> dataValues;
            UInt16 numbersOfEvent = 0;
            UInt16 length = 0;
            bool emptyDateAreFound = false;

            // Rewinds the device's event reader to the first page. If this write fails, its result
            // is returned and nothing is read.
            values[0] = FIRST_DATA_VALUE;
            ProtocolModBus.ProtocolModBus TCP = Protocol as ProtocolModBus.ProtocolModBus;
            result = TCP.Write(s_dev_name, Cfg as ServiceModBusCfg, RESET_READER_PTR, values);

            if (result != null && result.Success)
            {
                dataValues = new List<UInt16[]>();
                do
                {
                    // The length is still 0 on the first pass, so the first page is read right
                    // after the reset without an advance write.
                    if (length > 0)
                    {
                        values[0] = NEXT_DATA_VALUE;
                        result = TCP.Write(s_dev_name, Cfg as ServiceModBusCfg, RESET_READER_PTR, values);//Read next internal value
                        if (result == null || !result.Success) break;
                    }
                    EventsData = TCP.ReadOperation(EN50160_DATA_PTR, EN50160_DATA_LEN);
                    
                    if (EventsData != null)
                    {
                        // Word 0 is the number of events on the page and word 1 is the register
                        // count per event. The records follow from word 2.
                        numbersOfEvent = EventsData[0];
                        length = EventsData[1];
                        for (int i = 0; i < numbersOfEvent && !emptyDateAreFound; i++)
                        {
                            // Record i starts at 2 + i×length. For example, with a length of 34,
                            // records start at words 2, 36 and 70.
                            UInt16[] dataRegs = EventsData.Skip(2 + (i * length)).Take(length).ToArray();
                            // A record whose first four registers are all zero ends the
                            // collection. That record is not kept, and no further pages are
                            // requested.
                            emptyDateAreFound = IsDateEmpty(dataRegs);
                            if (emptyDateAreFound == false)
                            {
                                dataValues.Add(dataRegs);
                            }
                        }
                    }
                    else
                    {
                        // A null read replaces the result with code -4 and stops paging. The
                        // collected records are then not written to the cache.
                        result = new CmdResult(s_dev_name, Cfg.ServiceName, (-4), string.Format("Unable to read the data for slave {0}", TCP.SlaveAddress));
                        break;
                    }
                } while (numbersOfEvent > 0 && !emptyDateAreFound);
                // Pushes the raw register arrays to the cache manager and returns the service
                // value in an OK result.
                if (result != null && result.Success)
                {
                    SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, dataValues);
                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
            }

            return result;
        }

        /// <summary>
        /// Looks only at the first four registers, so a record shorter than four registers would
        /// fail on indexing.
        /// </summary>
        private static bool IsDateEmpty(ushort[] dataRegs)
        {
            return dataRegs[0] == 0 && dataRegs[1] == 0 && dataRegs[2] == 0 && dataRegs[3] == 0;
        }
        #endregion
    }
    #endregion

    #region DirisValueEN50160EventCurves
    /// <summary>
    /// Supplies the EN50160 register pointers and the header offset of the reference value to the
    /// event-curve base class. The constructor is protected, so only subclasses such as the voltage
    /// and current variants are created.
    /// </summary>
    public class DirisValueEN50160EventCurves : DirisValueEventCurves
    {
        private static readonly UInt16 BEGIN_DATE_PTR = 0xF8C0;
        private static readonly UInt16 CURVE_HEADER_PTR = 0xF820;
        private static readonly UInt16 CURVE_PTR = 0xF840;
        private static readonly UInt16 EN50160_CURVE_DATE_COUNT_PTR = 0xF8D0;
        private static readonly UInt16 BEGIN_EVT_CRITERION_PTR = 0xF800;

        //=============================================
        #region Constructor
        protected DirisValueEN50160EventCurves()
            : base()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CEN50160EventCurves();
        }
        #endregion
        //=============================================
        #region Others
        public override UInt16 BeginDatePtr
        {
            get
            {
                return BEGIN_DATE_PTR;
            }
        }

        public override UInt16 CurveHeaderPtr
        {
            get
            {
                return CURVE_HEADER_PTR;
            }
        }

        public override UInt16 CurvePtr
        {
            get
            {
                return CURVE_PTR;
            }
        }

        public override UInt16 CurveDateCountPtr
        {
            get
            {
                return EN50160_CURVE_DATE_COUNT_PTR;
            }
        }

        public override UInt16 BeginEvtCriterionPtr
        {
            get
            {
                return BEGIN_EVT_CRITERION_PTR;
            }
        }

        /// <summary>
        /// Chooses where the 32-bit reference sits in the curve header based on curve type: word 17
        /// for the tension and surtension types, word 13 for CREUX, ECR, INT and CREUX_T, and word
        /// 15 for every other type.
        /// </summary>
        protected override double ComputeRefFromType(CEventCurves.ECURVE_TYPE type, ushort[] regsCurveHdr)
        {
            double refValue;

            if (type == CEventCurves.ECURVE_TYPE.TYPE_TENSION || type == CEventCurves.ECURVE_TYPE.TYPE_SURTENSION 
                || type == CEventCurves.ECURVE_TYPE.TENSION_T || type == CEventCurves.ECURVE_TYPE.SURTENSION_T) 
            {
                refValue = ModBusVariableConversion.UInt32ConversionTableToValue(regsCurveHdr.Skip(17).ToArray());
            }
            else if (type == CEventCurves.ECURVE_TYPE.CREUX || type == CEventCurves.ECURVE_TYPE.ECR || type == CEventCurves.ECURVE_TYPE.INT 
                || type == CEventCurves.ECURVE_TYPE.CREUX_T) 
            {
                refValue = ModBusVariableConversion.UInt32ConversionTableToValue(regsCurveHdr.Skip(13).ToArray());
            }
            else
            {
                refValue = ModBusVariableConversion.UInt32ConversionTableToValue(regsCurveHdr.Skip(15).ToArray());
            }

            return refValue;
        }
        #endregion
    }
    #endregion

    #region DirisValueHistoricalOfVoltageEvents
    /// <summary>
    /// Decodes 14-register voltage-event records: a phase-to-phase type, a two-word value, a
    /// simple-phase type, a two-word value, a two-word duration and six date registers.
    /// </summary>
    public class DirisValueHistoricalOfVoltageEvents : DeviceValue
    {
        private const int WORDS_SIZE_OF_VOLTAGE_EVENTS = 14;

        //=============================================
        #region Update
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue value = m_protoValue as ModBusValue;
            if (value.ValueAsRegisters != null)
            {
                (m_serviceValue as CHistoricalOfVoltageEventsMgr).HistoricalOfVoltageEvents.Clear();
                for (int i = 0; i < value.ValueAsRegisters.Count(); i += WORDS_SIZE_OF_VOLTAGE_EVENTS)
                {
                    CHistoricalOfVoltageEvents voltageEvent = new CHistoricalOfVoltageEvents();
                    voltageEvent.PhaseToPhaseVoltageType = value.ValueAsRegisters[i];
                    // Each two-register pair is combined by TwoWordsModBusValue into one value: a
                    // double for the voltages and an integer for the duration.
                    voltageEvent.PhaseToPhaseVoltageValue = (new TwoWordsModBusValue(value.ValueAsRegisters[i + 1], value.ValueAsRegisters[i + 2])).DoubleValue;
                    voltageEvent.SimplePhaseVoltageType = value.ValueAsRegisters[i + 3];
                    voltageEvent.SimplePhaseVoltageValue = (new TwoWordsModBusValue(value.ValueAsRegisters[i + 4], value.ValueAsRegisters[i + 5])).DoubleValue;
                    voltageEvent.Duration = (new TwoWordsModBusValue(value.ValueAsRegisters[i + 6], value.ValueAsRegisters[i + 7])).IntValue;
                    try
                    {
                        // The date registers are in the order day, month, year offset from 2000,
                        // hour, minute and second.
                        OneWordModBusValue du_D = new OneWordModBusValue(value.ValueAsRegisters[i + 8]);
                        OneWordModBusValue du_M = new OneWordModBusValue(value.ValueAsRegisters[i + 9]);
                        OneWordModBusValue du_Y = new OneWordModBusValue(value.ValueAsRegisters[i + 10]);
                        OneWordModBusValue du_h = new OneWordModBusValue(value.ValueAsRegisters[i + 11]);
                        OneWordModBusValue du_m = new OneWordModBusValue(value.ValueAsRegisters[i + 12]);
                        OneWordModBusValue du_s = new OneWordModBusValue(value.ValueAsRegisters[i + 13]);

                        voltageEvent.Date = new DateTime(du_Y.IntValue + 2000, (int)du_M.IntValue, (int)du_D.IntValue, (int)du_h.IntValue, (int)du_m.IntValue, (int)du_s.IntValue);
                    }
                    catch (Exception ex)
                    {
                        // Unlike the cut-off history, a record with an invalid date is still
                        // added, with its Date set to null.
                        voltageEvent.Date = null;
                    }
                    (m_serviceValue as CHistoricalOfVoltageEventsMgr).HistoricalOfVoltageEvents.Add(voltageEvent);
                }
            }
        }
        #endregion

        //=============================================
        #region Constructor
        public DirisValueHistoricalOfVoltageEvents()
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CHistoricalOfVoltageEventsMgr(new List<CHistoricalOfVoltageEvents>());
        }
        #endregion
    }
    #endregion
}
