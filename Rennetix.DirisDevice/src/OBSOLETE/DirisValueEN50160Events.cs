using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Services.Quality;
using Rennetix.Protocol;
using Rennetix.Services.Exception;
using Rennetix.Log;
using Rennetix.Log.Data;
using Rennetix.Services.Metadata.Core;
using Rennetix.Manager;
using System.Linq;

namespace Rennetix.DirisDevice.OBSOLETE
{
    /// <summary>
    /// <para/> EN50160 History service value for a DIRIS device
    /// </summary>
    public class DirisValueEN50160Events : Rennetix.Device.DeviceValue
    {
        /// <summary>
        /// Writing to this register moves the event reader: FIRST_DATA_VALUE restarts it at the
        /// first event, and NEXT_DATA_VALUE advances it.
        /// </summary>
        private static readonly ushort RESET_READER_PTR = 62976;
        private static readonly ushort FIRST_DATA_VALUE = 1;
        private static readonly ushort NEXT_DATA_VALUE = 65534;

        /// <summary>
        /// Each read returns an entry count and a record length, followed by the records
        /// themselves, in 106 registers.
        /// </summary>
        private static readonly ushort EN50160_DATA_PTR = 62992;
        private static readonly ushort EN50160_DATA_LEN = 106;
        /// <summary>
        /// One step of a sliding reference byte is 0.2 % of the nominal value.
        /// </summary>
        private static readonly double EN50160_SLIDING_VOLTAGE_REF_FACTOR = 0.2;
        private static readonly double EN50160_DELTA_VOLTAGE_REF_FACTOR = 0.5;      // => 0.5%
        /// <summary>
        /// These byte and word values mark a field the meter did not fill; that field is left out
        /// rather than stored as a number.
        /// </summary>
        private static readonly sbyte NO_VALID_SIGNED_8BITS_VALUE = 0x7F;
        private static readonly byte NO_VALID_UNSIGNED_8BITS_VALUE = 0xFF;
        private static readonly ushort NO_VALID_16BITS_VALUE = 0xFFFF;

        //------------------------------------------------------------------------------
        protected override void UpdateServiceValue(object cacheParam=null)
        {

            // The history list is rebuilt from scratch on every update, so earlier events are
            // never kept here.
            CEN50160Events serviceID = m_serviceValue as CEN50160Events;

            // For sign bit extraction mask.
            byte mask = 0xFF;

            sbyte signed_temp_value;
            byte unsigned_temp_value=0;

            double tempValue = 0.0;
            double tempDeltaPercent = 0.0;

            (serviceID as CHistory).History = new List<IHistoryItem>();

            // Each array is one event record as collected by ReadServiceForced, with the date
            // taking registers 0 to 3.
            foreach (ushort[] dataRegs in (m_protoValue as ModBusValueList).ValueAsRegisters)
            {
                CEN50160Event eventInstance = new CEN50160Event();

                // Date/hour extraction
                eventInstance.Date = ModBusVariableConversion.DateConversionTableToValue(dataRegs);

                // Duration extraction
                eventInstance.Duration = TimeSpan.FromMilliseconds(ModBusVariableConversion.UInt32ConversionTableToValue(dataRegs.Skip(4).ToArray()));

                // Type of network extraction, 
                eventInstance.NetworkType = (CEN50160Events.ENETWORK_TYPE)(dataRegs[6] & mask);

                // Nature extraction  
                unsigned_temp_value = (byte)(dataRegs[6] >> 8);
                eventInstance.Nature = (CEN50160Events.ENATURE_TYPE)(unsigned_temp_value & mask );

                // Hysteresis extraction  
                eventInstance.Hysteresis = (ushort)(dataRegs[7] & mask);

                // Threshold extraction  
                unsigned_temp_value = (byte)(dataRegs[7] >> 8);
                eventInstance.Threshold = (ushort)(unsigned_temp_value & mask);

                // Classification extraction  
                eventInstance.Classification = dataRegs[8];

                // SourceEnd/SourceStart Extraction 
                if (eventInstance.Nature == CEN50160Events.ENATURE_TYPE.NATURE_OVERCURRENT)
                {
                    // No Source Available
                    eventInstance.SourceEnd = CEN50160Events.ESOURCE_TYPE.SOURCE_IS_NOT_APPLICABLE;
                    eventInstance.SourceStart = CEN50160Events.ESOURCE_TYPE.SOURCE_IS_NOT_APPLICABLE;
                }
                else
                {
                    eventInstance.SourceEnd = (CEN50160Events.ESOURCE_TYPE)(dataRegs[9] & mask);
                    unsigned_temp_value = (byte)(dataRegs[9] >> 8);
                    eventInstance.SourceStart = (CEN50160Events.ESOURCE_TYPE)(unsigned_temp_value & mask);
                }

                // Display of the reference Values used
                eventInstance.RefVNominal = TwoWordsModBusValue.Swap(dataRegs[10], dataRegs[11]);
                eventInstance.RefUNominal = TwoWordsModBusValue.Swap(dataRegs[12], dataRegs[13]);
                eventInstance.RefINominal = TwoWordsModBusValue.Swap(dataRegs[14], dataRegs[15]);

                #region Sliding Voltage Reference [%]
                // V1m : !!!!!
                // Verify the value (not 127) and add it in the sliding reference value dictionnary.
                // Else skip. This value will not exist.
                if (CalculateSlidingRefVoltageValue((sbyte)(dataRegs[16] & mask), eventInstance.RefVNominal, out tempValue) == true)
                {
                    eventInstance.SlidingRefVValues.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_V1, tempValue);
                }
                // V2m : !!!!!
                // Verify the value (not 127) and add it in the sliding reference value dictionnary.
                // Else skip. This value will not exist.
                signed_temp_value = (sbyte)(dataRegs[16] >> 8);
                if (CalculateSlidingRefVoltageValue((sbyte)(signed_temp_value & mask), eventInstance.RefVNominal, out tempValue) == true)
                {
                    eventInstance.SlidingRefVValues.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_V2, tempValue);
                }

                // U12m : !!!!!
                // Verify the value (not 127) and add it in the sliding reference value dictionnary.
                // Else skip. This value will not exist.
                if (CalculateSlidingRefVoltageValue((sbyte)(dataRegs[17] & mask), eventInstance.RefUNominal, out tempValue) == true)
                {
                    eventInstance.SlidingRefUValues.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_U12, tempValue);
                }

                // V3m: !!!!!
                // Verify the value (not 127) and add it in the sliding reference value dictionnary.
                // Else skip. This value will not exist.
                signed_temp_value = (sbyte)(dataRegs[17] >> 8);
                if (CalculateSlidingRefVoltageValue((sbyte)(signed_temp_value & mask), eventInstance.RefVNominal, out tempValue) == true)
                {
                    eventInstance.SlidingRefVValues.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_V3, tempValue);
                }

                // U23m: !!!!!
                // Verify the value (not 127) and add it in the sliding reference value dictionnary.
                // Else skip. This value will not exist.
                if (CalculateSlidingRefVoltageValue((sbyte)(dataRegs[18] & mask), eventInstance.RefUNominal, out tempValue) == true)
                {
                    eventInstance.SlidingRefUValues.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_U23, tempValue);
                }

                // U31m: !!!!!
                // Verify the value (not 127) and add it in the sliding reference value dictionnary.
                // Else skip. This value will not exist.
                signed_temp_value = (sbyte)(dataRegs[18] >> 8);
                if (CalculateSlidingRefVoltageValue((sbyte)(signed_temp_value & mask), eventInstance.RefUNominal, out tempValue) == true)
                {
                    eventInstance.SlidingRefUValues.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_U31, tempValue);
                }
                #endregion

                #region Delta Voltage Percent Value [%]
                // dV1m: !!!!! 
                // Verify the value 0xFF [dataRegs[19]]; If the value IS NOT !0xFF! (valid) add it in the 
                // sliding reference value dictionnary. Else skip. This value will not exist.                  
                if (CalculateDeltaPercent((byte)(dataRegs[19] & mask), out tempDeltaPercent) == true)
                {
                    eventInstance.DeltaVPercentage.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_V1, tempDeltaPercent);
                }

                // dV2m: !!!!!
                // Verify the value 0xFF [dataRegs[19]]; If the value IS NOT !0xFF! (valid) add it in the 
                // sliding reference value dictionnary. Else skip. This value will not exist.                
                unsigned_temp_value = (byte)(dataRegs[19] >> 8);
                if (CalculateDeltaPercent((byte)(unsigned_temp_value & mask), out tempDeltaPercent) == true)
                {
                    eventInstance.DeltaVPercentage.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_V2, tempDeltaPercent);
                }

                // dU12m: !!!!!
                // Verify the value 0xFF [dataRegs[20]]; If the value IS NOT !0xFF! (valid) add it in the 
                // sliding reference value dictionnary. Else skip. This value will not exist.                
                if (CalculateDeltaPercent((byte)(dataRegs[20] & mask), out tempDeltaPercent) == true)
                {
                    eventInstance.DeltaUPercentage.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_U12, tempDeltaPercent);
                }

                // dV3m: !!!!!
                // Verify the value 0xFF [dataRegs[20]]; If the value IS NOT !0xFF! (valid) add it in the 
                // sliding reference value dictionnary. Else skip. This value will not exist.                
                unsigned_temp_value = (byte)(dataRegs[20] >> 8);
                if (CalculateDeltaPercent((byte)(unsigned_temp_value & mask), out tempDeltaPercent) == true)
                {
                    eventInstance.DeltaVPercentage.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_V3, tempDeltaPercent);
                }

                // dU23m: !!!!!
                // Verify the value 0xFF [dataRegs[21]]; If the value IS NOT !0xFF! (valid) add it in the 
                // sliding reference value dictionnary. Else skip. This value will not exist.                
                if (CalculateDeltaPercent((byte)(dataRegs[21] & mask), out tempDeltaPercent) == true)
                {
                    eventInstance.DeltaUPercentage.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_U23, tempDeltaPercent);
                }

                // dU31m: !!!!!
                // Verify the value 0xFF [dataRegs[21]], If the value IS NOT !0xFF! (valid) add it in the 
                // sliding reference value dictionnary. Else skip. This value will not exist.                
                unsigned_temp_value = (byte)(dataRegs[21] >> 8);
                if (CalculateDeltaPercent((byte)(unsigned_temp_value & mask), out tempDeltaPercent) == true)
                {
                    eventInstance.DeltaUPercentage.Add(CEN50160Events.ESOURCE_TYPE.VOLTAGE_UNIT_U31, tempDeltaPercent);
                }
            #endregion

                #region Delta Current Percent
                // Verify the value [dataRegs[22]]; If the value IS NOT !0xFFFF! (valid) add it in the 
                // sliding reference value dictionnary. Else skip. This value will not exist.
                if (isAValidDeltaIPercent(dataRegs[22]) == true)
                {
                    eventInstance.DeltaIPercentage.Add(CEN50160Events.ESOURCE_TYPE.CURRENT_L1, dataRegs[22]);
                }

                // Verify the value [dataRegs[23]]; If the value IS NOT !0xFFFF! (valid) add it in the 
                // sliding reference value dictionnary. Else skip. This value will not exist.
                if (isAValidDeltaIPercent(dataRegs[23]) == true)
                {
                    eventInstance.DeltaIPercentage.Add(CEN50160Events.ESOURCE_TYPE.CURRENT_L2, dataRegs[23]);
                }

                // Verify the value [dataRegs[24]]; If the value IS NOT !0xFFFF! (valid) add it in the 
                // sliding reference value dictionnary. Else skip. This value will not exist.
                if (isAValidDeltaIPercent(dataRegs[24]) == true)
                {
                    eventInstance.DeltaIPercentage.Add(CEN50160Events.ESOURCE_TYPE.CURRENT_L3, dataRegs[24]);
                }

                // Verify the value [dataRegs[25]]; If the value IS NOT !0xFFFF! (valid) add it in the 
                // sliding reference value dictionnary. Else skip. This value will not exist.
                if (isAValidDeltaIPercent(dataRegs[25]) == true)
                {
                    eventInstance.DeltaIPercentage.Add(CEN50160Events.ESOURCE_TYPE.CURRENT_AVERAGE, dataRegs[25]);
                }
                #endregion

                // The history timestamp is the event's own date, not the time the record was read.
                CHistoValue entry = new CHistoValue(eventInstance);
                entry.HistoryDateTime = eventInstance.Date;

                (serviceID as CHistory).History.Add(entry);
            } // Foreach ended.

        } // method UpdateServiceValue() ended.

        //------------------------------------------------------------------------------
        private bool CalculateSlidingRefVoltageValue(sbyte value, int refNominal, out double slidingRefVoltageValue)
        {
            bool isValid = false;
            slidingRefVoltageValue = 0.0;
            if (value != NO_VALID_SIGNED_8BITS_VALUE)
            {
                // Offset in percent of nominal, added on top of nominal.
                slidingRefVoltageValue = (value) * (EN50160_SLIDING_VOLTAGE_REF_FACTOR / 100.0) * refNominal + refNominal;
                isValid = true;
            }

            return isValid;
        }

        //------------------------------------------------------------------------------
        private bool CalculateDeltaPercent(byte value, out double deltaPercent)
        {
            bool isValid = false;
            deltaPercent = 0.0;
            if (value != NO_VALID_UNSIGNED_8BITS_VALUE)
            {
                deltaPercent = (value) * EN50160_DELTA_VOLTAGE_REF_FACTOR;
                isValid = true;
            }

            return isValid;
        }

        //------------------------------------------------------------------------------
        private bool isAValidDeltaIPercent(ushort value)
        {
            bool isValid = false;
            if (value != NO_VALID_16BITS_VALUE)
            {
                isValid = true;
            }

            return isValid;
        }

        //------------------------------------------------------------------------------

        private void CalculationOfDispDipInPercent(CEN50160Event anevent)
        {
        }

        public DirisValueEN50160Events()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CEN50160Events();
        }

        //------------------------------------------------------------------------------
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ushort[] data_values = new ushort[1];
            ushort[] rcv_data_values;

            ICmdResult result_value = null;

            ushort nb_entries = 0;
            ushort current_ptr = 0;

            bool Empty_Date = false;

            // get the protocol.
            Rennetix.ProtocolModBus.ProtocolModBus protocol = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;

            // reset del'en-tete
            data_values[0] = FIRST_DATA_VALUE;
            result_value = protocol.Write(s_dev_name, Cfg as ServiceModBusCfg, RESET_READER_PTR, data_values);

            if (result_value != null && result_value.Success == true)
            {
                List<ushort[]> data_register_list = new List<ushort[]>();

                do
                {
                    // Every page after the first needs the advance command before it can be read.
                    if (current_ptr > 0)
                    {
                        // reset the reader Ptr
                        data_values[0] = NEXT_DATA_VALUE;
                        result_value = protocol.Write(s_dev_name, Cfg as ServiceModBusCfg, RESET_READER_PTR, data_values);
                        if (result_value == null || result_value.Success == false)
                        {
                            break;
                        }
                    }

                    // Read the value
                    rcv_data_values = protocol.ReadOperation(EN50160_DATA_PTR, EN50160_DATA_LEN);

                    if (rcv_data_values != null)
                    {
                        nb_entries = rcv_data_values[0];
                        // Register 1 gives the record length in registers, which is used as the
                        // stride through the page.
                        current_ptr = rcv_data_values[1];
                        // we have data
                        for (int itr = 0; itr < nb_entries && Empty_Date == false; itr++)
                        {
                            // Record itr starts at 2 + itr * length; for example, with a length of
                            // 26, record 1 starts at register 28.
                            ushort[] bufcopy = rcv_data_values.Skip(2 + (itr * current_ptr)).Take(current_ptr).ToArray();

                            // An all-zero date marks the end of the log and stops both loops.
                            Empty_Date = IsDateEmpty(bufcopy);

                            if (Empty_Date == false)
                            {
                                data_register_list.Add(bufcopy);
                            }
                        }
                    }
                    else
                    {
                        // read failed
                        result_value = new CmdResult(s_dev_name, Cfg.ServiceName, (short)RequestResult.ERROR, String.Format("Unable to read the data for slave {0}", protocol.SlaveAddress));
                        break;
                    }
                }
                while (nb_entries > 0 && !Empty_Date);

                // A failed read, or a failed advance write, leaves an error result and nothing is
                // sent to the cache.
                if (result_value != null && result_value.Success == true)
                {
                    // transfer the value to the cache
                    SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, data_register_list, null);
                    result_value = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);

                }
            }


            return result_value;
        }

        //------------------------------------------------------------------------------
        private static bool IsDateEmpty(ushort[] dataRegs)
        {
            return (dataRegs[0] == 0x0000) && (dataRegs[1] == 0x0000) && (dataRegs[2] == 0x0000) && (dataRegs[3] == 0x0000);
        }

    }//DirisValueEN50160Event ended.
}

namespace Rennetix.DirisDevice.Services.Cfg.Setup.I35
{
    /// <summary>
    /// <para/> DIRIS i35 EN50160 alarms configuration
    /// <para/> DIRIS Echo2G EE110, DIRIS A20 B31, DIRIS A40 B32, and DIRIS A60 use this service for Q-based events.
    /// </summary>
    public class DirisValueEN50160AlarmsConfigurationI35 : DirisValueEN50160AlarmsConfigurationB30
    {
        public DirisValueEN50160AlarmsConfigurationI35(XElement xml_node_param)
            : base(xml_node_param)
        { }

        //------------------------------------------------------------------------------
        protected override System.Collections.Generic.IList<EnumValue> GetAvailableInputsForAcknowlegement(Protocol.ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableInputsForAcknowlegementEE100();
        }

        //------------------------------------------------------------------------------
        protected override System.Collections.Generic.IList<EnumValue> GetAvailableOutputForReport(Protocol.ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableOutputForReportEE100();
        }

        //------------------------------------------------------------------------------
        protected override System.Collections.Generic.IList<EnumValue> GetAvailableAcknowlegement()
        {
            CAlarmB30 temp = new CAlarmB30();
            temp.AvailableAcknowledgementMethod = new System.Collections.Generic.List<EnumValue>();
            temp.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (short)Acknowledgment.Auto, EnumStringId = AcknowledgementMethodString + Acknowledgment.Auto.ToString() });
            temp.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (short)Acknowledgment.Manual, EnumStringId = AcknowledgementMethodString + Acknowledgment.Manual.ToString() });

            return temp.AvailableAcknowledgementMethod;
        }
    }
}
