/*
 * Reads the energy history of one numbered pulse input over Modbus and decodes it into
 * CHistoryInputMeters items, without using the shared old-products base. GetHistoryParameters
 * picks the input, and CheckTheAvailablityOfThisService confirms that the input is enabled.
 * ReadServiceForced then selects that input's history address, reads the scale and integration
 * period, sizes the area with a version probe, and reads the write pointer and a clock time stamp.
 * InitializeAddresses and ReadRecords walk the circular area backwards in 50-word chunks, and
 * leftover words are carried between chunks. InterpretRecords steps the time stamp back one period
 * per value, re-anchors it on power-cut markers, and uses CurrentYear and CurrentMonth to infer
 * the year of those markers.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using log4net;

namespace Rennetix.DirisDevice
{
    public class DirisValueInputHistoryOldCountisCi : DirisValueHistory
    {
        #region Constants

        public const string XML_ATTR_ADDRESS = "Address";

        /// <summary>
        /// Chunk size for each history read; this class reads at most 50 words per request.
        /// </summary>
        public const ushort MAX_NUMBER_OF_WORDS_TO_READ = 50;
        /// <summary>
        /// Eight-word block: word InputNumber-1 selects the scale, and word 7 selects the
        /// integration period.
        /// </summary>
        public const ushort CONFIG_POINTER = 263;
        public const ushort CONFIG_LEN = 8;
        /// <summary>
        /// Length of the initial carry buffer, and also the lowest record index InterpretRecords
        /// visits.
        /// </summary>
        public const ushort NO_OF_WORDS_TO_INTERPRET_DATA = 1;

        /// <summary>
        /// Probe register whose readability alone decides whether HistoryDataLen is 1202 or 1203.
        /// </summary>
        public const ushort ADD_FOR_VER_CHECK = 5299;
        /// <summary>
        /// Six words, read as day, month, year, hours, minutes and seconds by
        /// GetDateTimeAndPtrInfo.
        /// </summary>
        public const ushort ADD_FOR_DATETIME = 1536;
        /// <summary>
        /// The integration pointer + date time (6 words)
        /// </summary>
        public const ushort DATETIME_LEN = 6;

        /// <summary>
        /// Pulse input configuration
        /// </summary>
        public const ushort ADD_INPUT_CONFIG = 256;
        /// <summary>
        /// One word per input; a value of 1 means the input is configured for this service.
        /// </summary>
        public const ushort INPUT_CONFIG_LEN = 4;

        #endregion

        #region Types/Enumerations 
        /// <summary>
        /// Only two classes exist here: a top nibble of 0xF in the high byte marks a two-word
        /// power-cut time stamp.
        /// </summary>
        public enum DATATYPE
        {
            ActualData, PowerCutDateTime
        }

        #endregion

        #region fields

        /// <summary>
        /// Reset on each read to the entry of m_addressArray for the requested input.
        /// </summary>
        protected ushort m_Address;
        protected ushort m_HistoryDataLen;
        protected ushort m_NoWordsToLeave;

        /// <summary>
        /// Year and month of the time stamp currently being walked. EncodeDateTime uses them to
        /// assign a year to power-cut stamps, which carry only a month.
        /// </summary>
        private int m_currentYear;
        private int m_currentMonth;
        /// <summary>
        /// Period in seconds, set only by GetConfiguration. A configuration code outside 0 to 4
        /// keeps the previous value.
        /// </summary>
        private ushort m_integrationPeriod;
        private double m_scale;
        /// <summary>
        /// One history start address per input, parsed from the '|'-separated Address attribute.
        /// </summary>
        private ushort[] m_addressArray;

        #endregion

        #region props
        protected ushort HistoryDataLen
        {
            get { return m_HistoryDataLen; }
            set { m_HistoryDataLen = value; }
        }

        protected ushort NoWordsToLeave
        {
            get { return m_NoWordsToLeave; }
            set { m_NoWordsToLeave = value; }
        }

        public int CurrentYear
        {
            get
            {
                return m_currentYear;
            }

            set
            {
                m_currentYear = value;
            }
        }

        public int CurrentMonth
        {
            get
            {
                return m_currentMonth;
            }

            set
            {
                m_currentMonth = value;
            }
        }
        public ushort IntegrationPeriod
        {
            get
            {
                return this.m_integrationPeriod;
            }

            set
            {
                this.m_integrationPeriod = value;
            }
        }

        public double Scale
        {
            get
            {
                return this.m_scale;
            }

            set
            {
                this.m_scale = value;
            }
        }

        /// <summary>
        /// number of the input to be used
        /// </summary>
        protected int InputNumber { get; set; }

        /// <summary>
        /// represents whether the requested input measurement is available or not
        /// </summary>
        protected bool CurrentInputAvailable { get; set; }
        /// <summary>
        /// Set when a power-cut stamp fails to decode. While it is set, no values are added until a
        /// later stamp decodes, and it persists across chunks.
        /// </summary>
        protected bool IsProbInDateTime { get; set; }
        #endregion

        private ILog m_Log = LogManager.GetLogger(typeof(DirisValueInputHistoryOldCountisCi));

        #region constructors

        /// <summary>
        /// ushort.Parse throws on any non-numeric entry in the list. A missing attribute is only
        /// logged and leaves m_addressArray unset.
        /// </summary>
        public DirisValueInputHistoryOldCountisCi(XElement xml_node_param) :
            base()
        {
            m_serviceValue = new CHistory();
            m_protoValue = new ModBusValueList();
            InputNumber = 1;
            NoWordsToLeave = 3;
            if (xml_node_param != null)
            {
                XAttribute xml_attr = xml_node_param.Attribute(XNamespace.None + XML_ATTR_ADDRESS);

                if (xml_attr != null)
                {
                    string[] addressArray = xml_attr.Value.Split('|');
                    m_addressArray = addressArray.Select(x => ushort.Parse(x)).ToArray();

                }
                else
                {
                    m_Log.Error(String.Format("Error in parameter {0} for service InputHistory", xml_node_param));
                }
            }
            else
            {
            }
        }

        #endregion

        #region Public Methods

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        /// <summary>
        /// Reads the history from the device using the number of the input, the timestam and the. 
        /// </summary>
        /// <param name="s_dev_name">name of the device</param>
        /// <param name="param">history param containing the timestamp , the input number and the integration period.</param>
        /// <returns>command result</returns>
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            ushort[] noOfwords;
            ushort[] unInterpretedBuffer;
            ushort[] interpretedBuffer;
            bool isFirstReading = true;
            bool isCompletePeriod = true;
            bool noError = false;
            bool isLastReading = false;
            double ctRatio = 1;
            double ptRatio = 1;
            ushort addrToRead;
            ushort noOfWordsToRead;
            ushort finalAddress;
            ushort currAddr;
            DateTime dateTimeValue;
            bool isHistoryComleted = false;
            ushort noOfWordsForNextRound = 0;
            // InputNumber is reset to 1 before GetHistoryParameters, so a parameter object of
            // another type reads input 1. The availability check then indexes the input-config
            // words with it, which is why this order matters.
            InputNumber = 1;
            CurrentInputAvailable = false;
            GetHistoryParameters(param);
            if (CheckTheAvailablityOfThisService(Cfg, Protocol) && CurrentInputAvailable)
            {

                // InputNumber is 1-based, and the upper bound is the number of addresses given in
                // the XML.
                if (InputNumber >= 1 && InputNumber <= m_addressArray.Length)
                {
                    m_Address = m_addressArray[(InputNumber - 1)];


                    ProtocolModBus.ProtocolModBus protocolModBus = (ProtocolModBus.ProtocolModBus)Protocol;


                    ((CHistory)m_serviceValue).History = new List<IHistoryItem>();


                    noOfwords = protocolModBus.ReadOperation(CONFIG_POINTER, CONFIG_LEN);


                    if (noOfwords != null)
                    {
                        // GetConfiguration must run before the time stamp is decoded, because the
                        // time stamp is floored to IntegrationPeriod.
                        GetConfiguration(noOfwords);
                        GetHistoryDataLen(protocolModBus);


                        ushort pointer = 0;
                        dateTimeValue = DEFAULTDATETIME;
                        // The write pointer sits in the register just below each input's history
                        // area.
                        ushort[] pointerBuffer = protocolModBus.ReadOperation((ushort)(m_Address - 1), 1);
                        if (pointerBuffer != null)
                        {
                            ushort[] dateTimeBuffer = protocolModBus.ReadOperation(ADD_FOR_DATETIME, DATETIME_LEN);
                            if (dateTimeBuffer != null)
                            {
                                //Interpret the Data form the device 
                                GetDateTimeAndPtrInfo(pointerBuffer, dateTimeBuffer, out pointer, out dateTimeValue);
                                //Initializing the variables needed to read the history instance
                                InitializeAddresses(pointer, out noOfWordsToRead, out addrToRead, out currAddr, out finalAddress);

                                interpretedBuffer = new ushort[NO_OF_WORDS_TO_INTERPRET_DATA];
                                do
                                {


                                    // Same address walk as the base class, with 50-word chunks.
                                    unInterpretedBuffer = ReadRecords(ref noOfWordsToRead, ref addrToRead, out isLastReading, currAddr, finalAddress,
                                        protocolModBus);


                                    if (unInterpretedBuffer != null)
                                    {
                                        //if it is beginning new reading then no need to include the last 2 words from privious 
                                        //reading to the reading
                                        if (!isFirstReading)
                                        {
                                            if (interpretedBuffer != null)
                                            {
                                                // Leftover words belong directly above this chunk's
                                                // last address, so they are appended at the end to
                                                // keep records and two-word stamps whole.
                                                Array.Resize(ref unInterpretedBuffer, unInterpretedBuffer.Length + interpretedBuffer.Length);
                                                Array.Copy(interpretedBuffer, 0, unInterpretedBuffer,
                                                    unInterpretedBuffer.Length - interpretedBuffer.Length, interpretedBuffer.Length);
                                            }
                                        }

                                        isHistoryComleted = InterpretRecords(unInterpretedBuffer, ctRatio, ptRatio, IntegrationPeriod,
                                        ref dateTimeValue, ref noOfWordsForNextRound, ref isCompletePeriod);
                                        // The first noOfWordsForNextRound words were not consumed
                                        // and go into the next round; 0 or 1 words are typical
                                        // here.
                                        Array.Resize(ref interpretedBuffer, noOfWordsForNextRound);
                                        Array.Copy(unInterpretedBuffer, 0, interpretedBuffer, 0, noOfWordsForNextRound);
                                    }
                                    else if (!isLastReading)
                                        break;

                                    isFirstReading = false;
                                }
                                while ((!isLastReading) && (!isHistoryComleted));

                                // A null chunk other than the final zero-word read is treated as a
                                // failure.
                                noError = (unInterpretedBuffer != null) || isLastReading;
                            }
                        }
                    }

                    if (!noError)
                        return new CmdResult(s_dev_name, Cfg.ServiceName, (int)SERVICE_ERROR.FONCTIONNEMENT_KO,
                            String.Format("Unable to read the data for slave {0}", protocolModBus.SlaveAddress));

                    else return new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    return new CmdResult(s_dev_name, Cfg.ServiceName,
                        (int)CMD_ERROR.pas_de_traitement, String.Format("Invalid input number " + InputNumber));
                }

            }
            else
            {
                return new CmdResult(s_dev_name, Cfg.ServiceName,
                    (int)CMD_ERROR.pas_de_traitement, String.Format("Device is not in good configuration, Input {0} is not configured for Energy", InputNumber), ServiceValue);
            }

        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Both the scale and the period come from one configuration read. A scale code outside 0
        /// to 5 gives a scale of 1.
        /// </summary>
        private void GetConfiguration(ushort[] config)
        {
            switch (config[InputNumber - 1])
            {
                case 0:
                    Scale = 10;
                    break;
                case 1:
                    Scale = 100;
                    break;
                case 2:
                    Scale = 1000;
                    break;
                case 3:
                    Scale = 10000;
                    break;
                case 4:
                    Scale = 100000;
                    break;
                case 5:
                    Scale = 1000000;
                    break;
                default:
                    Scale = 1;
                    break;

            }


            switch (config[7])
            {
                case 0:
                    IntegrationPeriod = 480;
                    break;
                case 1:
                    IntegrationPeriod = 600;
                    break;
                case 2:
                    IntegrationPeriod = 900;
                    break;
                case 3:
                    IntegrationPeriod = 1200;
                    break;
                case 4:
                    IntegrationPeriod = 1800;
                    break;

            }

        }


        /// <summary>
        /// The probe uses the no-retry read, so an unreadable register costs a single attempt and
        /// selects the 1202-word layout.
        /// </summary>
        private void GetHistoryDataLen(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            ushort[] noOfwords = null;

            noOfwords = protocolModBus.ReadOperationNoRetryInIOException(ADD_FOR_VER_CHECK, 0x01);

            if (noOfwords == null)
                HistoryDataLen = 1202;
            else
                HistoryDataLen = 1203;
        }

        /// <summary>
        /// Example: m_Address 4000, HistoryDataLen 1202, pointer 130 gives a first read of 50 words
        /// from 4080, a currAddr of 4130, and a wrap address of 5202.
        /// </summary>
        private void InitializeAddresses(ushort pointerP, out ushort noOfWordsToRead, out ushort addrToRead,
            out ushort currAddr, out ushort finalAddress)
        {
            finalAddress = (ushort)(m_Address + HistoryDataLen);
            addrToRead = m_Address;
            currAddr = (ushort)(m_Address + pointerP);

            if (pointerP >= MAX_NUMBER_OF_WORDS_TO_READ)
            {
                addrToRead = (ushort)(addrToRead + pointerP - MAX_NUMBER_OF_WORDS_TO_READ);
                noOfWordsToRead = MAX_NUMBER_OF_WORDS_TO_READ;
            }
            else
            {
                noOfWordsToRead = pointerP;
                if (pointerP == 0)
                    addrToRead = finalAddress;
            }

        }

        /// <summary>
        /// Reads downward from the pointer to m_Address, then from the wrap address down to
        /// currAddr + NoWordsToLeave. The int-promoted subtraction lets the comparison go negative,
        /// and a final zero-word read sets isLastReading.
        /// </summary>
        private ushort[] ReadRecords(ref ushort noOfWordsToRead, ref ushort addrToRead, out bool isLastReading,
            ushort currAddr, ushort finalAddress, ProtocolModBus.ProtocolModBus protocolModBus)
        {
            ushort[] unInterpretedBuffer = null;
            isLastReading = false;
            if (addrToRead < currAddr)
            {

                unInterpretedBuffer = protocolModBus.ReadOperation(addrToRead, noOfWordsToRead);

                if ((addrToRead - MAX_NUMBER_OF_WORDS_TO_READ) >= m_Address)
                    noOfWordsToRead = MAX_NUMBER_OF_WORDS_TO_READ;
                else
                    noOfWordsToRead = (ushort)(addrToRead - m_Address);


                if (noOfWordsToRead != 0)
                    addrToRead = (ushort)(addrToRead - noOfWordsToRead);
                else
                    addrToRead = finalAddress;
            }
            else
            {

                if ((addrToRead - MAX_NUMBER_OF_WORDS_TO_READ) > (currAddr + NoWordsToLeave))
                    noOfWordsToRead = MAX_NUMBER_OF_WORDS_TO_READ;
                else
                    noOfWordsToRead = (ushort)(addrToRead - (currAddr + NoWordsToLeave));

                addrToRead = (ushort)(addrToRead - noOfWordsToRead);
                if (noOfWordsToRead == 0)
                    isLastReading = true;

                unInterpretedBuffer = protocolModBus.ReadOperation(addrToRead, noOfWordsToRead);
            }
            return unInterpretedBuffer;
        }


        /// <summary>
        /// Example: 0xF5xx has high byte 0xF5, which masks to 0xF0, so the word opens a power-cut
        /// stamp. Anything else is treated as a data value.
        /// </summary>
        protected static DATATYPE GetPowerDataType(ushort powerRec1)
        {
            DATATYPE OPDataType = DATATYPE.ActualData;
            if (((byte)(powerRec1 >> 8) & 0xf0) == 0xf0)
                OPDataType = DATATYPE.PowerCutDateTime;
            return OPDataType;
        }

        /// <summary>
        /// Only a one-word pointer buffer is decoded. Otherwise the pointer stays 0 and the time
        /// stamp stays DEFAULTDATETIME.
        /// </summary>
        private void GetDateTimeAndPtrInfo(ushort[] dateTimePtr, ushort[] dateTime, out ushort currPointer, out DateTime currDateTime)
        {
            currPointer = 0;
            currDateTime = DEFAULTDATETIME;
            if (dateTimePtr.Length == 1)
            {
                currPointer = dateTimePtr[0];
                DateTime dt;
                try
                {
                    int day = dateTime[0];
                    int month = dateTime[1];
                    int year = dateTime[2];
                    int hours = dateTime[3];
                    int minutes = dateTime[4];
                    int secs = dateTime[5];

                    // Only the last two digits of the year are used. Example: a year word of 2024
                    // or 24 both give 2024.
                    dt = new DateTime((year % 100) + 2000, month, day, hours, minutes, secs);
                }
                catch (Exception)
                {
                    // An unreadable device clock falls back to the host's current local time.
                    dt = DateTime.Now;
                }
                // CurrentYear and CurrentMonth are seeded from the floored stamp, so
                // EncodeDateTime can infer years while walking backwards.
                currDateTime = GetIntegrationDateTime(dt, IntegrationPeriod);

                CurrentYear = currDateTime.Year;
                CurrentMonth = currDateTime.Month;
            }
        }



        /// <summary>
        /// Walks the buffer from its last word towards index 1, newest value first. Each data word
        /// is one period, and two words whose first word has top nibble 0xF form a power-cut stamp
        /// that resets the running time. It returns true once the time stamp falls before
        /// StartDateTime. Through noOfWordsForNextRound it reports how many leading words were left
        /// for the next chunk.
        /// </summary>
        private bool InterpretRecords(ushort[] records, double ctRatio, double ptRatio,
            int integrationPeriod, ref DateTime dateTimeValue, ref ushort noOfWordsForNextRound, ref bool isCompletePeriod)
        {
            DATATYPE dataType;

            CHistoryInputMeters hist;
            CMeterValue meterValue;
            double meterValueDouble;
            int pos;
            bool isDateRangeOver = false;
            bool isHistoryCompleted = false;

            // i is moved inside the loop: by 1 for a value and by 2 for a stamp. Fewer than two
            // words skips the loop and leaves noOfWordsForNextRound unchanged.
            for (int i = records.Length - 1; i >= NO_OF_WORDS_TO_INTERPRET_DATA; )
            {
                dataType = GetPowerDataType(records[i - 1]);
                isDateRangeOver = IsDateTimeInRange(dateTimeValue);

                // This is computed before the current word is handled, so the first word older
                // than StartDateTime is still processed, and the loop breaks afterwards.
                isHistoryCompleted = (dateTimeValue < StartDateTime);


                switch (dataType)
                {
                    case DATATYPE.ActualData:
                        {
                            if (isDateRangeOver)
                            {
                                if (!IsProbInDateTime)
                                {
                                    hist = new CHistoryInputMeters();
                                    hist.HistoryDateTime = dateTimeValue;
                                    // Example: a raw value of 12, Scale 10 and a period of 900
                                    // give 900/60 = 15 by integer division, then 12*60*10/15 = 480
                                    // Wh.
                                    meterValueDouble =
                                        records[i] * 60 * this.Scale / (integrationPeriod / 60);
                                    meterValue = new CMeterValue();
                                    meterValue.MeterType = UNIT_TYPE.ENERGIE_WH;
                                    meterValue.MeterValue = meterValueDouble;
                                    hist.MeterValue = meterValue;
                                    hist.IsCompletePeriod = isCompletePeriod;
                                    ((CHistory)m_serviceValue).History.Add(hist);
                                }
                            }
                            // Each value moves the time one period back. CurrentYear and
                            // CurrentMonth follow it so that later stamps get the right year.
                            dateTimeValue = dateTimeValue.AddSeconds(-integrationPeriod);
                            CurrentYear = dateTimeValue.Year;
                            CurrentMonth = dateTimeValue.Month;
                            isCompletePeriod = true;
                            i--;
                        }
                        break;
                    case DATATYPE.PowerCutDateTime:
                        {
                            try
                            {
                                IsProbInDateTime = false;
                                // This is a two-word stamp; the 0xF0 mask strips the marker nibble
                                // so the month remains.
                                dateTimeValue = EncodeDateTime(records[i - 1], records[i], integrationPeriod, 0xf0);
                            }
                            catch (Exception)
                            {
                                IsProbInDateTime = true;
                            }

                            if (IsProbInDateTime)
                            {
                                i = i - 2;
                            }
                            else
                            {
                                i = i - 2;
                                CurrentMonth = dateTimeValue.Month;
                                // The item added last is the oldest so far, so it is the period
                                // right after this power cut, and it is flagged as incomplete.
                                pos = ((CHistory)m_serviceValue).History.Count;
                                if (((CHistory)m_serviceValue).History.Count >= 1)
                                    ((CHistoryInputMeters)((CHistory)m_serviceValue).History[pos - 1]).IsCompletePeriod = false;
                            }
                        }
                        break;
                }
                // Words 0..i have not been consumed. Example: 50 data words end with i = 0, which
                // carries 1 word. A stamp consumed at i = 1 leaves i = -1, which carries nothing.
                noOfWordsForNextRound = (ushort)(i + 1);
                if (isHistoryCompleted)
                {
                    break;
                }
            }
            return isHistoryCompleted;
        }

        /// <summary>
        /// The stamp has no year, so CurrentYear is used. A month later than CurrentMonth means the
        /// walk has crossed back into the previous year. Example: CurrentMonth 2 of 2024 and month
        /// 11 give 2023. The decrement persists, and an invalid date throws to the caller.
        /// </summary>
        protected virtual DateTime EncodeDateTime(ushort firstWord, ushort secondWord, int integrationPeriod, ushort powerTypeData)
        {
            ushort month;
            ushort day;
            ushort hour = 0;
            ushort minutes = 0;
            ushort secs = 0;

            month = (ushort)((((byte)(firstWord >> 8)) - (((byte)(firstWord >> 8)) & powerTypeData)));
            day = (byte)firstWord;
            hour = (byte)(secondWord >> 8);
            minutes = (byte)secondWord;
            if (month > CurrentMonth)
                CurrentYear--;

            DateTime dt = new DateTime(CurrentYear, month, day, hour, minutes, secs);
            dt = GetIntegrationDateTime(dt, integrationPeriod);
            return dt;
        }

        #endregion

        /// <summary>
        /// Gets the history parameters from the param.
        /// </summary>
        /// <param name="histParam">Input Parameters.</param>
        public override void GetHistoryParameters(Object histParam)
        {
            // Base parameters are applied first. InputNumber is overwritten only for a
            // CInputMeterValuesHistoryParam.
            base.GetHistoryParameters(histParam);
            CInputMeterValuesHistoryParam hist = histParam as CInputMeterValuesHistoryParam;
            if (hist != null)
            {
                InputNumber = hist.InputNumber;
            }
        }

        /// <summary>
        /// returns the datetime of the specified integration period
        /// </summary>
        /// <param name="dt">Datetime</param>
        /// <param name="IntegrationPeriod">Period</param>
        /// <returns>Datetime in integration  integration</returns>
        protected static DateTime GetIntegrationDateTime(DateTime dt, long IntegrationPeriod)
        {
            long llTic = dt.Ticks;

            // The divisor is the period in seconds converted to ticks, so a period of 900 floors
            // 10:07:30 to 10:00:00. A zero period throws DivideByZeroException.
            long divisor = IntegrationPeriod * 10000 * 1000;

            long remainder = llTic % divisor;

            llTic = llTic - remainder;

            return new DateTime(llTic);
        }

        /// <summary>
        /// This method checks whether the energy options counter is present and also this also reads the input number Nth 
        /// configuration whether it is configured for energy 
        /// </summary>
        /// <param name="protocol"> protocol</param>
        /// <returns>true if counter is present</returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            bool flag = false;
            ProtocolModBus.ProtocolModBus modbusProto = (ProtocolModBus.ProtocolModBus)protocol;
            ushort[] statusBuff = null;


            statusBuff = modbusProto.ReadOperation(ADD_INPUT_CONFIG, INPUT_CONFIG_LEN);

            if (statusBuff != null)
            {

                // This reads the config word of the currently selected input, so InputNumber must
                // already be set.
                CurrentInputAvailable = statusBuff[InputNumber - 1] == 1;
                // The service counts as present if any input word equals 1, even when the
                // requested input is not enabled; ReadServiceForced checks both.
                flag = statusBuff.Any(p => p == 1);
            }
            return flag;
        }
    }

}
