/*
 * Reads and writes the IO10 logical input and output configuration over Modbus. The constructor
 * takes extra register addresses and lengths from XML attributes. ReadServiceForced reads the
 * hour-fraction, trip-breaker and tariff blocks first, because the input loop copies the
 * integration period from them and GetLogicalInputFunctionValue consults them when an input's
 * function code is 255. Each input is built from a main block, a multifluid block and one word of
 * a function-code array; each output is built from its own block. WriteServiceForced reverses the
 * scaling and layout, and wraps each group of writes in the base class's UnlockRegister and
 * SaveRegister calls.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.DirisDevice;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Adds the IO10-specific blocks held in the ushort fields below. The input, output and
    /// multifluid addresses, offsets and counts (m_Address, m_InputOffset, m_NumberofInputs and the
    /// others) are not declared here and come from DirisValueIOConfigurationB30.
    /// </summary>
    public class DirisValueLogicalIOConfigurationIO10 : DirisValueIOConfigurationB30
    {
        #region Variables
        /// <summary>
        /// XML attribute holding the extended-unit JBus version, which ReadServiceForced passes to
        /// GetPulseMeterUnit.
        /// </summary>
        protected const string XML_ATTR_EXTENDED_UNIT_JBUS_VERSION = "ExtendedUnitJBusVersion";

        protected ushort m_ExtendedUnitJBusVersion = 0;

        /// <summary>
        /// Attribute names for the start address of each function-code array, and for the address
        /// and word count of the hour-fraction, trip-breaker and tariff blocks.
        /// </summary>
        protected const string XML_ATTR_INPUT_FUNCTION_ADRESS = "InputFunctionAddress";
        protected const string XML_ATTR_OUTPUT_FUNCTION_ADRESS = "OutputFunctionAddress";
        protected const string XML_ATTR_HOUR_FRACTION_ADDRESS = "HourFractionAddress";
        protected const string XML_ATTR_HOUR_FRACTION_LENGTH = "HourFractionLength";
        protected const string XML_ATTR_TRIP_BREAKER_ADDRESS = "TripBreakerAddress";
        protected const string XML_ATTR_TRIP_BREAKER_LENGTH = "TripBreakerLength";
        protected const string XML_ATTR_TARIFFS_ADDRESS = "TariffsAddress";
        protected const string XML_ATTR_TARIFFS_LENGTH = "TariffsLength";

        /// <summary>
        /// These are parsed from the attributes above, and each stays 0 when its attribute is
        /// missing or invalid. Reads and writes index fixed word positions in these blocks, so the
        /// hour-fraction length must be at least 3, the trip-breaker length at least 4 and the
        /// tariffs length at least 2.
        /// </summary>
        protected ushort m_InputFunctionAddress = 0;
        protected ushort m_OutputFunctionAddress = 0;
        protected ushort m_HourFractionAddress = 0;
        protected ushort m_HourFractionLength = 0;
        protected ushort m_TripBreakerAddress = 0;
        protected ushort m_TripBreakerLength = 0;
        protected ushort m_TariffsAddress = 0;
        protected ushort m_TariffsLength = 0;

        /// <summary>
        /// Prefix for the EnumStringId built in GetAvailableInputMode, giving for example
        /// "LogicalIOMode_Manual".
        /// </summary>
        protected string ModeStr = "LogicalIOMode_";
        protected string PulseUnitstr = "PulseUnit_";
        #endregion

        /// <summary>
        /// Parses each optional attribute with UInt16.TryParse. A missing attribute leaves its
        /// field at the initial 0, and an unparsable or out-of-range value such as "70000" also
        /// gives 0, because TryParse writes 0 when it fails. A null node skips all parsing.
        /// </summary>
        public DirisValueLogicalIOConfigurationIO10(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute xml_attr;

                #region XML_ATTR_EXTENDED_UNIT_JBUS_VERSION
                xml_attr = xml_node_param.Attribute(XML_ATTR_EXTENDED_UNIT_JBUS_VERSION);
                if (xml_attr != null)
                {
                    if (!UInt16.TryParse(xml_attr.Value, out m_ExtendedUnitJBusVersion))
                    {
                    }
                }
                else
                {
                }
                #endregion

                #region XML_ATTR_INPUT_FUNCTION_ADRESS
                xml_attr = xml_node_param.Attribute(XML_ATTR_INPUT_FUNCTION_ADRESS);
                if (xml_attr != null)
                {
                    if (!UInt16.TryParse(xml_attr.Value, out m_InputFunctionAddress))
                    {
                    }
                }
                else
                {
                }
                #endregion

                #region XML_ATTR_OUTPUT_FUNCTION_ADRESS
                xml_attr = xml_node_param.Attribute(XML_ATTR_OUTPUT_FUNCTION_ADRESS);
                if (xml_attr != null)
                {
                    if (!UInt16.TryParse(xml_attr.Value, out m_OutputFunctionAddress))
                    {
                    }
                }
                else
                {
                }
                #endregion

                #region XML_ATTR_HOUR_FRACTION_ADDRESS
                xml_attr = xml_node_param.Attribute(XML_ATTR_HOUR_FRACTION_ADDRESS);
                if (xml_attr != null)
                {
                    if (!UInt16.TryParse(xml_attr.Value, out m_HourFractionAddress))
                    {
                    }
                }
                else
                {
                }
                #endregion

                #region XML_ATTR_HOUR_FRACTION_LENGTH
                xml_attr = xml_node_param.Attribute(XML_ATTR_HOUR_FRACTION_LENGTH);
                if (xml_attr != null)
                {
                    if (!UInt16.TryParse(xml_attr.Value, out m_HourFractionLength))
                    {
                    }
                }
                else
                {
                }
                #endregion

                #region XML_ATTR_TRIP_BREAKER_ADDRESS
                xml_attr = xml_node_param.Attribute(XML_ATTR_TRIP_BREAKER_ADDRESS);
                if (xml_attr != null)
                {
                    if (!UInt16.TryParse(xml_attr.Value, out m_TripBreakerAddress))
                    {
                    }
                }
                else
                {
                }
                #endregion

                #region XML_ATTR_TRIP_BREAKER_LENGTH
                xml_attr = xml_node_param.Attribute(XML_ATTR_TRIP_BREAKER_LENGTH);
                if (xml_attr != null)
                {
                    if (!UInt16.TryParse(xml_attr.Value, out m_TripBreakerLength))
                    {
                    }
                }
                else
                {
                }
                #endregion

                #region XML_ATTR_TARIFFS_ADDRESS
                xml_attr = xml_node_param.Attribute(XML_ATTR_TARIFFS_ADDRESS);
                if (xml_attr != null)
                {
                    if (!UInt16.TryParse(xml_attr.Value, out m_TariffsAddress))
                    {
                    }
                }
                else
                {
                }
                #endregion

                #region XML_ATTR_TARIFFS_LENGTH
                xml_attr = xml_node_param.Attribute(XML_ATTR_TARIFFS_LENGTH);
                if (xml_attr != null)
                {
                    if (!UInt16.TryParse(xml_attr.Value, out m_TariffsLength))
                    {
                    }
                }
                else
                {
                }
                #endregion
            }
            else
            {
            }

            // Both values are created after the base constructor has run and even when the node is
            // null, so ReadServiceForced can cast m_serviceValue to CSectionContentIOIO10.
            m_protoValue = new ModBusValueList();

            m_serviceValue = new CSectionContentIOIO10();
        }

        /// <summary>
        /// ReadServiceForced fills the section content in m_serviceValue directly, so there is
        /// nothing to convert here.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            //Not Required for this format of the registers
        }

        /// <summary>
        /// Reads the whole IO10 configuration into the shared section content. It returns that
        /// content inside CmdResultOK, or returns a CmdResult with code -4 if any read came back
        /// null. A failed block does not stop the later reads. A failed input or output stops only
        /// its own loop, and the entries already added are kept.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret;

            //Assigning the Address and the Offset values
            UInt16 addrOfSequenceInput = m_Address;
            UInt16 addrOfSequenceOutput = m_AddressOutputs;
            UInt16 addrOfSequenceMultiFluid = m_AddressMultiFluid;

            double pulseUnit = 0.0;

            bool errorOccured = false;

            // Protocol is cast to the Modbus protocol. Each ReadOperation result below is checked
            // for null, and a null result is treated as a failed read.
            var protocol = Protocol as ProtocolModBus.ProtocolModBus;

            var sectioncontent = m_serviceValue as CSectionContentIOIO10;

            UInt16[] measurementwordsInput;
            UInt16[] measurementwordsMultifluid;
            UInt16[] measurementwordsOutput;
            UInt16[] measurementwordsHourAndTarif;

            #region Read Hour Fraction
            // Words 0, 1 and 2 hold the integration period, the source and the input. This block
            // must be read before the input loop, which copies HFIntegrationPeriod into every
            // input; GetLogicalInputFunctionValue also checks these values for code 255.
            measurementwordsHourAndTarif = protocol.ReadOperation(m_HourFractionAddress, m_HourFractionLength);

            if (measurementwordsHourAndTarif != null)
            {
                sectioncontent.HFIntegrationPeriod = measurementwordsHourAndTarif[0];
                sectioncontent.HFSource = (HourFractionSource)measurementwordsHourAndTarif[1];
                sectioncontent.HFInput = (Inputs)measurementwordsHourAndTarif[2];
            }
            else
            {
                errorOccured = true;
            }
            #endregion

            #region Read Trip Breaker
            //Next we need to read the TripBeraker's Status
            measurementwordsHourAndTarif = protocol.ReadOperation(m_TripBreakerAddress, m_TripBreakerLength);
            if (measurementwordsHourAndTarif != null)
            {
                // A raw 0 maps to the YesNoStatus member with value 1, and any other word maps to
                // value 0. WriteServiceForced does not write this word from TripBreakerStatus; it
                // computes it from the three input fields.
                sectioncontent.TripBreakerStatus = (measurementwordsHourAndTarif[0] == 0) ? (YesNoStatus)1 : (YesNoStatus)0;
                // Words 1 to 3 name the breaker, trip and drawer inputs.
                // GetLogicalInputFunctionValue compares each of these with an input's zero-based
                // index.
                sectioncontent.BreakerInput = (Inputs)(int)measurementwordsHourAndTarif[1];
                sectioncontent.TripInput = (Inputs)(int)measurementwordsHourAndTarif[2];
                sectioncontent.DrawerInput = (Inputs)(int)measurementwordsHourAndTarif[3];
            }
            else
            {
                errorOccured = true;
            }
            #endregion

            #region Tariffs
            measurementwordsHourAndTarif = protocol.ReadOperation(m_TariffsAddress, m_TariffsLength);
            if (measurementwordsHourAndTarif != null)
            {
                // GetLogicalInputFunctionValue compares TSSource with 2 when choosing the Manual
                // function.
                sectioncontent.TSNumber = measurementwordsHourAndTarif[0];
                sectioncontent.TSSource = measurementwordsHourAndTarif[1];
            }
            else
            {
                errorOccured = true;
            }
            #endregion

            // One function-code word per input, starting at InputFunctionAddress; word i belongs
            // to the input with Index i+1. If this read fails, the first loop iteration fails and
            // no inputs are added.
            var modeFunctionInputs = protocol.ReadOperation(m_InputFunctionAddress, m_NumberofInputs);

            // The list is replaced on every read, so entries from an earlier read are not kept.
            sectioncontent.InputsList = new List<CfgInputOutputBase>();
            for (int inputnumber = 0; inputnumber < m_NumberofInputs; inputnumber++)
            {
                #region Read Inputs 
                // Each input's blocks sit at a fixed stride. For example, with m_Address 1000 and
                // m_InputOffset 50, the third input (loop value 2) reads its main block at 1100;
                // the multifluid block is found the same way from its own base address and offset.
                addrOfSequenceInput = (UInt16)(m_Address + (inputnumber * m_InputOffset)); //To find out the next section of Inputs
                addrOfSequenceMultiFluid = (UInt16)(m_AddressMultiFluid + (inputnumber * m_OccuranceOffsetMultiFluid));//To find out the Next Sectionf or the Multifluid

                // The main block must be at least 18 words long: the type, the on/off time, then a
                // 16-word name starting at word 2.
                measurementwordsInput = protocol.ReadOperation(addrOfSequenceInput, m_Length);

                //Reading the Multifluid
                measurementwordsMultifluid = protocol.ReadOperation(addrOfSequenceMultiFluid, m_LenghtMultiFluid);

                // All three reads must succeed for this input; otherwise the loop stops and the
                // later inputs are not read.
                if (measurementwordsInput != null && measurementwordsMultifluid != null && modeFunctionInputs != null)
                {
                    CfgLogicalIO10Input logicalInput = new CfgLogicalIO10Input();

                    // Index and SequenceNumber are 1-based. WriteServiceForced uses SequenceNumber
                    // to compute the write address.
                    logicalInput.Index = inputnumber + 1;
                    // A raw 0 gives InputType value 0, and any other word gives 1.
                    logicalInput.IOType = (measurementwordsInput[0] == 0) ? (InputType)0 : (InputType)1;
                    // The time is stored in hundredths, so a raw 250 becomes 2.5.
                    logicalInput.TimeOnOff = (double)measurementwordsInput[1] / 100;
                    logicalInput.SequenceNumber = inputnumber + 1;


                    logicalInput.IntegrationPeriod = sectioncontent.HFIntegrationPeriod;

                    // Words 2 to 17 hold the name, which the shared reverse-word string helper
                    // decodes.
                    var data1 = new UInt16[16];
                    Array.Copy(measurementwordsInput, 2, data1, 0, 16);
                    logicalInput.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(data1);

                    // Uses the same mapping as the trip-breaker word: a raw 0 gives YesNoStatus
                    // value 1, and anything else gives value 0.
                    logicalInput.MFStatus = (measurementwordsMultifluid[0] == 0) ? (YesNoStatus)1 : (YesNoStatus)0;
                    // Words 1 and 2 form one two-word value scaled by 1/100, so a combined value
                    // of 1234 gives a weight of 12.34.
                    logicalInput.PulseMeterWeight = (new TwoWordsModBusValue(measurementwordsMultifluid[1], measurementwordsMultifluid[2])).DoubleValue / 100;


                    // The raw unit word is converted using the extended JBus version parsed from
                    // XML and the input's list of available pulse units.
                    logicalInput.PulseMeterUnit = GetPulseMeterUnit(measurementwordsMultifluid[3], pulseUnit, m_ExtendedUnitJBusVersion, logicalInput.AvailablePulseUnit);

                    
                    logicalInput.Nature = (int)measurementwordsMultifluid[4];
                    logicalInput.Usage = (int)measurementwordsMultifluid[5];

                    // The multifluid block must be at least 70 words long: six scalar words, then
                    // four 16-word strings starting at words 6, 22, 38 and 54.
                    var data2 = new UInt16[16];

                    Array.Copy(measurementwordsMultifluid, 6, data2, 0, 16);
                    logicalInput.CustomUnit = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(data2);

                    data2 = new UInt16[16];
                    Array.Copy(measurementwordsMultifluid, 22, data2, 0, 16);
                    logicalInput.CustomUsage = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(data2);

                    data2 = new UInt16[16];
                    Array.Copy(measurementwordsMultifluid, 38, data2, 0, 16);
                    logicalInput.CustomNature = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(data2);

                    data2 = new UInt16[16];
                    Array.Copy(measurementwordsMultifluid, 54, data2, 0, 16);
                    logicalInput.MultiFluidName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(data2);

                    // Combines this input's word from the function-code array with the section
                    // fields read above and with MFStatus, so it must come after those
                    // assignments.
                    logicalInput.Mode = GetLogicalInputFunctionValue(sectioncontent, modeFunctionInputs[inputnumber], logicalInput);


                    // Must run after Mode is set, because the mode decides which extra entries are
                    // added.
                    logicalInput.AvailableLogicalIOMode = GetAvailableInputMode(logicalInput);

                    sectioncontent.InputsList.Add(logicalInput);
                }
                else
                {
                    errorOccured = true;
                    break;
                }
                #endregion
            }


            // This result is only null-checked below. If the read fails, the first output fails
            // and the list stays empty.
            var modeFunctionOutputs = protocol.ReadOperation(m_OutputFunctionAddress, m_NumberofOutputs);

            sectioncontent.OutputsList = new List<CfgInputOutputBase>();
            for (int outputnumber = 0; outputnumber < m_NumberofOutputs; outputnumber++)
            {
                //Reading the Outputs
                #region Read Outputs 

                addrOfSequenceOutput = (UInt16)(m_AddressOutputs + (outputnumber * m_OutputsOffset)); //To find out the next section of Outputs

                // The output block must be at least 19 words long: the type, the mode, the pulse
                // length, then a 16-word name starting at word 3.
                measurementwordsOutput = protocol.ReadOperation(addrOfSequenceOutput, m_LengthOutputs);

                if (measurementwordsOutput != null && modeFunctionOutputs != null)
                {
                    CfgLogicalIO10Output logicalOutput = new CfgLogicalIO10Output();

                    logicalOutput.Index = outputnumber + 1;
                    // A raw 0 gives value 0 of the enum and any other word gives 1; OutputMode at
                    // word 1 follows the same rule.
                    logicalOutput.IOType = (measurementwordsOutput[0] == 0) ? (OutputType)0 : (OutputType)1;

                    logicalOutput.OutputMode = (measurementwordsOutput[1] == 0) ? (LogicalOutputMode)0 : (LogicalOutputMode)1;
                    // The pulse length is stored in hundredths, so a raw 50 becomes 0.5.
                    logicalOutput.PulseLength = (double)measurementwordsOutput[2] / 100;
                    logicalOutput.SequenceNumber = outputnumber + 1;

                    var data1 = new UInt16[16];
                    Array.Copy(measurementwordsOutput, 3, data1, 0, 16);
                    logicalOutput.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(data1);

                    // The output mode is set here rather than decoded from the device.
                    logicalOutput.Mode = LogicalIOFunction.NoFunction;

                    sectioncontent.OutputsList.Add(logicalOutput);
                }
                else
                {
                    errorOccured = true;
                    break;
                }
                #endregion
            }

            // Any failed block or item above turns the whole read into the error result, although
            // the content already filled stays in m_serviceValue.
            if (!errorOccured)
            {
                ret = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                ret = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return ret;
        }

        /// <summary>
        /// Adds to the input's own AvailableLogicalIOMode list in place and returns that same list.
        /// Manual or SliddingWindow is added only when it is the input's current mode, so the
        /// current mode appears among the choices.
        /// </summary>
        private IList<EnumValue> GetAvailableInputMode(CfgLogicalIO10Input input)
        {
            List<EnumValue> availableInputMode = (List<EnumValue>)input.AvailableLogicalIOMode;
            if (input.Mode == LogicalIOFunction.Manual)
            {
                // EnumStringId joins ModeStr and the enum name, giving "LogicalIOMode_Manual".
                availableInputMode.Add(new EnumValue { Value = (int)LogicalIOFunction.Manual, EnumStringId = ModeStr + LogicalIOFunction.Manual.ToString() });
            }
            if (input.Mode == LogicalIOFunction.SliddingWindow)
            {
                availableInputMode.Add(new EnumValue { Value = (int)LogicalIOFunction.SliddingWindow, EnumStringId = ModeStr + LogicalIOFunction.SliddingWindow.ToString() });
            }

            return availableInputMode;
        }

        /// <summary>
        /// Maps the raw function code to a LogicalIOFunction: 3 gives Pulse, 9 gives MeterControl,
        /// 10 gives SliddingWindow and 11 gives Manual. The codes 0, 4, 5 and 6, and every other
        /// value except 255, give NoFunction. Code 255 is resolved from the other blocks stored in
        /// sectioncontent.
        /// </summary>
        private LogicalIOFunction GetLogicalInputFunctionValue(CSectionContentIOIO10 sectioncontent, UInt16 value, CfgLogicalIO10Input logicalInput)
        {
            LogicalIOFunction modeFunction = LogicalIOFunction.NoFunction;
            switch (value)
            {
                case 0:
                    modeFunction = LogicalIOFunction.NoFunction;
                    break;
                case 3:
                    modeFunction = LogicalIOFunction.Pulse;
                    break;
                case 4:
                    modeFunction = LogicalIOFunction.NoFunction;
                    break;
                case 5:
                    modeFunction = LogicalIOFunction.NoFunction;
                    break;
                case 6:
                    modeFunction = LogicalIOFunction.NoFunction;
                    break;
                case 9:
                    modeFunction = LogicalIOFunction.MeterControl;
                    break;
                case 10:
                    modeFunction = LogicalIOFunction.SliddingWindow;
                    break;
                case 11:
                    modeFunction = LogicalIOFunction.Manual;
                    break;
                case 255 :
                    // A multifluid status of No selects Pulse before any other block is checked.
                    if (logicalInput.MFStatus == YesNoStatus.No)           //Readed multifluid status
                        modeFunction = LogicalIOFunction.Pulse;     //We probably read it on Logical input
                    else
                    {
                        // The checks run in this order. If the hour-fraction source is BipState on
                        // this input, the result is SliddingWindow. Otherwise, if the tariff
                        // source is 2 and the input's Index is not 4, the result is Manual.
                        // Otherwise, if the trip-breaker status is No and this input is the
                        // breaker, trip or drawer input, the result is MeterControl. If none
                        // match, NoFunction remains. For example, Index 3 with HFSource BipState
                        // and HFInput (Inputs)2 gives SliddingWindow.
                        if (sectioncontent.HFSource == HourFractionSource.BipState
                            && sectioncontent.HFInput == (Inputs)(logicalInput.Index - 1))
                            modeFunction = LogicalIOFunction.SliddingWindow;
                    else if (sectioncontent.TSSource == 2
                        && logicalInput.Index != 4)
                        modeFunction = LogicalIOFunction.Manual;
                    else
                    {
                        if ((sectioncontent.TripBreakerStatus == YesNoStatus.No) &&
                        (((sectioncontent.BreakerInput == (Inputs)(logicalInput.Index - 1))
                        || (sectioncontent.TripInput == (Inputs)(logicalInput.Index - 1)))
                        || (sectioncontent.DrawerInput == (Inputs)(logicalInput.Index - 1))))
                            modeFunction = LogicalIOFunction.MeterControl;
                        }
                    }
                    break;
                // These codes fall through to default and keep NoFunction.
                case 1:
                case 2:
                case 7:
                case 8:
                default:
                    break;
            }

            return modeFunction;
        }

        //Writing the Configuration
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // Writes the section content back in three phases: first the hour-fraction, tariff and
            // trip-breaker blocks, then each input, then each output. Each phase starts with
            // UnlockRegister and ends with SaveRegister, and each write runs only if the step
            // before it succeeded. A value that is not a CSectionContentIOIO10 returns code -2
            // without writing anything.
            ICmdResult ret = null;
            UInt16[] data;
            Int32 offset = 0;
            // prot and modBusService come from the parameters, not from the Protocol property that
            // the reads use.
            var prot = protocol as ProtocolModBus.ProtocolModBus;
            var modBusService = service as ServiceModBusCfg;
            var _sectioncontent = value as CSectionContentIOIO10;
            if (_sectioncontent != null)
            {
                IList<CfgInputOutputBase> logicalInputListIO10 = _sectioncontent.InputsList;
                IList<CfgInputOutputBase> logicalOutputListIO10 = _sectioncontent.OutputsList;

                double JbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);

                // Unlocking must succeed before the first block is written; if it fails, the whole
                // first phase is skipped.
                ret = base.UnlockRegister(s_dev_name, service, value, protocol);

                #region Hour Fraction

                // The array is sized to the configured length, but only words 0 to 2 are set, so
                // any further words are written as 0.
                UInt16[] HourAndTariffConfig = new UInt16[m_HourFractionLength];
                if (ret != null && ret.Success)
                {
                    HourAndTariffConfig[0] = (UInt16)_sectioncontent.HFIntegrationPeriod;
                    HourAndTariffConfig[1] = (UInt16)_sectioncontent.HFSource;
                    HourAndTariffConfig[2] = (UInt16)_sectioncontent.HFInput;

                    ret = prot.Write(s_dev_name, modBusService, m_HourFractionAddress, HourAndTariffConfig);
                    if (ret != null && ret.Success)
                    {
                        // Words 0 and 1 carry the tariff number and source, matching the read
                        // layout.
                        UInt16[] Tariffs = new UInt16[m_TariffsLength];
                        Tariffs[0] = (UInt16)_sectioncontent.TSNumber;
                        Tariffs[1] = (UInt16)_sectioncontent.TSSource;
                        ret = prot.Write(s_dev_name, modBusService, m_TariffsAddress, Tariffs);
                    }
                    #region Trip Breaker
                    if (ret != null && ret.Success)
                    {
                        UInt16[] TripBreaker = new UInt16[m_TripBreakerLength];

                        // The status is recomputed from the inputs rather than taken from
                        // TripBreakerStatus. If all three inputs equal 0xFF, the status is Yes and
                        // word 0 is written as 0. If any one is set, for example drawer input 1,
                        // the status is No and word 0 is 1.
                        YesNoStatus status = ((int)_sectioncontent.BreakerInput == 0xFF && (int)_sectioncontent.TripInput == 0xFF && (int)_sectioncontent.DrawerInput == 0xFF) ? YesNoStatus.Yes : YesNoStatus.No;

                        TripBreaker[0] = (status == YesNoStatus.No) ? (UInt16)1 : (UInt16)0; // These value are bassically mapped differently on the value we read and write
                        TripBreaker[1] = (UInt16)_sectioncontent.BreakerInput;
                        TripBreaker[2] = (UInt16)_sectioncontent.TripInput;
                        TripBreaker[3] = (UInt16)_sectioncontent.DrawerInput;

                        ret = prot.Write(s_dev_name, modBusService, m_TripBreakerAddress, TripBreaker);

                        if (ret != null && ret.Success)
                        {
                            // Whichever step ended the first phase leaves its result in ret, and
                            // the input loop checks that result first.
                            ret = base.SaveRegister(s_dev_name, service, value, protocol);
                        }
                    }
                    #endregion Trip Breaker
                }
                #endregion Hour Fraction



                #region Logical Inputs Total Sets Inputs



                // One buffer is shared by all inputs, and each pass overwrites words 0 to 17
                // before writing.
                data = new UInt16[m_Length];
                UInt16[] multifluidset;

                // Records the first failing result across both loops. The check runs at the top of
                // each item, so it sees the result left by the previous phase or item.
                bool writeFailed = false;
                ICmdResult failedResult = null;
                // The foreach casts each list element, so every entry in InputsList must be a
                // CfgLogicalIO10Input.
                foreach (CfgLogicalIO10Input input in logicalInputListIO10)
                {
                    if (!writeFailed && (ret == null || !ret.Success))
                    {
                        writeFailed = true;
                        failedResult = ret;
                    }
                    // Each input is unlocked separately, so a failure in one input does not
                    // prevent later inputs from being attempted.
                    ret = base.UnlockRegister(s_dev_name, service, value, protocol);

                    if (ret != null && ret.Success)
                    {
                        #region Offset 0
                        data[0] = (UInt16)input.IOType;
                        // This reverses the read scaling: 2.5 seconds is written as 250, rounded to
                        // the nearest hundredth.
                        data[1] = (UInt16)Math.Round(input.TimeOnOff * 100);
                        offset = 2;
                        UInt16[] lt16 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(input.Name, 16);
                        for (int lin16 = 0; lin16 < lt16.Length; lin16++)
                        {
                            data[offset++] = lt16[lin16];
                        }

                        // The write address comes from SequenceNumber, not from the position in
                        // the list: SequenceNumber 3 writes at m_Address + 2 * m_InputOffset.
                        ret = prot.Write(s_dev_name, modBusService, (UInt16)(m_Address + ((input.SequenceNumber - 1) * m_InputOffset)), data);
                        #endregion Offset 0

                        #region Multifludi
                        if (ret != null && ret.Success)
                        {
                            multifluidset = new UInt16[m_LenghtMultiFluid];

                            // This reverses the read mapping: Yes is written as 0 and any other
                            // status as 1.
                            multifluidset[0] = (input.MFStatus == YesNoStatus.Yes) ? (UInt16)0 : (UInt16)1;
                            // A weight of 12.34 becomes 1234 and is split into words 1 and 2, the
                            // pair that the read side joins again and divides by 100.
                            lt16 = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)Math.Round(input.PulseMeterWeight * 100));
                            multifluidset[1] = lt16[0];
                            multifluidset[2] = lt16[1];
                            // SetPulseMeterUnit converts the selected unit back into the raw unit
                            // word.
                            multifluidset[3] = SetPulseMeterUnit(input.PulseMeterUnit);
                            multifluidset[4] = (UInt16)input.Nature;
                            multifluidset[5] = (UInt16)input.Usage;

                            // The four strings follow in read order at words 6, 22, 38 and 54,
                            // each encoded as 16 words.
                            offset = 6;
                            lt16 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(input.CustomUnit, 16);
                            for (int lin16 = 0; lin16 < lt16.Length; lin16++)
                            {
                                multifluidset[offset++] = lt16[lin16];
                            }

                            lt16 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(input.CustomUsage, 16);
                            for (int lin16 = 0; lin16 < lt16.Length; lin16++)
                            {
                                multifluidset[offset++] = lt16[lin16];
                            }

                            lt16 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(input.CustomNature, 16);
                            for (int lin16 = 0; lin16 < lt16.Length; lin16++)
                            {
                                multifluidset[offset++] = lt16[lin16];
                            }

                            lt16 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(input.MultiFluidName, 16);
                            for (int lin16 = 0; lin16 < lt16.Length; lin16++)
                            {
                                multifluidset[offset++] = lt16[lin16];
                            }

                            ret = prot.Write(s_dev_name, modBusService, (UInt16)(m_AddressMultiFluid + ((input.SequenceNumber - 1) * m_OccuranceOffsetMultiFluid)), multifluidset);
                        }
                        #endregion Multifludi

                        if (ret != null && ret.Success)
                        {
                            ret = base.SaveRegister(s_dev_name, service, value, protocol);
                        }
                    }
                    // Once SequenceNumber reaches m_NumberofInputs, the remaining list entries are
                    // not written.
                    if (input.SequenceNumber >= m_NumberofInputs)   //COunt for the inputs registers
                    {
                        break;
                    }
                }
                #endregion Logical Inputs Total Sets

                #region Logical Outputs Total Sets
                // Follows the same pattern as the inputs, using the 19-word output layout; Mode is
                // not written.
                data = new UInt16[m_LengthOutputs];

                foreach (CfgLogicalIO10Output output in logicalOutputListIO10)
                {
                    if (!writeFailed && (ret == null || !ret.Success))
                    {
                        writeFailed = true;
                        failedResult = ret;
                    }
                    ret = base.UnlockRegister(s_dev_name, service, value, protocol);
                    if (ret != null && ret.Success)
                    {
                        data[0] = (UInt16)output.IOType;
                        data[1] = (UInt16)output.OutputMode;
                        // A pulse length of 0.5 is written as 50.
                        data[2] = (UInt16)Math.Round(output.PulseLength * 100);
                        offset = 3;
                        UInt16[] lt16 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(output.Name, 16);
                        for (int lin16 = 0; lin16 < lt16.Length; lin16++)
                        {
                            data[offset++] = lt16[lin16];
                        }

                        // The address comes from SequenceNumber: output 2 writes at
                        // m_AddressOutputs + m_OutputsOffset.
                        ret = prot.Write(s_dev_name, modBusService, (UInt16)(m_AddressOutputs + ((output.SequenceNumber - 1) * m_OutputsOffset)), data);

                        if (ret != null && ret.Success)
                        {
                            ret = base.SaveRegister(s_dev_name, service, value, protocol);
                        }
                    }

                    // As with inputs, once SequenceNumber reaches the limit the remaining entries
                    // are skipped.
                    if (output.SequenceNumber >= m_NumberofOutputs)  //Count for the outputs registers
                    {
                        break;
                    }
                }
                // If any earlier step failed, the first recorded failure is returned instead of
                // the final step's result.
                if (writeFailed)
                {
                    ret = failedResult;
                }
                #endregion Logical Outputs Total Sets
            }
            else
            {
                // Code -2 means the value was not IO10 section content.
                ret = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return ret;
        }
    }
}
