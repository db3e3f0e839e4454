/*
 * Decodes and writes the A40 values-recording table, in which each recording point takes three
 * registers: two words of service ID and one word of zero-based load index. AssignValues turns the
 * register block into one entry per load and marks a load as used once any recorded service is
 * attached to it. WriteServiceForced rebuilds the same block from the edited section value.
 * Writing runs unlock, then the block write, then save, and returns as soon as a step fails.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    public class DirisValueValuesRecordingConfigurationNewA40 : DirisValueValuesRecordingConfigurationB30
    {
       
        public DirisValueValuesRecordingConfigurationNewA40(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Returning false means AssignValues adds no Network entry at load number 0, so the list
        /// starts at Load 1.
        /// </summary>
        protected override bool IsSupportNetworkServices()
        {
            return false;
        }

        protected override void AssignValues(ushort[] regs)
        {
            var sectionValue = m_serviceValue as CSectionContentValuesRecording;
            sectionValue.MaxPoints = m_MaxPoints;
            List<CValueRecording> list = new List<CValueRecording>();
            CValueRecording rec;
            double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
            sectionValue.JbusVersion = jbusVersion;
            if (IsSupportNetworkServices())
            {
                // add nework 
                rec = new CValueRecording();
                rec.LoadNumber = 0;
                rec.LoadName = "Network";
                rec.IsLoadUsed = true;
                list.Add(rec);
            }
            // Every load from 1 to m_NumberOfLoads is listed, even if nothing is recorded on it,
            // and each starts out unused.
            for (int i = 1; i <= m_NumberOfLoads; i++)
            {
                rec = new CValueRecording();
                rec.LoadNumber = i;
                rec.LoadName = string.Format("Load {0}", i.ToString());
                rec.IsLoadUsed = false;
                list.Add(rec);
            }
            for (int i = 0; i < m_MaxPoints; i++)
            {
                // Point i occupies registers 3i to 3i+2: point 2 reads registers 6 and 7 for its
                // service ID and register 8 for its load index.
                int serviceID = (int)new TwoWordsModBusValue(regs[3 * i + 0], regs[3 * i + 1]).DoubleValue;
                var serviceName = ServiceIdDictionary.GetInstance().GetNameFromId(serviceID);              
                CValueRecording tmpRecording;
                // Services in networkServiceList are attached to Load 1, whatever their load
                // register holds.
                if (networkServiceList.Contains(serviceName))// Specail case 
                {
                    tmpRecording = list.Where(p => p.LoadNumber == 1).FirstOrDefault();
                }
                else
                {
                    // Otherwise the load index is zero-based, so a register value of 2 attaches
                    // the service to Load 3; a value with no matching load, such as 0xFFFF, leaves
                    // the point unassigned.
                    tmpRecording = list.Where(p => p.LoadNumber - 1 == regs[3 * i + 2]).FirstOrDefault();
                }
                // Points whose ID has no known service name are dropped as well.
                if (tmpRecording != null && !string.IsNullOrEmpty(serviceName))
                {
                    tmpRecording.MeasurementValues.Add(serviceName);
                    tmpRecording.IsLoadUsed = true;
                }

            }

            sectionValue.ValueRecordings = list;

        }


        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            ProtocolModBus.ProtocolModBus modbusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg serviceModbus = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentValuesRecording sectionValue = value as CSectionContentValuesRecording;
            // A value of the wrong type, or a service not available on this device, returns result
            // code -2 before anything is unlocked.
            if (sectionValue == null)
            {
                result = new CmdResult(s_dev_name, service.ServiceName,-2);
                return result;
            }
            if (!CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -2);
                return result;
            }
            result = UnlockRegister(s_dev_name, service, value, protocol);
            if (result == null || !result.Success)
            {
                return result;
            }
            // 0xFFFF fills every point the edited list does not use, so points beyond the last
            // measurement are written as 0xFFFF rather than keeping their old device values.
            ushort[] registerValues = new ushort[m_MaxPoints * 3];
            for (int i = 0; i < registerValues.Length; i++)
            {
                registerValues[i] = 0xFFFF;
            }
            int opIndex = 0;
            foreach (var recording in sectionValue.ValueRecordings)
            {
                for (int k = 0; k < recording.MeasurementValues.Count; k++)
                {
                    // Once m_MaxPoints points are filled, further measurements are ignored; the
                    // break leaves only the inner loop, and each later recording breaks at once.
                    if (opIndex / 3 == m_MaxPoints)
                    {
                        break;
                    }
                    string measurementServiceName = recording.MeasurementValues[k];
                    if (string.IsNullOrEmpty(measurementServiceName))
                    {
                        // Empty names are skipped without using a point slot.
                        continue;
                    }
                    OptionModuleServiceItem option;
                    // An option-module entry maps the displayed name to the real service name and
                    // supplies the instance index used for the load word below.
                    if (optionModuleDictionary.Keys.Contains(measurementServiceName))
                    {
                        option = optionModuleDictionary[measurementServiceName];
                        measurementServiceName = option.ServiceName;
                    }
                    else
                    {
                        option = null;
                    }
                    int serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(measurementServiceName);
                    var words = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(serviceId);
                    registerValues[opIndex] = words[0];
                    registerValues[opIndex + 1] = words[1];
                    // The load word is the reverse of AssignValues: load 0 writes 0, load 255
                    // writes the option module's instance index or keeps 0xFFFF when there is no
                    // option, and load 3 writes 2.
                    if (recording.LoadNumber == 0)
                        registerValues[opIndex + 2] = 0;
                    else if (recording.LoadNumber == 255)// network  only one
                    {
                        if (option != null)
                            registerValues[opIndex + 2] = option.InstanceIndex;
                    }
                    else
                        registerValues[opIndex + 2] = (ushort)(recording.LoadNumber - 1);

                    opIndex += 3;

                }
            }


            // The whole block is written at m_Address in one call, and it is saved only if that
            // write succeeded.
            result = modbusProtocol.Write(s_dev_name, serviceModbus, m_Address, registerValues);


            if (result != null && result.Success)
            {
                result = SaveRegister(s_dev_name, serviceModbus, value, protocol);
            }
            return result;
        }
    }
}
