/*
 * Reads and writes a Modbus device's logical input and output configuration as one
 * CSectionContentIOIO10 service value. It extends the IO10 configuration with an energy-pulse
 * register block and a top-synchro report register block, whose addresses and lengths come from
 * XML attributes. ReadServiceForced reads these register blocks: trip-breaker, tariff,
 * input-function, per-input, multi-fluid, energy-pulse, top-synchro, output-function and
 * per-output. It decodes them into input and output lists, using private helpers for function
 * codes and output modes. WriteServiceForced reverses this: for each input it unlocks registers,
 * writes the input and multi-fluid blocks, then saves. It then writes a trip-breaker block derived
 * from the inputs in breaker-status mode. Finally, for each output it writes that output's block
 * together with the shared energy-pulse and top-synchro blocks.
 */
using Ixvetia.Framework.Extension;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Keeps the inherited input/output addresses, lengths, offsets and counts, and adds two shared
    /// register blocks that assign one output to energy-pulse or top-synchro reporting.
    /// </summary>
    public class DirisValueLogicalIOConfigurationNewA40 : DirisValueLogicalIOConfigurationIO10
    {
        /// <summary>
        /// Attribute names the constructor looks up on the configuration node to locate the two
        /// extra register blocks.
        /// </summary>
        protected const string XML_ATTR_ENERGY_PULSE_ADDRESS = "EnergyPulseAddress";
        protected const string XML_ATTR_ENERGY_PULSE_LENGTH = "EnergyPulseLength";
        protected const string XML_ATTR_TOPSYNCHRO_REPORT_ADDRESS = "TopSynchroReportAddress";
        protected const string XML_ATTR_TOPSYNCHRO_REPORT_LENGTH = "TopSynchroReportLength";

        /// <summary>
        /// These stay 0 when the node is null, the attribute is absent, or its text does not parse,
        /// because ushort.TryParse writes 0 to its out argument on failure.
        /// </summary>
        private ushort m_EnergyPulseAddress = 0;
        private ushort m_EnergyPulseLength = 0;
        private ushort m_TopSynchroReportAddress = 0;
        private ushort m_TopSynchroReportLength = 0;
        /// <summary>
        /// Prefixes joined to enum member names to form EnumStringId values; for example, the
        /// prefix plus BreakerFunctions.Open.ToString() yields "InputBreakerFunction_Open".
        /// </summary>
        string InputTypeStr = "InputType_";
        string InputBreakerFunctionStr = "InputBreakerFunction_";

		/// <summary>
		/// The base constructor parses the shared IO10 attributes first. This constructor then adds
		/// the four block attributes and replaces the value containers, which happens only when the
		/// node is non-null.
		/// </summary>
		public DirisValueLogicalIOConfigurationNewA40(XElement xml_node_param)
			: base(xml_node_param)
		{
            if (xml_node_param != null)
            {
                XAttribute energyPulseAddress = xml_node_param.Attribute(XML_ATTR_ENERGY_PULSE_ADDRESS);
                if (energyPulseAddress != null)
                {
                    // Text that is negative, above 65535 or non-numeric fails TryParse and leaves
                    // the field at 0; the empty branches discard that failure.
                    if (!ushort.TryParse(energyPulseAddress.Value, out m_EnergyPulseAddress))
                    { }
                }
                else
                { }
                XAttribute EnergyPulseLength = xml_node_param.Attribute(XML_ATTR_ENERGY_PULSE_LENGTH);
                if (EnergyPulseLength != null)
                {
                    if (!ushort.TryParse(EnergyPulseLength.Value, out m_EnergyPulseLength))
                    { }
                }
                else
                { }

                XAttribute TopSynchroReportAddress = xml_node_param.Attribute(XML_ATTR_TOPSYNCHRO_REPORT_ADDRESS);
                if (TopSynchroReportAddress != null)
                {
                    if (!ushort.TryParse(TopSynchroReportAddress.Value, out m_TopSynchroReportAddress))
                    { }
                }
                else
                { }
                XAttribute TopSynchroReportLength = xml_node_param.Attribute(XML_ATTR_TOPSYNCHRO_REPORT_LENGTH);
                if (TopSynchroReportLength != null)
                {
                    if (!ushort.TryParse(TopSynchroReportLength.Value, out m_TopSynchroReportLength))
                    { }
                }
                else
                { }
                // The service value must be a CSectionContentIOIO10, because both
                // ReadServiceForced and WriteServiceForced cast to that type.
                m_protoValue = new ModBusValueList();
                m_serviceValue = new CSectionContentIOIO10();
            }
        }
        /// <summary>
        /// Empty override, so the generic update step adds nothing here; the input and output lists
        /// are built in ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
		{

		}

        /// <summary>
        /// Builds the service value from a sequence of Modbus reads. Any failed read sets the error
        /// flag, and a failure inside a per-item loop stops that loop, so the lists can be left
        /// partly filled. The result is OK only if every read returned data; otherwise it carries
        /// error code -4.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] arrWReadAll;
            ushort[] arrWInput;
            ushort[] arrWMFReadAll;
            ushort[] arrWReadAllTripBreaker;
            ushort[] arrWReadAllTariffs;
            ushort[] arrWReadAllInputFunctions;
            ushort[] arrWReadAllEnergyPulse;
            ushort[] arrWReadAllTopSynchro;
            // Word count of one output's register block, used for every output read.
            ushort OutputsWordLength = m_LengthOutputs;

            ushort addressUse = m_Address;
            ushort addressOutput = m_AddressOutputs;
            ushort addressMultiFluid = m_AddressMultiFluid;

            // The raw JBUS version decides, together with m_ExtendedUnitJBusVersion, how
            // GetPulseMeterUnit decodes each input's unit word.
            double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
            bool b_read_error = false;
            // Neither cast is checked: the method requires Protocol to be the ModBus protocol and
            // m_serviceValue to be a CSectionContentIOIO10.
            ProtocolModBus.ProtocolModBus protocolMB = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentIOIO10 tempInput = m_serviceValue as CSectionContentIOIO10;

            
            // Trip-breaker block layout, as written by WriteServiceForced: word 0 is the status,
            // and words 1 to 3 hold the 0-based input index assigned to each breaker function,
            // with 255 when unassigned.
            arrWReadAllTripBreaker = protocolMB.ReadOperation(m_TripBreakerAddress, m_TripBreakerLength);
            arrWReadAllTariffs = protocolMB.ReadOperation(m_TariffsAddress, m_TariffsLength);
            // Tariff word 0 is the number and word 1 the source. TSSource is used later when
            // decoding NOT_REPORTED input functions. A failure here flags an error, but reading
            // continues.
            if (arrWReadAllTripBreaker != null && arrWReadAllTariffs != null)
            {
                tempInput.AvailableInputBreakerFunction = AssignAvailableFunctions();
                tempInput.TSNumber = arrWReadAllTariffs[0];
                tempInput.TSSource = arrWReadAllTariffs[1];
            }
            else
            {
                b_read_error = true;
            }

            // One function-code word per input, indexed by the input's 0-based position and
            // decoded later by GetLogicalInputFunctionValue.
            arrWReadAllInputFunctions = protocolMB.ReadOperation(m_InputFunctionAddress, m_NumberofInputs);
            //Inputs
            tempInput.InputsList = new List<CfgInputOutputBase>();

            // Each input's blocks sit at a fixed stride. For example, with m_Address 1000 and
            // m_InputOffset 40, input i = 2 is read at 1080; the multi-fluid block steps by
            // m_OccuranceOffsetMultiFluid in the same way.
            for (int i = 0; i < m_NumberofInputs; i++)
            {
                addressUse = (ushort)(m_Address + i * m_InputOffset);
                addressMultiFluid = (ushort)(m_AddressMultiFluid + i * m_OccuranceOffsetMultiFluid);

                arrWReadAll = protocolMB.ReadOperation(addressUse, m_Length, null);
                arrWMFReadAll = protocolMB.ReadOperation(addressMultiFluid, m_LenghtMultiFluid, null);

                // The trip-breaker and input-function reads are checked again here, because a
                // failure of either one must stop the input loop.
                if (arrWReadAll != null && arrWMFReadAll != null && arrWReadAllInputFunctions != null && arrWReadAllTripBreaker != null)
                {
                    CfgLogicalIO10Input tempLogicalInput = new CfgLogicalIO10Input() { Index = i + 1 };
                    // A zero word means potential-free; any other value means voltage.
                    tempLogicalInput.IOType = arrWReadAll[0] == 0 ? InputType.Potential_Free : InputType.Voltage;
                    // Stored in hundredths of a second: a raw 250 becomes 2.5.
                    tempLogicalInput.TimeOnOff = arrWReadAll[1] / 100.0;
                    tempLogicalInput.SequenceNumber = i + 1;
                    // Copied from the section content as it currently stands, because this method
                    // does not read the integration period.
                    tempLogicalInput.IntegrationPeriod = tempInput.HFIntegrationPeriod;

                    // Words 1 to 3 of the trip-breaker block become InputArray, where position k
                    // holds the input assigned to the breaker function with value k. For example,
                    // if InputArray is {255, 0, 2} and i = 2, IndexOf returns 2 and the input gets
                    // the function whose value is 2.
                    int[] Logicalconvertarray = new int[4];
                    for (int j = 0; j < arrWReadAllTripBreaker.Length; j++)
                    {
                        Logicalconvertarray[j] = Convert.ToInt32(arrWReadAllTripBreaker[j]);
                    }
                    int[] InputArray = Logicalconvertarray.Skip(1).ToArray();
                    // i is 0-based, matching the Index - 1 that WriteServiceForced stores. If no
                    // word matches, BreakerFunction keeps its default.
                    if (InputArray.Contains(i))
                    {
                        int index = Array.IndexOf(InputArray, i);
                        tempLogicalInput.BreakerFunction = (BreakerFunctions)index;
                    }

                    // The input name occupies 16 words starting at word 2, right after the type
                    // and time words.
                    ushort[] arrWLabelName = new ushort[16];
                    Array.Copy(arrWReadAll, 2, arrWLabelName, 0, 16);
                    tempLogicalInput.Name = arrWLabelName.GetStringFromWordsReverseValue();

                    // Inverted encoding: 0 means Yes and any other value means No.
                    // WriteServiceForced writes Yes as 0 and No as 1.
                    tempLogicalInput.MFStatus = arrWMFReadAll[0] == 0 ? YesNoStatus.Yes : YesNoStatus.No;
                    // Words 1 and 2 form one value in hundredths; for example, a combined 1250
                    // gives a weight of 12.5.
                    tempLogicalInput.PulseMeterWeight = new TwoWordsModBusValue(arrWMFReadAll[1], arrWMFReadAll[2]).DoubleValue / 100;
                    tempLogicalInput.PulseMeterUnit = GetPulseMeterUnit(arrWMFReadAll[3], jbusVersion, m_ExtendedUnitJBusVersion, tempLogicalInput.AvailablePulseUnit);
                    // Nature and usage are kept as raw words, without decoding.
                    tempLogicalInput.Nature = arrWMFReadAll[4];
                    tempLogicalInput.Usage = arrWMFReadAll[5];
                    // Multi-fluid block layout: words 6 to 21 hold the multi-fluid name, 22 to 37
                    // the custom unit, 38 to 53 the custom usage and 54 to 69 the custom nature.
                    // WriteServiceForced packs the same order starting at word 6.
                    arrWLabelName = new ushort[16];
                    Array.Copy(arrWMFReadAll, 22, arrWLabelName, 0, 16);
                    tempLogicalInput.CustomUnit = arrWLabelName.GetStringFromWordsReverseValue();
                    arrWLabelName = new ushort[16];
                    Array.Copy(arrWMFReadAll, 38, arrWLabelName, 0, 16);
                    tempLogicalInput.CustomUsage = arrWLabelName.GetStringFromWordsReverseValue();
                    arrWLabelName = new ushort[16];
                    Array.Copy(arrWMFReadAll, 54, arrWLabelName, 0, 16);
                    tempLogicalInput.CustomNature = arrWLabelName.GetStringFromWordsReverseValue();
                    arrWLabelName = new ushort[16];
                    Array.Copy(arrWMFReadAll, 6, arrWLabelName, 0, 16);
                    tempLogicalInput.MultiFluidName = arrWLabelName.GetStringFromWordsReverseValue();


                    // Order matters here. The function decode reads MFStatus, which was set above,
                    // and GetAvailableInputMode reads the Mode set on this line.
                    tempLogicalInput.Mode = GetLogicalInputFunctionValue(tempInput, arrWReadAllInputFunctions[i], tempLogicalInput);
                    tempLogicalInput.AvailableLogicalIOMode = GetAvailableInputMode(tempLogicalInput);
                    tempLogicalInput.AvailableInputBreakerFunction = this.AssignAvailableFunctions();

                    tempInput.InputsList.Add(tempLogicalInput);
                }
                else
                {
                    b_read_error = true;
                    break;
                }
            }

      
            // These shared blocks are read once after all inputs. Word 0 is an enabled flag and
            // word 1 a 0-based output index. The energy block also holds the LED in word 3 and the
            // weight in word 4.
            arrWReadAllEnergyPulse = protocolMB.ReadOperation(m_EnergyPulseAddress, m_EnergyPulseLength);
            arrWReadAllTopSynchro = protocolMB.ReadOperation(m_TopSynchroReportAddress, m_TopSynchroReportLength);
            // Output function codes reuse arrWReadAll. Below, they serve only as a null check for
            // each output.
            arrWReadAll = protocolMB.ReadOperation(m_OutputFunctionAddress, m_NumberofOutputs);

            tempInput.OutputsList = new System.Collections.Generic.List<CfgInputOutputBase>();
            for (int i = 0; i < m_NumberofOutputs; i++)
            {
                // Same stride scheme as the inputs: output i starts at m_AddressOutputs + i *
                // m_OutputsOffset.
                addressOutput = (ushort)(m_AddressOutputs + i * m_OutputsOffset);

                arrWInput = protocolMB.ReadOperation(addressOutput, OutputsWordLength, null);

                if (arrWInput != null  && arrWReadAll != null && arrWReadAllEnergyPulse != null && arrWReadAllTopSynchro != null)
                {
                    CfgLogicalNewA40Output tempLogicalInput = new CfgLogicalNewA40Output() { Index = i + 1 };
                    // A zero word means pulse; any other value means level.
                    tempLogicalInput.IOType = arrWInput[0] == 0 ? OutputType.Pulse : OutputType.Level;
                    // The output's own mode word is overridden when either shared block names this
                    // output's 0-based index i.
                    tempLogicalInput.OutputMode = this.getOutPutMode(i, arrWInput[1], arrWReadAllEnergyPulse, arrWReadAllTopSynchro);
                    tempLogicalInput.PulseLength = arrWInput[2];
                    tempLogicalInput.SequenceNumber = i + 1;

                    ushort[] arrWLabelName = new ushort[16];
                    // The output name occupies 16 words starting at word 3, after the type, mode
                    // and pulse-length words.
                    Array.Copy(arrWInput, 3, arrWLabelName, 0, 16);
                    tempLogicalInput.Name = arrWLabelName.GetStringFromWordsReverseValue();
                    // Every output gets the same LED and weight from words 3 and 4 of the energy
                    // block, whether or not it is the energy output.
                    tempLogicalInput.EnergyPulse = (B30EnergyLED)arrWReadAllEnergyPulse[3];
                    tempLogicalInput.PulseWeight = (kWhPulseWeight)arrWReadAllEnergyPulse[4];

                    tempInput.OutputsList.Add(tempLogicalInput);
                }
                else
                {
                    b_read_error = true;
                    break;
                }
            }

            // True only when every read in this method returned data.
            if (b_read_error == false)
            {
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // Error code -4 is returned while the service value still holds whatever lists
                // were built before the failure.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));
            }
            return result;
        }

        /// <summary>
        /// Builds four options (Internal, I7, I8, NOT_REPORTED). Each option's value is the enum
        /// integer, and its EnumStringId is InputTypeStr plus the member name.
        /// </summary>
        private List<EnumValue> AssignAvailableInputs()
        {
            List<EnumValue> availabeLogicalIO = new List<EnumValue>();

            availabeLogicalIO.Add(new EnumValue { Value = ((int)Inputs.Internal), EnumStringId = InputTypeStr + Inputs.Internal.ToString() });
            availabeLogicalIO.Add(new EnumValue { Value = ((int)Inputs.I7), EnumStringId = InputTypeStr + Inputs.I7.ToString() });
            availabeLogicalIO.Add(new EnumValue { Value = ((int)Inputs.I8), EnumStringId = InputTypeStr + Inputs.I8.ToString() });
            availabeLogicalIO.Add(new EnumValue { Value = ((int)Inputs.NOT_REPORTED), EnumStringId = InputTypeStr + Inputs.NOT_REPORTED.ToString() });

            return availabeLogicalIO;
        }

        /// <summary>
        /// Creates a new list on each call, so the section content and every input get separate
        /// lists with None, Open and Close.
        /// </summary>
        private List<EnumValue> AssignAvailableFunctions()
        {
            List<EnumValue> availabeLogicalIO = new List<EnumValue>();

            availabeLogicalIO.Add(new EnumValue { Value = ((int)BreakerFunctions.None), EnumStringId = InputBreakerFunctionStr + BreakerFunctions.None.ToString() });
            availabeLogicalIO.Add(new EnumValue { Value = ((int)BreakerFunctions.Open), EnumStringId = InputBreakerFunctionStr + BreakerFunctions.Open.ToString() });
            availabeLogicalIO.Add(new EnumValue { Value = ((int)BreakerFunctions.Close), EnumStringId = InputBreakerFunctionStr + BreakerFunctions.Close.ToString() });

            return availabeLogicalIO;
        }

        /// <summary>
        /// Starts from the output's own mode word (0 is Normal, otherwise Level). An enabled energy
        /// block pointing at this 0-based index switches it to Energy. Top-synchro is checked last,
        /// so it wins if both blocks name the same output. For example, energy {1, 2, ...},
        /// top-synchro {0, ...} and index 2 give Energy.
        /// </summary>
        private LogicalOutputMode getOutPutMode(int index, ushort defaultMode, ushort[] energyPulseRegs, ushort[] topSynchroRegs)
        {
            LogicalOutputMode mode = defaultMode == 0 ? LogicalOutputMode.Normal : LogicalOutputMode.Level;

            if(energyPulseRegs[0] == 1 && energyPulseRegs[1] ==index)
            {
                mode = LogicalOutputMode.Energy;
            }
            if (topSynchroRegs[0] == 1 && topSynchroRegs[1] == index)
            {
                mode = LogicalOutputMode.TopSync;
            }

            return mode;

        }

        /// <summary>
        /// Adds entries to the input's existing list rather than a copy, so it requires
        /// AvailableLogicalIOMode to hold a List. HourFraction or TariffSynchro is offered only to
        /// an input already in that mode.
        /// </summary>
        private System.Collections.Generic.IList<Rennetix.Services.EnumValue> GetAvailableInputMode(CfgLogicalIO10Input input)
        {
            System.Collections.Generic.List<Rennetix.Services.EnumValue> availableIO = (System.Collections.Generic.List<Rennetix.Services.EnumValue>)input.AvailableLogicalIOMode;
            if (input.Mode == LogicalIOFunction.HourFraction)
            {
                availableIO.Add(new EnumValue { Value = ((int)LogicalIOFunction.HourFraction), EnumStringId = ModeStr + LogicalIOFunction.HourFraction.ToString() });
            }

            if (input.Mode == LogicalIOFunction.TariffSynchro)
            {
                availableIO.Add(new EnumValue { Value = ((int)LogicalIOFunction.TariffSynchro), EnumStringId = ModeStr + LogicalIOFunction.TariffSynchro.ToString() });
            }

            return availableIO;
        }

        /// <summary>
        /// Maps a raw function word to a mode. Disable, BreakerStatus, HourFraction, TariffSynchro
        /// and MF_SELECT map directly. NOT_REPORTED is inferred from other settings, and any
        /// unlisted value stays Disable.
        /// </summary>
        private LogicalIOFunction GetLogicalInputFunctionValue(CSectionContentIOIO10 sectioncontent, ushort value, CfgLogicalIO10Input logicalInput)
        {
            LogicalIOFunction nLogicalInput = LogicalIOFunction.Disable;
            switch (value)
            {
                case (ushort)LogicalIOFunction.Disable:
                    {
                        nLogicalInput = LogicalIOFunction.Disable;
                    }
                    break;
                case (ushort)LogicalIOFunction.BreakerStatus:
                    {
                        nLogicalInput = (LogicalIOFunction)value;
                    }
                    break;
                case (ushort)LogicalIOFunction.HourFraction:
                    {
                        nLogicalInput = LogicalIOFunction.HourFraction;
                    }
                    break;
                case (ushort)LogicalIOFunction.TariffSynchro:
                    {
                        nLogicalInput = LogicalIOFunction.TariffSynchro;
                    }
                    break;
                // Checked in priority order, and the first match wins. An input whose MF status is
                // No becomes MF_Select. Next, an input that is the hour-fraction input selects
                // HourFraction. Next, a tariff source of 2 makes any input except Index 4
                // TariffSynchro. Last, if the trip-breaker status is No and the input is the
                // breaker, trip or drawer input, it becomes BreakerStatus. For example, Index 3
                // with HFSource Input and HFInput 2 gives HourFraction. If nothing matches, the
                // mode stays Disable.
                case (ushort)B40_A40_LogicalIOFunction.NOT_REPORTED:
                    {
                        if (logicalInput.MFStatus == YesNoStatus.No)
                        {
                            nLogicalInput = LogicalIOFunction.MF_Select;
                        }
                        else if (sectioncontent.HFSource == HourFractionSource.Input && (int)sectioncontent.HFInput == logicalInput.Index - 1)
                        {
                            nLogicalInput = LogicalIOFunction.HourFraction;
                        }
                        else if (sectioncontent.TSSource == 2 && logicalInput.Index != 4)
                        {
                            nLogicalInput = LogicalIOFunction.TariffSynchro;
                        }
                        else if ((sectioncontent.TripBreakerStatus == YesNoStatus.No) && ((int)sectioncontent.BreakerInput == logicalInput.Index - 1 || (int)sectioncontent.TripInput == logicalInput.Index - 1 || (int)sectioncontent.DrawerInput == logicalInput.Index - 1))
                        {
                            nLogicalInput = LogicalIOFunction.BreakerStatus;
                        }
                    }
                    break;

                case (ushort)B40_A40_LogicalIOFunction.MF_SELECT:
                    {
                        nLogicalInput = LogicalIOFunction.MF_Select;
                    }
                    break;
            }

            return nLogicalInput;
        }

        /// <summary>
        /// Writes the service value back in three phases: per-input blocks, the trip-breaker block,
        /// then per-output blocks with the shared energy and top-synchro blocks. Each phase unlocks
        /// and saves registers around its writes. cmdResult carries the latest step's status, and
        /// the method always ends with a one-second pause.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] arrOutputWriteAll;
            ushort[] arrWriteAll;
            ushort[] arrWriteAllEnergyPulse;
            ushort[] arrWriteAllTopSynchroReport;

            // The input block is sized m_Length. Words past the type, time and 16-word label are
            // never set, so they are written as 0.
            ushort wLength = m_Length;
            ushort wIndex = 0;
            ProtocolModBus.ProtocolModBus protocolMB = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceMB = service as ServiceModBusCfg;
            CSectionContentIOIO10 tempInput = value as CSectionContentIOIO10;

            if (tempInput != null)
            {

                IList<CfgInputOutputBase> InputIO = tempInput.InputsList;
                IList<CfgInputOutputBase> OutputIO = tempInput.OutputsList;
                double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);

                // The per-input loop unlocks again before each input, so this result is superseded
                // once any input is present.
                cmdResult = this.UnlockRegister(s_dev_name, service, value, protocol);
                ushort[] mfArray;

                // Both buffers are allocated once and refilled for each input. Every word the loop
                // sets is overwritten each time, so no input's data reaches the next.
                arrWriteAll = new ushort[wLength];
                ////Additional informations
                mfArray = new ushort[m_LenghtMultiFluid];

                // For each input: unlock, write the input block, write the multi-fluid block if
                // that succeeded, then save. A failed unlock skips that input without stopping the
                // loop.
                foreach (CfgLogicalIO10Input input in InputIO)
                {
                    cmdResult = this.UnlockRegister(s_dev_name, service, value, protocol);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        arrWriteAll[0] = (ushort)input.IOType;
                        // Inverse of the read scaling: 2.5 seconds becomes 250.
                        arrWriteAll[1] = (ushort)Math.Round(input.TimeOnOff * 100);
                        wIndex = 2;
                        ushort[] arrWLabelName = input.Name.GetWordsReverseValueFromString(16);
                        for (int i = 0; i < arrWLabelName.Length; i++, wIndex++)
                        {
                            arrWriteAll[wIndex] = arrWLabelName[i];
                        }

                        // The target address comes from SequenceNumber, not from the input's
                        // position in the list.
                        cmdResult = protocolMB.Write(s_dev_name, serviceMB, (ushort)(m_Address + (input.SequenceNumber - 1) * m_InputOffset), arrWriteAll);
                        if (cmdResult != null && cmdResult.Success)
                        {
                            // Yes is written as 0 and No as 1, mirroring the read decoding.
                            mfArray[0] = input.MFStatus == YesNoStatus.Yes ? (ushort)0 : (ushort)1;
                            // The weight is scaled to hundredths and split across words 1 and 2;
                            // for example, 12.5 becomes 1250.
                            arrWLabelName = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)Math.Round(input.PulseMeterWeight * 100));
                            mfArray[1] = arrWLabelName[0];
                            mfArray[2] = arrWLabelName[1];
                            mfArray[3] = SetPulseMeterUnit(input.PulseMeterUnit);
                            mfArray[4] = (ushort)input.Nature;
                            mfArray[5] = (ushort)input.Usage;
                            wIndex = 6;


                            // Packing order (name, unit, usage, nature) from word 6 must match the
                            // offsets 6, 22, 38 and 54 that ReadServiceForced copies from.
                            arrWLabelName = input.MultiFluidName.GetWordsReverseValueFromString(16);
                            for (int i = 0; i < arrWLabelName.Length; i++, wIndex++)
                            {
                                mfArray[wIndex] = arrWLabelName[i];
                            }
                            arrWLabelName = input.CustomUnit.GetWordsReverseValueFromString(16);
                            for (int i = 0; i < arrWLabelName.Length; i++, wIndex++)
                            {
                                mfArray[wIndex] = arrWLabelName[i];
                            }
                            arrWLabelName = input.CustomUsage.GetWordsReverseValueFromString(16);
                            for (int i = 0; i < arrWLabelName.Length; i++, wIndex++)
                            {
                                mfArray[wIndex] = arrWLabelName[i];
                            }
                            arrWLabelName = input.CustomNature.GetWordsReverseValueFromString(16);
                            for (int i = 0; i < arrWLabelName.Length; i++, wIndex++)
                            {
                                mfArray[wIndex] = arrWLabelName[i];
                            }

                            cmdResult = protocolMB.Write(s_dev_name, serviceMB, (ushort)(m_AddressMultiFluid + (input.SequenceNumber - 1) * m_OccuranceOffsetMultiFluid), mfArray);
                        }

                        // Saving happens only when the last write for this input succeeded; a
                        // failed multi-fluid write skips the save.
                        if (cmdResult != null && cmdResult.Success)
                        {
                            cmdResult = this.SaveRegister(s_dev_name, service, value, protocol);
                        }
                    }
                    // Once the last input is written, the loop stops.
                    if (input.SequenceNumber >= m_NumberofInputs)
                        break;
                }


                // Rebuilds the trip-breaker block from the inputs whose mode is BreakerStatus,
                // pairing each input's breaker function with its 0-based index.
                YesNoStatus StatusZero = YesNoStatus.Yes;
                ushort[] TrpBreakerArray = new ushort[4];
                int breakerCounter = 0;
                List<KeyValuePair<BreakerFunctions, int>> paircollection = new List<KeyValuePair<BreakerFunctions, int>>();
                List<BreakerFunctions> CompleteBreakerFunctionArray = new List<BreakerFunctions>();
                var allBreakerFunctions = Enum.GetValues(typeof(BreakerFunctions)).Cast<BreakerFunctions>();
                foreach (CfgLogicalIO10Input Input in InputIO)
                {
                    if (Input.Mode == LogicalIOFunction.BreakerStatus)
                    {
                        breakerCounter++;
                        paircollection.Add(new KeyValuePair<BreakerFunctions, int>(Input.BreakerFunction, Input.Index - 1));
                        CompleteBreakerFunctionArray.Add(Input.BreakerFunction);
                    }

                }
                if (breakerCounter != 0)
                {
                    StatusZero = YesNoStatus.No;
                    // Every breaker function that no input claimed is later marked 255, meaning
                    // unassigned.
                    var inputs_Not_Assigned = allBreakerFunctions.Except(CompleteBreakerFunctionArray).ToList();

                    foreach (var item in CompleteBreakerFunctionArray)
                    {
                        // Find returns the first pair for a function. If two inputs share a
                        // function, the first input's index is written for it.
                        var pairItem = paircollection.Find(x => x.Key == item);
                        // A function's word sits one past its enum value, because word 0 is the
                        // status. For example, Index 3 with a function of value 1 writes 2 into
                        // word 2.
                        TrpBreakerArray[(int)pairItem.Key + 1] = (ushort)pairItem.Value;
                    }

                    foreach (var item in inputs_Not_Assigned)
                    {
                        TrpBreakerArray[(int)item + 1] = 255;
                    }
                    // Status is 1 whenever at least one input is in breaker-status mode.
                    TrpBreakerArray[0] = StatusZero == YesNoStatus.Yes ? (ushort)0 : (ushort)1;
                }
                else
                {
                    // With no breaker inputs, the status is 0 and all three function words are
                    // 255.
                    StatusZero = YesNoStatus.Yes;
                    TrpBreakerArray[1] = 255;
                    TrpBreakerArray[2] = 255;
                    TrpBreakerArray[3] = 255;
                    TrpBreakerArray[0] = StatusZero == YesNoStatus.Yes ? (ushort)0 : (ushort)1;
                }

                // The trip-breaker block is written only if the last step of the input phase
                // succeeded.
                if (cmdResult != null && cmdResult.Success)
                {
                    cmdResult = protocolMB.Write(s_dev_name, serviceMB, m_TripBreakerAddress, TrpBreakerArray);
                    if (cmdResult != null && cmdResult.Success)
                        if (cmdResult != null && cmdResult.Success)
                        {
                            cmdResult = this.SaveRegister(s_dev_name, service, value, protocol);
                        }
                }

                // The energy and top-synchro buffers start zeroed and are not read from the
                // device. They build up across the output loop, with each output's mode claiming
                // or releasing them. Energy mode writes words 0 to 4, so the energy length must be
                // at least 5, and the top-synchro length at least 2.
                arrOutputWriteAll = new ushort[m_LengthOutputs];
                arrWriteAllEnergyPulse = new ushort[m_EnergyPulseLength];
                arrWriteAllTopSynchroReport = new ushort[m_TopSynchroReportLength];
                // Each output is written separately, and both shared blocks are rewritten after
                // every output, so their final content reflects all outputs processed so far.
                foreach (CfgLogicalNewA40Output Output in OutputIO)
                {
                    cmdResult = this.UnlockRegister(s_dev_name, service, value, protocol);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        arrOutputWriteAll[0] = (ushort)Output.IOType;
                        switch (Output.OutputMode)
                        {
                            // Level and Normal write the mode directly and release any shared
                            // block that points at this output by setting its flag to 0 and its
                            // index to 255.
                            case LogicalOutputMode.Level:
                                {
                                    arrOutputWriteAll[1] = (ushort)Output.OutputMode;

                                    if ((arrWriteAllEnergyPulse[0] == 1) && ((Output.SequenceNumber - 1) == arrWriteAllEnergyPulse[1]))
                                    {
                                        arrWriteAllEnergyPulse[0] = 0;
                                        arrWriteAllEnergyPulse[1] = 255;

                                    }
                                    if ((arrWriteAllTopSynchroReport[0] == 1) && ((Output.SequenceNumber - 1) == arrWriteAllTopSynchroReport[1]))
                                    {
                                        arrWriteAllTopSynchroReport[0] = 0;
                                        arrWriteAllTopSynchroReport[1] = 255;

                                    }


                                }
                                break;
                            case LogicalOutputMode.Normal:
                                {
                                    arrOutputWriteAll[1] = (ushort)Output.OutputMode;

                                    if ((arrWriteAllEnergyPulse[0] == 1) && ((Output.SequenceNumber - 1) == arrWriteAllEnergyPulse[1]))
                                    {
                                        arrWriteAllEnergyPulse[0] = 0;
                                        arrWriteAllEnergyPulse[1] = 255;

                                    }
                                    if ((arrWriteAllTopSynchroReport[0] == 1) && ((Output.SequenceNumber - 1) == arrWriteAllTopSynchroReport[1]))
                                    {
                                        arrWriteAllTopSynchroReport[0] = 0;
                                        arrWriteAllTopSynchroReport[1] = 255;

                                    }
                                }
                                break;
                            case LogicalOutputMode.Energy:
                                {
                                    // On the device, an energy output is a level output with the
                                    // energy block pointing at it. For example, SequenceNumber 2
                                    // stores index 1. Word 2 is cleared, and words 3 and 4 carry
                                    // the LED and weight.
                                    arrOutputWriteAll[1] = (ushort)LogicalOutputMode.Level;

                                    arrWriteAllEnergyPulse[0] = (ushort)1;
                                    arrWriteAllEnergyPulse[1] = (ushort)(Output.SequenceNumber - 1);
                                    arrWriteAllEnergyPulse[2] = (ushort)0;
                                    arrWriteAllEnergyPulse[3] = (ushort)Output.EnergyPulse;
                                    arrWriteAllEnergyPulse[4] = (ushort)Output.PulseWeight;
                                    if ((arrWriteAllTopSynchroReport[0] == 1) && ((Output.SequenceNumber - 1) == arrWriteAllTopSynchroReport[1]))
                                    {
                                        arrWriteAllTopSynchroReport[0] = 0;
                                        arrWriteAllTopSynchroReport[1] = 255;

                                    }

                                }
                                break;
                            case LogicalOutputMode.TopSync:
                                {
                                    // Top-sync is likewise written as level. It frees the energy
                                    // block if that block points here, then claims the top-synchro
                                    // block by flag and index.
                                    arrOutputWriteAll[1] = (ushort)LogicalOutputMode.Level;
                                    if ((arrWriteAllEnergyPulse[0] == 1) && ((Output.SequenceNumber - 1) == arrWriteAllEnergyPulse[1]))
                                    {
                                        arrWriteAllEnergyPulse[0] = 0;
                                        arrWriteAllEnergyPulse[1] = 255;
                                    }
                                    arrWriteAllTopSynchroReport[0] = (ushort)1;
                                    arrWriteAllTopSynchroReport[1] = (ushort)(Output.SequenceNumber - 1);
                                }
                                break;

                        }

                        // Pulse length in word 2, then the 16-word label from word 3, mirroring
                        // the read layout.
                        arrOutputWriteAll[2] = (ushort)Output.PulseLength;
                        wIndex = 3;
                        var arrWLabelName = ((CfgLogicalIO10Output)Output).Name.GetWordsReverseValueFromString(16);
                        for (int i = 0; i < arrWLabelName.Length; i++, wIndex++)
                        {
                            arrOutputWriteAll[wIndex] = arrWLabelName[i];
                        }
                        // The address stride is the same as for reads, based on SequenceNumber.
                        cmdResult = protocolMB.Write(s_dev_name, serviceMB, (ushort)(m_AddressOutputs + (Output.SequenceNumber - 1) * m_OutputsOffset), arrOutputWriteAll);
                        if (cmdResult != null && cmdResult.Success)
                        {
                            cmdResult = this.SaveRegister(s_dev_name, service, value, protocol);
                        }
                        ICmdResult outputResult = cmdResult;

                        // A failed output-block result is kept over the results of the shared
                        // writes below.
                        cmdResult = protocolMB.Write(s_dev_name, serviceMB, m_EnergyPulseAddress, arrWriteAllEnergyPulse);
                        if (cmdResult != null && cmdResult.Success)
                        {
                            cmdResult = this.SaveRegister(s_dev_name, service, value, protocol);
                        }
                        // The top-synchro write follows the energy write, so its status replaces
                        // the energy write's status in cmdResult.
                        cmdResult = protocolMB.Write(s_dev_name, serviceMB, m_TopSynchroReportAddress, arrWriteAllTopSynchroReport);
                        if (cmdResult != null && cmdResult.Success)
                        {
                            cmdResult = this.SaveRegister(s_dev_name, service, value, protocol);
                        }
                        if (outputResult != null && !outputResult.Success)
                            cmdResult = outputResult;


                    }
                    // Once the last output is written, the loop stops, as with the inputs.
                    if (Output.SequenceNumber >= m_NumberofOutputs)
                        break;
                }

            }
            else
            {
                // Error code -2 when the value is not a CSectionContentIOIO10; no register is
                // touched.
                cmdResult = new CmdResult(s_dev_name, serviceMB.ServiceName, -2);
            }

            // This pause runs on every path, including the error path above.
            System.Threading.Thread.Sleep(1000);
            return cmdResult;
        }



    }


}
