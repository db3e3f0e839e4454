/*
 * Reads and writes the I35 values-recording setup, which has three parts: a specific settings
 * word, a table of up to m_MaxPoints recorded measurements each tied to a load, and the log size.
 * Each table entry takes three registers: two words encoding a measurement id and one zero-based
 * load number. ReadServiceForced turns the table into one CValueRecording per load with the
 * measurement names attached. WriteServiceForced unlocks the registers, writes the settings word,
 * then rebuilds and writes the full table. Ids and names are translated through the shared
 * ServiceIdDictionary.
 */
using Rennetix.DCSDataAccessLayer;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueValuesRecordingConfigurationI35 : DirisValueValuesRecordingConfigurationB30
    {
        /// <summary>
        /// Register address of the Map0/Map1 settings word. It stays 0 when the XML node is null or
        /// the attribute is missing or unparsable.
        /// </summary>
        protected const string XML_ATTR_SPECIFIC_SETTINGS_ADDRESS = "SpecificSettingsAddress";
        protected ushort m_SpecificSettingsAddress;

        public DirisValueValuesRecordingConfigurationI35(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute juAttribute = xml_node_param.Attribute(XML_ATTR_SPECIFIC_SETTINGS_ADDRESS);
                if (juAttribute != null)
                {
                    ushort.TryParse(juAttribute.Value, out m_SpecificSettingsAddress);
                }
            }

            // Replaces the base service value so that both read and write can cast to
            // CSectionContentValuesRecordingI35.
            m_serviceValue = new CSectionContentValuesRecordingI35();
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult resultOperation = null;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentValuesRecordingI35 valuesRecordingRef = m_serviceValue as CSectionContentValuesRecordingI35;

            // MaxPoints is set before any read, so it is reported even when the reads fail.
            valuesRecordingRef.MaxPoints = (int)m_MaxPoints;

            // If this one-register read fails, the method returns an internal error without
            // reading the table or the log size.
            ushort[] regs = protocolModBus.ReadOperation(m_SpecificSettingsAddress, 1);
            if (regs != null)
            {
                valuesRecordingRef.SpecificSettings = GetSpecificSettingsFromWord(regs[0]);

                // The loop below indexes up to regs[3 * m_MaxPoints - 1], so this block must be at
                // least that long.
                regs = protocolModBus.ReadOperation(m_Address, m_Length);

                // If the table read fails, ValueRecordings becomes this empty list rather than a
                // list of unused loads.
                List<CValueRecording> valueRecordingsRef = new List<CValueRecording>();

                if (regs != null)
                {
                    // Creates one entry per load, numbered from 1, each with a default name and
                    // marked unused until a table entry refers to it.
                    for (int loadCounter = 1; loadCounter <= m_NumberOfLoads; loadCounter++)
                    {
                        CValueRecording valueRecording = new CValueRecording() { LoadNumber = loadCounter, LoadName = string.Format("Load {0}", loadCounter.ToString()), IsLoadUsed = false };
                        valueRecordingsRef.Add(valueRecording);
                    }

                    for (int i = 0; i < m_MaxPoints; i++)
                    {
                        // Example: entry i = 2 uses regs[6] and regs[7] for the measurement and
                        // regs[8] for the load.
                        var measure = new TwoWordsModBusValue(regs[3 * i + 0], regs[3 * i + 1]).DoubleValue;
                        ushort loadNumber = regs[3 * i + 2];

                        // The integer part of the two-word value is the id looked up in
                        // ServiceIdDictionary. A null or empty name skips the entry.
                        int jbusid = (int)(measure);
                        string serviceName = ServiceIdDictionary.GetInstance().GetNameFromId(jbusid);
                        // The stored load number is zero-based, so 0 matches load 1. With N loads,
                        // any value of N or above matches nothing and the entry is ignored; this
                        // includes the 0xFFFF that the write fills empty slots with.
                        var load = valueRecordingsRef.Where(p => p.LoadNumber - 1 == loadNumber).FirstOrDefault();
                        if (load != null && !string.IsNullOrEmpty(serviceName))
                        {
                            load.MeasurementValues.Add(serviceName);
                            load.IsLoadUsed = true;
                        }
                    }
                }

                valuesRecordingRef.ValueRecordings = valueRecordingsRef;

                // If the log size read fails, LogSize keeps its previous value and the method
                // still returns success.
                regs = protocolModBus.ReadOperation(m_AddressLogSize, m_LengthLogSize);
                if (regs != null)
                {
                    valuesRecordingRef.LogSize = (int)new TwoWordsModBusValue(regs[0], regs[1]).DoubleValue;
                }

                resultOperation = new Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                resultOperation = new Protocol.CmdResult(s_dev_name, Cfg.ServiceName, (int)EnumGenMessageCode.ERROR_INTERNAL, "Unable to read the data");
            }

            return resultOperation;
        }

        /// <summary>
        /// A word of 0 gives Map0 and 1 gives Map1. Any other word falls back to Map0.
        /// </summary>
        private SpecificSettingsTI GetSpecificSettingsFromWord(ushort value)
        {
            SpecificSettingsTI setting = SpecificSettingsTI.Map0;
            switch (value)
            {
                case (ushort)0:
                    {
                        setting = SpecificSettingsTI.Map0;
                        break;
                    }
                case (ushort)1:
                    {
                        setting = SpecificSettingsTI.Map1;
                        break;
                    }
            }

            return setting;
        }

        /// <summary>
        /// The order is unlock, then the settings word, then the table. Each step runs only if the
        /// previous result is non-null and successful, and the first failing result is returned. A
        /// value that is not a CSectionContentValuesRecordingI35 gives a parameter error without
        /// touching the device.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult returnValue = null;
            ushort[] writeValue;
            ProtocolModBus.ProtocolModBus protoMB = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modbusCfg = service as ServiceModBusCfg;

            CSectionContentValuesRecordingI35 valuesRecordingRef = value as CSectionContentValuesRecordingI35;

            //check if writevalus are correct
            if (valuesRecordingRef != null)
            {
                returnValue = UnlockRegister(s_dev_name, service, value, protocol);

                if (returnValue != null && returnValue.Success == true)
                {
                    //write the settings
                    writeValue = new ushort[1];
                    writeValue[0] = SetSpecificSettingsFromWord(valuesRecordingRef.SpecificSettings);
                    returnValue = protoMB.Write(s_dev_name, modbusCfg, m_SpecificSettingsAddress, writeValue);

                    if (returnValue != null && returnValue.Success == true)
                    {
                        //write the values
                        writeValue = new ushort[m_MaxPoints * 3];
                        // Every register starts at 0xFFFF, so slots not filled by a measurement
                        // read back as entries that match no load.
                        for (int index = 0; index < writeValue.Length; index++)
                        {
                            writeValue[index] = 0xFFFF;
                        }

                        #region added measures

                        // Measurements are packed by load and then in list order, skipping null or
                        // empty names. measCounter is the next free register.
                        int measCounter = 0;
                        foreach (var valueLoad in valuesRecordingRef.ValueRecordings)
                        {
                            for (int valueIndex = 0; valueIndex < valueLoad.MeasurementValues.Count; valueIndex++)
                            {
                                string measurementValueName = valueLoad.MeasurementValues[valueIndex];
                                if (!string.IsNullOrEmpty(measurementValueName))
                                {
                                    // Example: m_MaxPoints = 2 gives 6 registers, and entries go
                                    // at 0 and 3. A third measurement sees 6 + 2 >= 6 and returns
                                    // a parameter error. By then the unlock and the settings word
                                    // have already been written, but the table has not.
                                    if (measCounter + 2 >= writeValue.Length)
                                    {
                                        return new Protocol.CmdResult(s_dev_name, modbusCfg.ServiceName, (int)EnumGenMessageCode.ERROR_METHODPARAM);
                                    }
                                    // The name is mapped back to its id, which is split into two
                                    // words for registers measCounter and measCounter + 1.
                                    int measurementValueId = ServiceIdDictionary.GetInstance().GetIdFromName(measurementValueName);
                                    ushort[] valueWords = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(measurementValueId);
                                    writeValue[measCounter] = valueWords[0];
                                    writeValue[measCounter + 1] = valueWords[1];
                                    // The load number is stored zero-based, matching the
                                    // comparison in ReadServiceForced.
                                    writeValue[measCounter + 2] = (ushort)(valueLoad.LoadNumber - 1);
                                    measCounter += 3;
                                }
                            }
                        }

                        #endregion added measures

                        // The whole table, 3 × m_MaxPoints registers, is written at m_Address in
                        // one call.
                        returnValue = protoMB.Write(s_dev_name, modbusCfg, m_Address, writeValue);
                    }
                }
            }
            else
            {
                returnValue = new Protocol.CmdResult(s_dev_name, modbusCfg.ServiceName, (int)EnumGenMessageCode.ERROR_METHODPARAM);
            }

            return returnValue;
        }

        /// <summary>
        /// Map0 writes 0 and Map1 writes 1. Any other value writes 0.
        /// </summary>
        private ushort SetSpecificSettingsFromWord(SpecificSettingsTI value)
        {
            ushort setting = 0;
            switch (value)
            {
                case SpecificSettingsTI.Map0:
                    {
                        setting = 0;
                        break;
                    }
                case SpecificSettingsTI.Map1:
                    {
                        setting = 1;
                        break;
                    }
            }

            return setting;
        }
    }
}
