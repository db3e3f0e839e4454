/*
 * Maps the AFD configuration block between Modbus holding registers and a CSectionContentAFD
 * object. ReadServiceForced reads the configured register range starting at m_Address and copies
 * it word by word into the cached service value, combining four register pairs into single values.
 * WriteServiceForced packs a CSectionContentAFD into a fixed 56-word buffer with the same index
 * layout and sends it in one write at m_Address. Both methods share this register map, so an index
 * changed in one must be changed in the other. UpdateServiceValue does nothing, so the cached
 * value changes only through a read.
 */
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class for the device value that holds the AFD configuration
    /// </summary>
    public class DirisValueAFDConfigurationResysAFD : DirisValueDirisMeterG50Configuration
    {
        #region Constructors
        /// <summary>
        /// Constructor that initialize the member variables based on the arguments passed
        /// </summary>
        /// <param name="xml_node_param">Xml Node having the start address and devicevalue length</param>
        public DirisValueAFDConfigurationResysAFD(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            // ReadServiceForced casts m_serviceValue to CSectionContentAFD and fills it in place,
            // so this field must keep that type; any other type would make cv null and the first
            // field assignment throw.
            m_serviceValue = new CSectionContentAFD();
        }
        #endregion End of Constructors

        #region Public Methods
        /// <summary>
        /// 此方法是无操作方法
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        /// <summary>
        /// 具体的读取
        /// 
        /// 读取配置
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret_val;
            // Protocol must be a ProtocolModBus; otherwise the as-cast yields null and the
            // ReadOperation call below throws a NullReferenceException.
            ProtocolModBus.ProtocolModBus pv = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentAFD cv = m_serviceValue as CSectionContentAFD;
            // Reads m_Length words starting at m_Address. The mapping below indexes up to 55, so
            // the configured length must be at least 56 words or an IndexOutOfRangeException is
            // thrown; any extra words are ignored.
            ushort[] data_buffer = pv.ReadOperation(this.m_Address, this.m_Length);

            // A null buffer means the read failed; no field is touched and the cached content
            // keeps its previous values.
            if (data_buffer != null)
            {
                // Indexes 0 to 15 hold single-register values copied as they are, each word
                // landing in the field at the same index the write path uses.
                cv.L2Algo1D1DetectionThresholdPoint1 = data_buffer[0];
                cv.L2Algo1D1CurrentPoint1 = data_buffer[1];
                cv.L2Algo1D1DetectionThresholdPoint2 = data_buffer[2];
                cv.L2Algo1D1CurrentPoint2 = data_buffer[3];
                cv.L2Algo1D2DetectionThresholdPoint1 = data_buffer[4];
                cv.L2Algo1D2CurrentPoint1 = data_buffer[5];
                cv.L2Algo1D2DetectionThresholdPoint2 = data_buffer[6];
                cv.L2Algo1D2CurrentPoint2 = data_buffer[7];
                cv.L2Algo1MinValueInhibitionThreshold = data_buffer[8];
                cv.L2Algo1MinValueInhibitionBufferNumber = data_buffer[9];
                cv.L2Algo1MinValueAfterMaxInhibitionThreshold = data_buffer[10];
                cv.L2Algo2AlgorithmMultiplierCoefficient = data_buffer[11];
                cv.L2Algo2AlgorithmCheckedBufferNumber = data_buffer[12];
                cv.L2Algo2AlgorithmUpperBufferNumber = data_buffer[13];
                cv.L2Algo2AlgorithmModeNormalMaxThreshold = data_buffer[14];
                cv.L2Algo2VarMinValue = data_buffer[15];
                // Words 16 and 17 form one two-register value that Swap combines. The write path
                // splits the value back into the same two indexes with GetWordsFromTwoWordsValue,
                // so both must agree on word order for a read-then-write round trip to keep the
                // value.
                cv.L2Algo2AlgorithmMinThreshold = TwoWordsModBusValue.Swap(data_buffer[16], data_buffer[17]);
                cv.L2Algo2AlgorithmModeULDuration = data_buffer[18];
                cv.L3Algo24ITDiffbetweenAlgo12 = data_buffer[19];
                cv.L3Algo24ForceVarianceStartupAfterAlgo1 = data_buffer[20];
                cv.L2Algo3AlgorithmMultiplierCoefficient = data_buffer[21];
                cv.L2Algo3AlgorithmCheckedBufferNumber = data_buffer[22];
                cv.L2Algo3AlgorithmUpperBufferNumber = data_buffer[23];
                cv.L2Algo3AlgorithmModeNormalMaxThreshold = data_buffer[24];
                cv.L2Algo3VarMinValue = data_buffer[25];
                // Second two-register value, at words 26 and 27, combined the same way as words 16
                // and 17.
                cv.L2Algo3AlgorithmMinThreshold = TwoWordsModBusValue.Swap(data_buffer[26], data_buffer[27]);
                cv.L2Algo4AlgorithmMultiplierCoefficient = data_buffer[28];
                cv.L2Algo4AlgorithmCheckedBufferNumber = data_buffer[29];
                cv.L2Algo4AlgorithmUpperBufferNumber = data_buffer[30];
                cv.L2Algo4AlgorithmModeNormalMaxThreshold = data_buffer[31];
                cv.L2Algo4VarMinValue = data_buffer[32];
                // Third two-register value, at words 33 and 34.
                cv.L2Algo4AlgorithmMinThreshold = TwoWordsModBusValue.Swap(data_buffer[33], data_buffer[34]);
                cv.L25Algo4ReconfirmAfterXIT = data_buffer[35];
                cv.L25Algo4ReconfirmThreshold = data_buffer[36];
                cv.L3Algo1NullCurrentLowTreshold = data_buffer[37];
                cv.L3Algo1CurrentHighTreshold = data_buffer[38];
                cv.L3Algo24CurrentLowTreshold = data_buffer[39];
                cv.L3Algo24CurrentHighTreshold = data_buffer[40];
                cv.L3Algo1BufferNumberAfterSwitchOpening = data_buffer[41];
                cv.L3Algo24BufferNumberAfterSwitchOpening = data_buffer[42];
                cv.L3Algo1BufferNumberAfterSwitchClosing = data_buffer[43];
                cv.L3Algo24BufferNumberAfterSwitchClosing = data_buffer[44];
                cv.L0BeFMinVar256 = data_buffer[45];
                cv.L0BeFMaxMinRatioVar256 = data_buffer[46];
                cv.L0AfFMinEline = data_buffer[47];
                cv.L0AfFConfirmationNb = data_buffer[48];
                cv.L0AfFDigitLineEquiv = data_buffer[49];
                cv.L0AfFAnalysisDuration = data_buffer[50];
                cv.L0FAlphaForHighF = data_buffer[51];
                cv.L0FAlphaForLowF = data_buffer[52];
                // Fourth and last two-register value, at words 53 and 54; the single word 55
                // follows, making 56 words in all.
                cv.L0AfFFixF = TwoWordsModBusValue.Swap(data_buffer[53], data_buffer[54]);
                cv.AlgorithmActivation = data_buffer[55];

                // Success is reported only after all 56 fields are assigned; the result carries
                // ServiceValue, whose content this call has just overwritten.
                ret_val = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // Every read failure maps to SERVICE_PROTOCOL_SPECIFIC_ERROR with a fixed message;
                // string.Format gets no arguments here, so the text passes through unchanged.
                ret_val = new CmdResult(s_dev_name, Cfg.ServiceName,
                    AppErrorCode.SERVICE_PROTOCOL_SPECIFIC_ERROR,
                    string.Format("Error ReadHoldingRegisters for slave"));
            }
            return ret_val;
        }
        /// <summary>
        /// 写入的设置
        /// 
        /// 写入操作需要特定规则
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value,
            Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            // protocol must be a ProtocolModBus; otherwise pv is null and the Write call below
            // throws.
            ProtocolModBus.ProtocolModBus pv = protocol as ProtocolModBus.ProtocolModBus;
            // service must be a ServiceModBusCfg, because the rejection branch reads
            // sv_cfg.ServiceName; a null sv_cfg there throws instead of returning INVALID_REQUEST.
            ServiceModBusCfg sv_cfg = service as ServiceModBusCfg;
            CSectionContentAFD cs_afd_cfg = value as CSectionContentAFD;

            // Any value that is not a CSectionContentAFD, including null, is rejected without
            // touching the device.
            if (cs_afd_cfg != null)
            {
                // The buffer size is fixed at 56 words whatever m_Length holds, and the index
                // layout mirrors ReadServiceForced exactly.
                ushort[] write_buff = new ushort[56];
                // In an unchecked context the casts keep only the low 16 bits of any wider value;
                // for example 65537 would be sent as 1.
                write_buff[0] = (ushort)cs_afd_cfg.L2Algo1D1DetectionThresholdPoint1;
                write_buff[1] = (ushort)cs_afd_cfg.L2Algo1D1CurrentPoint1;
                write_buff[2] = (ushort)cs_afd_cfg.L2Algo1D1DetectionThresholdPoint2;
                write_buff[3] = (ushort)cs_afd_cfg.L2Algo1D1CurrentPoint2;
                write_buff[4] = (ushort)cs_afd_cfg.L2Algo1D2DetectionThresholdPoint1;
                write_buff[5] = (ushort)cs_afd_cfg.L2Algo1D2CurrentPoint1;
                write_buff[6] = (ushort)cs_afd_cfg.L2Algo1D2DetectionThresholdPoint2;
                write_buff[7] = (ushort)cs_afd_cfg.L2Algo1D2CurrentPoint2;
                write_buff[8] = (ushort)cs_afd_cfg.L2Algo1MinValueInhibitionThreshold;
                write_buff[9] = (ushort)cs_afd_cfg.L2Algo1MinValueInhibitionBufferNumber;
                write_buff[10] = (ushort)cs_afd_cfg.L2Algo1MinValueAfterMaxInhibitionThreshold;
                write_buff[11] = (ushort)cs_afd_cfg.L2Algo2AlgorithmMultiplierCoefficient;
                write_buff[12] = (ushort)cs_afd_cfg.L2Algo2AlgorithmCheckedBufferNumber;
                write_buff[13] = (ushort)cs_afd_cfg.L2Algo2AlgorithmUpperBufferNumber;
                write_buff[14] = (ushort)cs_afd_cfg.L2Algo2AlgorithmModeNormalMaxThreshold;
                write_buff[15] = (ushort)cs_afd_cfg.L2Algo2VarMinValue;
                // The two-register value is split into two words, placed in order at indexes 16
                // and 17, the same pair ReadServiceForced combines with Swap.
                ushort[] value_swaped_regster = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(cs_afd_cfg.L2Algo2AlgorithmMinThreshold);
                write_buff[16] = value_swaped_regster[0];
                write_buff[17] = value_swaped_regster[1];

                write_buff[18] = (ushort)cs_afd_cfg.L2Algo2AlgorithmModeULDuration;
                write_buff[19] = (ushort)cs_afd_cfg.L3Algo24ITDiffbetweenAlgo12;
                write_buff[20] = (ushort)cs_afd_cfg.L3Algo24ForceVarianceStartupAfterAlgo1;
                write_buff[21] = (ushort)cs_afd_cfg.L2Algo3AlgorithmMultiplierCoefficient;
                write_buff[22] = (ushort)cs_afd_cfg.L2Algo3AlgorithmCheckedBufferNumber;
                write_buff[23] = (ushort)cs_afd_cfg.L2Algo3AlgorithmUpperBufferNumber;
                write_buff[24] = (ushort)cs_afd_cfg.L2Algo3AlgorithmModeNormalMaxThreshold;
                write_buff[25] = (ushort)cs_afd_cfg.L2Algo3VarMinValue;
                // The same array variable is reassigned for each two-register value. Each pair is
                // copied into write_buff before the next call, so no word from an earlier pair
                // carries over.
                value_swaped_regster = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(cs_afd_cfg.L2Algo3AlgorithmMinThreshold);
                write_buff[26] = value_swaped_regster[0];
                write_buff[27] = value_swaped_regster[1];

                write_buff[28] = (ushort)cs_afd_cfg.L2Algo4AlgorithmMultiplierCoefficient;
                write_buff[29] = (ushort)cs_afd_cfg.L2Algo4AlgorithmCheckedBufferNumber;
                write_buff[30] = (ushort)cs_afd_cfg.L2Algo4AlgorithmUpperBufferNumber;
                write_buff[31] = (ushort)cs_afd_cfg.L2Algo4AlgorithmModeNormalMaxThreshold;
                write_buff[32] = (ushort)cs_afd_cfg.L2Algo4VarMinValue;
                value_swaped_regster = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(cs_afd_cfg.L2Algo4AlgorithmMinThreshold);
                write_buff[33] = value_swaped_regster[0];
                write_buff[34] = value_swaped_regster[1];

                write_buff[35] = (ushort)cs_afd_cfg.L25Algo4ReconfirmAfterXIT;
                write_buff[36] = (ushort)cs_afd_cfg.L25Algo4ReconfirmThreshold;
                write_buff[37] = (ushort)cs_afd_cfg.L3Algo1NullCurrentLowTreshold;
                write_buff[38] = (ushort)cs_afd_cfg.L3Algo1CurrentHighTreshold;
                write_buff[39] = (ushort)cs_afd_cfg.L3Algo24CurrentLowTreshold;
                write_buff[40] = (ushort)cs_afd_cfg.L3Algo24CurrentHighTreshold;
                write_buff[41] = (ushort)cs_afd_cfg.L3Algo1BufferNumberAfterSwitchOpening;
                write_buff[42] = (ushort)cs_afd_cfg.L3Algo24BufferNumberAfterSwitchOpening;
                write_buff[43] = (ushort)cs_afd_cfg.L3Algo1BufferNumberAfterSwitchClosing;
                write_buff[44] = (ushort)cs_afd_cfg.L3Algo24BufferNumberAfterSwitchClosing;
                write_buff[45] = (ushort)cs_afd_cfg.L0BeFMinVar256;
                write_buff[46] = (ushort)cs_afd_cfg.L0BeFMaxMinRatioVar256;
                write_buff[47] = (ushort)cs_afd_cfg.L0AfFMinEline;
                write_buff[48] = (ushort)cs_afd_cfg.L0AfFConfirmationNb;
                write_buff[49] = (ushort)cs_afd_cfg.L0AfFDigitLineEquiv;
                write_buff[50] = (ushort)cs_afd_cfg.L0AfFAnalysisDuration;
                write_buff[51] = (ushort)cs_afd_cfg.L0FAlphaForHighF;
                write_buff[52] = (ushort)cs_afd_cfg.L0FAlphaForLowF;
                value_swaped_regster = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(cs_afd_cfg.L0AfFFixF);
                write_buff[53] = value_swaped_regster[0];
                write_buff[54] = value_swaped_regster[1];


                // Index 55 is the last word, which completes indexes 0 to 55 before the buffer is
                // sent.
                write_buff[55] = (ushort)cs_afd_cfg.AlgorithmActivation;



                // A single write starting at m_Address covers all 56 registers and its result is
                // returned unchanged. m_serviceValue is not replaced here, so the cached content
                // changes only on the next read.
                result = pv.Write(s_dev_name, sv_cfg, this.m_Address, write_buff);
            }
            else
            {
                // INVALID_REQUEST with no message marks a value of the wrong type.
                result = new CmdResult(s_dev_name, sv_cfg.ServiceName, AppErrorCode.INVALID_REQUEST);
            }
            return result;
        }
        #endregion End of Public Methods
    }
}
