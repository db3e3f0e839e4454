/*
 * Reads a device's circular history area over Modbus and passes it, chunk by chunk, to a subclass
 * that decodes the records into CHistory items. ReadServiceForced first reads the CT/PT block, the
 * integration period, and the write pointer with its time stamp. InitializeAddresses and repeated
 * ReadRecords calls then walk the area backwards from the pointer down to m_Address, wrap to the
 * top, and stop just above the pointer. Words that a subclass cannot finish in one chunk are
 * carried into the next chunk. Subclasses supply the register addresses through the protected
 * properties and the two abstract decoders, and can use EncodeDateTime and GetIntegrationDateTime
 * to build time stamps.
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
    /// <summary>
    /// ReadServiceForced reads at IntegrationPointer, DateTimeAddressPtr and DateTimePtrLen before
    /// any hook runs, so subclasses must set these beforehand. HistoryDataLen is read only after
    /// InitializeHistoryBufferSizeAndStartAddress, so an override of that hook can still set it.
    /// </summary>
    public abstract class DirisValueHistoryOldProducts : DirisValueHistory
    {
        #region Constants
        /// <summary>
        /// Six-word block that GetCTPTRatio consumes: a CT primary and secondary, a flag word, a
        /// two-word PT primary and a PT secondary.
        /// </summary>
        public const ushort NETWORK_INFO_PTR = 513;
        public const ushort NETWORK_INFO_LEN = 6;

        /// <summary>
        /// Upper bound on words per ReadOperation call, matching the Modbus limit of 125 registers
        /// per read request.
        /// </summary>
        public const ushort MAX_NUMBER_OF_WORDS_TO_READ = 125;
        /// <summary>
        /// Attribute names that the constructor looks up on the XML node, without a namespace.
        /// </summary>
        public const string XML_ATTR_ADDRESS = "Address";
        public const string XML_ATTR_ADDRESS_CONFIG = "AddressConfig";

        #endregion

        #region Types/Enumerations 
        /// <summary>
        /// Record classes that GetPowerDataType derives from the top nibble of a record word's high
        /// byte.
        /// </summary>
        public enum DATATYPE
        {
            ActualData,PowerCutDateTime,PowerResumeDateTime, PowerDateTime
        }

        #endregion

        #region fields
        /// <summary>
        /// Used only by EncodeDateTime to log date components that could not form a valid DateTime.
        /// </summary>
        private ILog m_Log = LogManager.GetLogger(typeof(DirisValueHistoryOldProducts));


        /// <summary>
        /// First register of the history area. Chunk reads never go below it, and the read address
        /// wraps to m_Address + HistoryDataLen.
        /// </summary>
        protected ushort m_Address;

        protected ushort m_AddressConfig;
     
        private int m_PointerIndex;
        /// <summary>
        /// gets or sets the integration pointer address.
        /// </summary>
        private ushort m_IntegrationPointer;
        /// <summary>
        /// These give the address and word count of the block that GetDateTimeAndPtrInfo decodes
        /// into the write pointer and its time stamp.
        /// </summary>
        private ushort m_DateTimeAddressPtr;
        private ushort m_DateTimePtrLen;
        /// <summary>
        /// Length in words of the circular area, which sets the wrap address in
        /// InitializeAddresses.
        /// </summary>
        private ushort m_HistoryDataLen;
        /// <summary>
        /// Only the initial length of the carry-over buffer; it is resized after each interpreted
        /// chunk.
        /// </summary>
        private ushort m_NoOfWordsToInterpretData;
        /// <summary>
        /// Words just above the write pointer that the final backward pass stops short of;
        /// SetNoOfWordsToLeave sets it to 3 by default.
        /// </summary>
        private ushort m_NoWordsToLeave;



        #endregion

        #region props
        protected int PoniterIndex
        {
            get { return m_PointerIndex; }
            set { m_PointerIndex = value; }
        }

        protected ushort IntegrationPointer
        {
            get { return m_IntegrationPointer; }
            set { m_IntegrationPointer = value; }
        }

        protected ushort DateTimeAddressPtr
        {
            get { return m_DateTimeAddressPtr; }
            set { m_DateTimeAddressPtr = value; }
        }
        protected ushort DateTimePtrLen
        {
            get { return m_DateTimePtrLen; }
            set { m_DateTimePtrLen = value; }
        }
        protected ushort HistoryDataLen
        {
            get { return m_HistoryDataLen; }
            set { m_HistoryDataLen = value; }
        }
        protected ushort NoOfWordsToInterpretData
        {
            get { return m_NoOfWordsToInterpretData; }
            set { m_NoOfWordsToInterpretData = value; }
        }
        protected ushort NoWordsToLeave
        {
            get { return m_NoWordsToLeave; }
            set { m_NoWordsToLeave = value; }
        }


        #endregion

        #region Abstract Methods
        /// <summary>
        /// Interprets the raw records read from the device and adds them to the history.
        /// </summary>
        protected abstract bool InterpretRecords(ushort[] records, double ctRatio, double ptRatio, int integrationPeriod,
            ref DateTime dateTimeValue, ref ushort noOfWordsForNextRound, ref bool isCompletePeriod);

        /// <summary>
        /// Extracts the current pointer and date time from the buffer read from the device.
        /// </summary>
        protected abstract void GetDateTimeAndPtrInfo(ushort[] dateTimeInfo, out ushort currPointer, out DateTime currDateTime);
        #endregion

        #region constructors
        /// <summary>
        /// A missing or unparsable attribute leaves m_Address or m_AddressConfig at 0, because
        /// ushort.TryParse writes 0 on failure and no error is reported.
        /// </summary>
        protected DirisValueHistoryOldProducts(XElement xml_node_param) :
            base()
        {

            m_serviceValue = new CHistory();
            m_protoValue = new ModBusValueList();

            if (xml_node_param != null)
            {
                XAttribute xml_attr = xml_node_param.Attribute(XNamespace.None + XML_ATTR_ADDRESS);

                if (xml_attr != null)
                {
                    if (!ushort.TryParse(xml_attr.Value, out m_Address))
                    {
                    }
                }
                else
                {
                }



                xml_attr = xml_node_param.Attribute(XNamespace.None + XML_ATTR_ADDRESS_CONFIG);
                if (xml_attr != null)
                {
                    if (!ushort.TryParse(xml_attr.Value, out m_AddressConfig))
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

        #endregion
        #region Private Methods
        /// <summary>
        /// Left empty: history values are produced only inside ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        /// <summary>
        /// Each failed register read returns FONCTIONNEMENT_KO, an unset time stamp returns
        /// PARAMETRES_INCORRECTES, and a false buffer-size hook returns pas_de_traitement. A null
        /// chunk inside the loop is skipped, and the result is still OK with whatever was decoded.
        /// </summary>
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
             ushort[] networkInfo,pointerBuffer,dateTimeBuffer;
            ushort[] unInterpretedBuffer;
            ushort[] interpretedBuffer;
            bool isFirstReading = true;
            bool isCompletePeriod = true;
            bool isLastReading = false;
            double ctRatio = 1;
            double ptRatio = 1;
            int integrationPeriod;
            ushort addrToRead;
            ushort noOfWordsToRead;
            ushort finalAddress;
            ushort currAddr;
            DateTime dateTimeValue;
            bool isHistoryComleted = false;
            ushort noOfWordsForNextRound = 0;

            if(this.CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                GetHistoryParameters(param);

                ProtocolModBus.ProtocolModBus protocolModBus = (ProtocolModBus.ProtocolModBus)Protocol;
                ((CHistory)m_serviceValue).History = new List<IHistoryItem>();
                // The History list is replaced on every call, so items never accumulate across
                // calls.
                networkInfo = protocolModBus.ReadOperation(NETWORK_INFO_PTR, NETWORK_INFO_LEN);
                if (networkInfo != null)
                {
                    GetCTPTRatio(networkInfo, out ctRatio, out ptRatio);

                    pointerBuffer = protocolModBus.ReadOperation(IntegrationPointer, 1);
                    if (pointerBuffer != null)
                    {
                        // This single word is the integration period in seconds, the unit
                        // GetIntegrationDateTime expects.
                        integrationPeriod = (int)new OneWordModBusValue(pointerBuffer[0]).UIntValue;
                        SetNoOfWordsToLeave(integrationPeriod);
                        ushort pointer = 0;
                        dateTimeValue = DEFAULTDATETIME;
                        dateTimeBuffer = protocolModBus.ReadOperation(DateTimeAddressPtr,
                            DateTimePtrLen);
                        if (dateTimeBuffer != null)
                        {
                            //Interpret the Data form the device 
                            GetDateTimeAndPtrInfo(dateTimeBuffer, out pointer, out dateTimeValue);
                            // A time stamp still equal to DEFAULTDATETIME after decoding is
                            // rejected before any history register is read.
                            if(dateTimeValue != DEFAULTDATETIME)
                            {
                                // This hook runs after the pointer is known and before the
                                // addresses are derived, so an override can adjust HistoryDataLen
                                // or m_Address.
                                if(InitializeHistoryBufferSizeAndStartAddress(protocolModBus))
                                {
                                    //Initializing the variables needed to read the history instance
                                    InitializeAddresses(pointer, out noOfWordsToRead, out addrToRead, out currAddr, out finalAddress);
                                    interpretedBuffer = new ushort[NoOfWordsToInterpretData];
                                    do
                                    {
                                        unInterpretedBuffer = ReadRecords(ref noOfWordsToRead, ref addrToRead,
                                        out isLastReading, currAddr, finalAddress, protocolModBus);
                                        if (unInterpretedBuffer != null)
                                        {
                                            //if it is beginning new reading then no need to include the last 2 words from privious 
                                            //reading to the reading
                                            if (!isFirstReading)
                                            {
                                                if (interpretedBuffer != null)
                                                {
                                                    // The previous chunk's leftover words sit at the
                                                    // addresses just above this chunk's last word, or at
                                                    // m_Address when this chunk ends at the wrap
                                                    // address. Appending them keeps the buffer
                                                    // contiguous. Example: leftover word 1175 from chunk
                                                    // 1175..1299 is appended after chunk 1050..1174.
                                                    Array.Resize(ref unInterpretedBuffer, unInterpretedBuffer.Length + interpretedBuffer.Length);
                                                    Array.Copy(interpretedBuffer, 0, unInterpretedBuffer,
                                                        unInterpretedBuffer.Length - interpretedBuffer.Length, interpretedBuffer.Length);
                                                }
                                            }

                                            isHistoryComleted = InterpretRecords(unInterpretedBuffer, ctRatio, ptRatio,
                                            integrationPeriod, ref dateTimeValue, ref noOfWordsForNextRound, ref isCompletePeriod);
                                            // Keeps the first noOfWordsForNextRound words, which
                                            // are the lowest addresses InterpretRecords left
                                            // undecoded, for the next round.
                                            Array.Resize(ref interpretedBuffer, noOfWordsForNextRound);
                                            Array.Copy(unInterpretedBuffer, 0, interpretedBuffer, 0, noOfWordsForNextRound);

                                        }

                                        isFirstReading = false;
                                    }
                                    while ((!isLastReading) && (!isHistoryComleted));
                                    return new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                                }
                                else
                                {
                                    return new CmdResult(s_dev_name, Cfg.ServiceName,
                                        (int)CMD_ERROR.pas_de_traitement, String.Format("Error Unable to dermine History buffer size"));
                                }
                            }
                            else
                            {
                                return new CmdResult(s_dev_name, Cfg.ServiceName,
                                        (int)SERVICE_ERROR.PARAMETRES_INCORRECTES, String.Format("Error Invalid Pointer dateTimeValue"));
                            }                
                        }
                        else return new CmdResult(s_dev_name, Cfg.ServiceName,
                            (int)SERVICE_ERROR.FONCTIONNEMENT_KO, String.Format("Unable to read the data"));
                    }
                    else return new CmdResult(s_dev_name, Cfg.ServiceName,
                            (int)SERVICE_ERROR.FONCTIONNEMENT_KO, String.Format("Unable to read the data"));
                }
                else return new CmdResult(s_dev_name, Cfg.ServiceName,
                            (int)SERVICE_ERROR.FONCTIONNEMENT_KO, String.Format("Unable to read the data"));
            }
            else
            {
                return new CmdResult(s_dev_name, Cfg.ServiceName, (int)CMD_ERROR.pas_de_traitement ,
                    String.Format("Device is not in good configuration, respective module not present"));
            }


        }

        /// <summary>
        /// Thsi method reads the buffer size and start address of the history instance.
        /// This is only for JBus Device and HistoryOldCountis.
        /// </summary>
        /// <param name="protocolModBus">input protocol mod bus to read the buffer</param>
        /// <returns>Whether the buffer size has been identified successfully or not.</returns>
        protected virtual bool InitializeHistoryBufferSizeAndStartAddress(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            return true;
        }

        /// <summary>
        /// Example with m_Address 1000, HistoryDataLen 1202 and pointer 300: finalAddress is 2202,
        /// currAddr is 1300, and the first read is 125 words from 1175. With pointer 40, 40 words
        /// are read from 1000. With pointer 0, addrToRead starts at finalAddress, so reading begins
        /// in the wrapped phase.
        /// </summary>
        protected void InitializeAddresses(ushort pointerP, out ushort noOfWordsToRead, out ushort addrToRead,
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
        /// Performs one read and prepares the next one. Below currAddr it reads downward to
        /// m_Address, then switches addrToRead to finalAddress. From there it reads downward again
        /// until it reaches currAddr + NoWordsToLeave.
        /// </summary>
        protected ushort[] ReadRecords(ref ushort noOfWordsToRead, ref ushort addrToRead, out bool isLastReading,
            ushort currAddr, ushort finalAddress, ProtocolModBus.ProtocolModBus protocolModBus)
        {
            ushort[] unInterpretedBuffer = null;
            isLastReading = false;
            if (addrToRead < currAddr)
            {

                unInterpretedBuffer = protocolModBus.ReadOperation(addrToRead, noOfWordsToRead);
                    
                // The ushort operands are promoted to int, so this difference can go negative
                // instead of wrapping around. Example: 1050 - 125 = 925 < 1000 gives a last chunk
                // of 50 words from 1000.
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

                // In the wrapped phase the stop point is currAddr + NoWordsToLeave. Example: from
                // 2202 with stop 1303, chunks of 125 are read until fewer than 126 words remain
                // above 1303, and the final chunk ends exactly at 1303.
                if ((addrToRead - MAX_NUMBER_OF_WORDS_TO_READ) > (currAddr + NoWordsToLeave))
                    noOfWordsToRead = MAX_NUMBER_OF_WORDS_TO_READ;
                else
                    noOfWordsToRead = (ushort)(addrToRead - (currAddr + NoWordsToLeave));

                addrToRead = (ushort)(addrToRead - noOfWordsToRead);
                // Once addrToRead equals the stop point, the count is 0, so the loop ends after a
                // zero-word read.
                if (noOfWordsToRead == 0)
                    isLastReading = true;

                unInterpretedBuffer = protocolModBus.ReadOperation(addrToRead, noOfWordsToRead);
            }
            return unInterpretedBuffer;
        }


        /// <summary>
        /// Example: 0xF3xx gives high byte 0xF3, which masks to 0xF0 and yields
        /// PowerResumeDateTime. If powerRec2 is 0xF1xx as well, the result is PowerDateTime. A mask
        /// result of 0xE0 yields PowerCutDateTime.
        /// </summary>
        protected static DATATYPE GetPowerDataType(ushort powerRec1,ushort powerRec2)
        {
            DATATYPE OPDataType = DATATYPE.ActualData;
            if (((byte)(powerRec1 >> 8) & 0xf0) == 0xe0)
                OPDataType = DATATYPE.PowerCutDateTime;
            if (((byte)(powerRec1 >> 8) & 0xf0) == 0xf0)
                OPDataType = DATATYPE.PowerResumeDateTime;
            if (((byte)(powerRec1 >> 8) & 0xf0) == 0xf0 && ((byte)(powerRec2 >> 8) & 0xf0) == 0xf0)
                OPDataType = DATATYPE.PowerDateTime;
            return OPDataType;
        }

        /// <summary>
        /// Both ratios stay 1 unless exactly NETWORK_INFO_LEN words arrived.
        /// </summary>
        protected static void GetCTPTRatio(ushort[] networkInfo, out double ctRatio, out double ptRatio)
        {
            ctRatio = 1;
            ptRatio = 1;
            if (networkInfo.Length == NETWORK_INFO_LEN)
            {
                double ctPrimary;
                double ctSecondary;
                double ptPrimary;
                double ptSecondary;

                ctPrimary = new OneWordModBusValue(networkInfo[0]).SingleValue;
                ctSecondary = new OneWordModBusValue(networkInfo[1]).SingleValue;
                // A zero secondary falls back to 1 instead of dividing by zero.
                ctRatio = ctSecondary != 0 ? ctPrimary / ctSecondary : 1;

                // Only a flag word of exactly 1 reads the PT pair; any other value keeps ptRatio
                // at 1.
                bool is3PhNeutral = new OneWordModBusValue(networkInfo[2]).SingleValue == 1 ? true : false;

                if (is3PhNeutral)
                {
                    ptPrimary = new TwoWordsModBusValue(networkInfo[3], networkInfo[4]).DoubleValue;
                    ptSecondary = new OneWordModBusValue(networkInfo[5]).SingleValue;
                    ptRatio = ptSecondary != 0 ? ptPrimary / ptSecondary : 1;

                }
            }
        }

        /// <summary>
        /// The base version ignores the period and always leaves 3 words.
        /// </summary>
        protected virtual void SetNoOfWordsToLeave(int integrationPeriod)
        {
            NoWordsToLeave = 3;
        }

        /// <summary>
        /// The month is the high byte with the bits in powerTypeData removed. Example: firstWord
        /// 0xE30F with mask 0xF0 gives 0xE3 - 0xE0 = month 3 and day 15. The hour and minutes come
        /// from secondWord, and the low byte of thirdWord is added to 2000. Seconds are always 0.
        /// </summary>
        protected virtual DateTime EncodeDateTime(ushort firstWord, ushort secondWord,ushort thirdWord,
            int integrationPeriod, ushort powerTypeData)
        {
            ushort month = 0;
            ushort day = 0;
            ushort hour = 0;
            ushort minutes = 0;
            ushort secs = 0;
            ushort years = 0;

            DateTime dt = DateTime.MinValue;
            try
            {
                month = (ushort)(((byte)(firstWord >> 8)) - (((byte)(firstWord >> 8)) & powerTypeData));
                day = (byte)firstWord;
                hour = (byte)(secondWord >> 8);
                minutes = (byte)secondWord;
                years = (byte)thirdWord;

                //Year will be read from the device.
                dt = new DateTime(years+2000, month, day, hour, minutes, secs);
                dt = GetIntegrationDateTime(dt, integrationPeriod);
            }
            catch(Exception excep)
            {
                // An invalid date leaves dt at DateTime.MinValue. A failure inside the period
                // floor returns the unfloored date.
                m_Log.Error(String.Format("Error in EncodeDateTime. month:{0},day:{1},hour:{2},min:{3},year:{4}. exception: {5}",month,day,hour,minutes,years,excep.Message));
            }
            return dt;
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

            // There are 10,000 ticks per millisecond, so this divisor is the period in seconds
            // expressed in ticks. Subtracting the remainder floors to a multiple of the period
            // counted from tick zero. Example: 900 turns 10:07:30 into 10:00:00. A zero period
            // makes the modulo throw DivideByZeroException.
            long divisor = IntegrationPeriod * 10000 * 1000;

            long remainder = llTic % divisor;

            llTic = llTic - remainder;

            return new DateTime(llTic);
        }

        #endregion

    }
}
