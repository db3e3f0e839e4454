/*
 * Reads and writes the value-recording table of a device over Modbus. The table holds m_MaxPoints
 * entries of three registers each: a service id split across two words, then an instance or load
 * index. A read resolves each id to a name through the ServiceIdDictionary singleton and files it
 * under a group: Network (load 0), Load 1 to N, or Option Module (load 255). It also reads the log
 * size from a separate register range. A write flattens the groups back into the table, fills
 * unused slots with 0xFFFF and sends it in one call. Both paths first require
 * CheckTheAvailablityOfThisService to pass, and a write also requires a successful unlock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.DCSDataAccessLayer;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
	public class DirisValueValuesRecordingConfigurationB30 : DirisValueDirisMeterB30Configuration
	{
		//Xml attributes
		protected const string XML_ATTR_NUMBEROFLOADS = "NumberOfLoads";
		protected const string XML_ATTR_MAX_POINT = "MaxPoint";
		protected const string XML_ATTR_ADDRESS_LOGSIZE = "AddressLogSize";
		protected const string XML_ATTR_LENGTH_LOGSIZE = "LengthLogSize";
		/// <summary>
		/// Each of the four fields is 0 when its attribute is missing or cannot be parsed. A
		/// m_MaxPoints of 0 means no entries are decoded and the write sends an empty table.
		/// </summary>
		protected UInt16 m_NumberOfLoads;
		protected UInt16 m_MaxPoints;
		protected UInt16 m_AddressLogSize;
		protected UInt16 m_LengthLogSize;

		protected const string XML_ATTR_SUPPORTED_JBUS_VERSION = "SupportedJBusVersion";
		protected UInt16 m_SupportedJbusVersion;

		/// <summary>
		/// Any recorded id whose name is in this list is filed under the Network group (load 0),
		/// and its index word is ignored.
		/// </summary>
		protected List<string> networkServiceList;

		/// <summary>
		/// Turns a name with an instance number added, such as "IAvgTemperature3", into the base
		/// service name and a zero-based instance index, here 2. The index is written as the third
		/// word of the entry.
		/// </summary>
		protected Dictionary<string, OptionModuleServiceItem> optionModuleDictionary;

		/// <summary>
		/// The order matters: AssignValues takes [0] as the temperature service and [1] as the
		/// analog input service.
		/// </summary>
		protected List<string> optionModuleServices;

		public DirisValueValuesRecordingConfigurationB30(XElement xml_node_param)
			: base(xml_node_param)
		{
			m_protoValue = new ModBusValueList();
			m_serviceValue = new CSectionContentValuesRecording();

			if (xml_node_param != null)
			{
				XAttribute attr = xml_node_param.Attribute(XML_ATTR_NUMBEROFLOADS);
				if (attr != null)
				{
					UInt16.TryParse(attr.Value, out m_NumberOfLoads);
				}
				attr = xml_node_param.Attribute(XML_ATTR_MAX_POINT);
				if (attr != null)
				{
					UInt16.TryParse(attr.Value, out m_MaxPoints);
				}

				attr = xml_node_param.Attribute(XML_ATTR_ADDRESS_LOGSIZE);
				if (attr != null)
				{
					UInt16.TryParse(attr.Value, out m_AddressLogSize);
				}

				attr = xml_node_param.Attribute(XML_ATTR_LENGTH_LOGSIZE);
				if (attr != null)
				{
					UInt16.TryParse(attr.Value, out m_LengthLogSize);
				}

				if (xml_node_param != null)
				{
					attr = xml_node_param.Attribute(XML_ATTR_SUPPORTED_JBUS_VERSION);
					if (attr != null)
					{
						UInt16.TryParse(attr.Value, out m_SupportedJbusVersion);
					}
				}
			}

			networkServiceList = new List<string>();
			networkServiceList.Add("INetworkFreqAvgInst");
			networkServiceList.Add("INetworkV1Avg");
			networkServiceList.Add("INetworkV2Avg");
			networkServiceList.Add("INetworkV3Avg");
			networkServiceList.Add("INetworkVnAvg");
			networkServiceList.Add("INetworkVSysAvg");
			networkServiceList.Add("INetworkVunbAvg");
			networkServiceList.Add("INetworkVnbaAvg");
			networkServiceList.Add("INetworkU12Avg");
			networkServiceList.Add("INetworkU23Avg");
			networkServiceList.Add("INetworkU31Avg");
			networkServiceList.Add("INetworkUSysAvg");
			networkServiceList.Add("INetworkUunbAvg");
			networkServiceList.Add("INetworkUnbaAvg");
			networkServiceList.Add("INetworkTHDV1Inst");
			networkServiceList.Add("INetworkTHDV2Inst");
			networkServiceList.Add("INetworkTHDV3Inst");
			networkServiceList.Add("INetworkTHDU12Inst");
			networkServiceList.Add("INetworkTHDU23Inst");
			networkServiceList.Add("INetworkTHDU31Inst");
			networkServiceList.Add("INetworkTHDVSysInst");
			networkServiceList.Add("INetworkTHDUSysInst");

			optionModuleServices = new List<string>();
			optionModuleServices.Add("IAvgTemperature");
			optionModuleServices.Add("IAnalogInputAbsValAvg");

			optionModuleDictionary = new Dictionary<string, OptionModuleServiceItem>();
			// Each number on the end is one more than the instance index. This matches
			// AssignValues, which adds the stored index plus one to the base name.
			optionModuleDictionary.Add("IAvgTemperature1", new OptionModuleServiceItem("IAvgTemperature", 0));
			optionModuleDictionary.Add("IAvgTemperature2", new OptionModuleServiceItem("IAvgTemperature", 1));
			optionModuleDictionary.Add("IAvgTemperature3", new OptionModuleServiceItem("IAvgTemperature", 2));
			optionModuleDictionary.Add("IAvgTemperature4", new OptionModuleServiceItem("IAvgTemperature", 3));

			optionModuleDictionary.Add("IAnalogInputAbsValAvg1", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 0));
			optionModuleDictionary.Add("IAnalogInputAbsValAvg2", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 1));
			optionModuleDictionary.Add("IAnalogInputAbsValAvg3", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 2));
			optionModuleDictionary.Add("IAnalogInputAbsValAvg4", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 3));
			optionModuleDictionary.Add("IAnalogInputAbsValAvg5", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 4));
			optionModuleDictionary.Add("IAnalogInputAbsValAvg6", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 5));
			optionModuleDictionary.Add("IAnalogInputAbsValAvg7", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 6));
			optionModuleDictionary.Add("IAnalogInputAbsValAvg8", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 7));
		}

		protected override void UpdateServiceValue(object cacheParam = null)
		{
		}

		/// <summary>
		/// When the service is not available, this returns NOT_AVAILABLE without reading anything
		/// from the bus.
		/// </summary>
		public override Services.ICmdResult ReadServiceForced(string s_dev_name, object param)
		{
			Services.ICmdResult res;
			ushort[] regs;
			ProtocolModBus.ProtocolModBus jbus_device = Protocol as ProtocolModBus.ProtocolModBus;
			Services.CSectionContentValuesRecording cont_value_recording = m_serviceValue as Services.CSectionContentValuesRecording;

			if (CheckTheAvailablityOfThisService(Cfg, Protocol))
			{
				regs = jbus_device.ReadOperation(m_Address, m_Length);

				if (regs != null)
				{
					AssignValues(regs);
					// The log size is read separately, and a failure there does not fail the read.
					// LogSize becomes 0 and the result is still OK.
					cont_value_recording.LogSize = GetLogSize(jbus_device);
					res = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
				}
				else
				{
					res = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, Services.Return.READ_FAIL, string.Format("Unable to read the data")) { };
				}
			}
			else
			{
				res = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, Services.Return.NOT_AVAILABLE);
			}
			return res;
		}

		/// <summary>
		/// Combines two words into one value and cuts it to an int, so m_LengthLogSize must be at
		/// least 2. Returns 0 when the read fails.
		/// </summary>
		protected virtual int GetLogSize(ProtocolModBus.ProtocolModBus protocolModBus)
		{
			ushort[] regs = protocolModBus.ReadOperation(m_AddressLogSize, m_LengthLogSize);
			int ret = 0;
			if (regs != null)
			{
				ret = (int)(new TwoWordsModBusValue(regs[0], regs[1])).DoubleValue;
			}
			return ret;
		}

		/// <summary>
		/// Builds the groups in this order: an optional Network group, then Load 1 to N, then
		/// Option Module. Each of the m_MaxPoints entries is then added to one group.
		/// </summary>
		protected virtual void AssignValues(UInt16[] regs)
		{
			Services.CSectionContentValuesRecording cont_value_recording = m_serviceValue as Services.CSectionContentValuesRecording;
			cont_value_recording.MaxPoints = m_MaxPoints;

			List<CValueRecording> valueRecordings = new List<CValueRecording>();
			CValueRecording val;
			double jbus = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
			cont_value_recording.JbusVersion = jbus;

			if (IsSupportNetworkServices())
			{
				val = new CValueRecording() { LoadNumber = 0, LoadName = "Network", IsLoadUsed = true };
				valueRecordings.Add(val);
			}

			List<string> optModules = new List<string>();
			// The position i of each module decides the analog input numbers. A DM2 at position 0
			// adds IAnalogInputAbsValAvg1 and 2, and one at position 1 adds 3 and 4. A TM always
			// adds temperatures 1 to 4. Types not listed add nothing but still move i forward.
			OptionModuleType[] optionModuleTypes = DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, Protocol);
			int i = 0;
			foreach (OptionModuleType item in optionModuleTypes)
			{
				switch (item)
				{
					case OptionModuleType.DM2:
						optModules.Add(String.Format("{0}{1}", optionModuleServices[1], (i * 2 + 1)));
						optModules.Add(String.Format("{0}{1}", optionModuleServices[1], (i * 2 + 2)));
						break;
					case OptionModuleType.TM:
						optModules.Add(String.Format("{0}{1}", optionModuleServices[0], 1));
						optModules.Add(String.Format("{0}{1}", optionModuleServices[0], 2));
						optModules.Add(String.Format("{0}{1}", optionModuleServices[0], 3));
						optModules.Add(String.Format("{0}{1}", optionModuleServices[0], 4));
						break;
				}
				i++;
			}

			// Loads start as unused and are marked used only when an entry points to them.
			for (int j = 1; j <= m_NumberOfLoads; j++)
			{
				val = new CValueRecording() { LoadNumber = j, LoadName = String.Format("Load {0}", j.ToString()), IsLoadUsed = false };
				valueRecordings.Add(val);
			}
			// Z = 255 because available channel of option modules from register is byte (max value is 255)
			val = new CValueRecording() { LoadNumber = 255, LoadName = "Option Module", IsLoadUsed = (optModules.Count > 0) ? true : false };
			val.OptionModuleServices = optModules;
			valueRecordings.Add(val);

			// Entry k uses registers 3k to 3k+2, so m_Length must be at least 3 × m_MaxPoints. For
			// k = 2, registers 6 and 7 hold the id and register 8 holds the index.
			for (int k = 0; k < m_MaxPoints; k++)
			{
				int id = (int)(new TwoWordsModBusValue(regs[3 * k + 0], regs[3 * k + 1])).DoubleValue;
				string serviceName = ServiceIdDictionary.GetInstance().GetNameFromId(id);
				if (networkServiceList.Contains(serviceName))
				{
					val = valueRecordings.Where(p => p.LoadNumber == 0).FirstOrDefault();
				}
				else if ((optionModuleServices.Contains(serviceName)) && (optModules.Count > 0))
				{
					val = valueRecordings.Where(p => p.LoadNumber == 255).FirstOrDefault();
					val.OptionModuleServices = optModules;
					// The stored zero-based index becomes a number on the end of the name:
					// IAvgTemperature with index 2 becomes IAvgTemperature3. A name that matches
					// no connected module is emptied, so it is dropped below.
					serviceName = String.Format("{0}{1}", serviceName, regs[3 * k + 2] + 1);
					if (!optModules.Contains(serviceName))
						serviceName = string.Empty;
				}
				else
				{
					// Maps index 0 to Load 1, and so on. This branch also handles option module
					// services when no module is connected. An index that matches no group gives
					// null, and the entry is skipped.
					val = valueRecordings.Where(p => (p.LoadNumber - 1) == regs[3 * k + 2]).FirstOrDefault();
				}
				// Skips entries that have no group, and names that were emptied or could not be
				// resolved.
				if ((val != null) && (!String.IsNullOrEmpty(serviceName)))
				{
					val.MeasurementValues.Add(serviceName);
					val.IsLoadUsed = true;
				}
			}
			cont_value_recording.ValueRecordings = valueRecordings;
		}

		/// <summary>
		/// Virtual so that a derived class can leave out the Network group. Here it is always
		/// included.
		/// </summary>
		protected virtual bool IsSupportNetworkServices()
		{
			return (true);
		}

		public override Services.ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, Services.CValue value, Protocol.Protocol protocol)
		{
			Services.ICmdResult res = null;
			ushort[] write_vals, instanceDataRegisters;
			ProtocolModBus.ProtocolModBus jbus_device = protocol as ProtocolModBus.ProtocolModBus;
			ProtocolModBus.ServiceModBusCfg jbus_serv = service as ProtocolModBus.ServiceModBusCfg;
			Services.CSectionContentValuesRecording cont_value_recording = value as Services.CSectionContentValuesRecording;

			if (cont_value_recording != null)
			{
				if (CheckTheAvailablityOfThisService(Cfg, Protocol))
				{
					res = UnlockRegister(s_dev_name, service, value, protocol);
					// When the unlock fails, its result is returned and nothing is written.
					if (res != null && res.Success)
					{
						// Every slot starts as 0xFFFF, so slots past the last recorded value are
						// written with that filler.
						write_vals = new ushort[m_MaxPoints * 3];
						for (int i = 0; i < write_vals.Length; i++)
							write_vals[i] = 0xFFFF;
						// This counts register offsets, not entries, and moves forward three at a
						// time. With m_MaxPoints 2, it reaches 6 after two entries, 6 / 3 is not
						// below 2, and every later value is dropped.
						int loadCounter = 0;
						foreach (Services.CValueRecording valueRecording in cont_value_recording.ValueRecordings)
						{
							for (int j = 0; j < valueRecording.MeasurementValues.Count; j++)
							{
								if (((loadCounter / 3) >= m_MaxPoints))
								{
									break;
								}
								string serviceName = valueRecording.MeasurementValues[j];
								if (!String.IsNullOrEmpty(serviceName))
								{
									OptionModuleServiceItem optionModuleServiceItem;
									// Option names with a number on the end are turned back into
									// their base service name before the id lookup, and the
									// dictionary entry is kept to supply the index word.
									if (optionModuleDictionary.Keys.Contains(serviceName))
									{
										optionModuleServiceItem = optionModuleDictionary[serviceName];
										serviceName = optionModuleServiceItem.ServiceName;
									}
									else
									{
										optionModuleServiceItem = null;
									}
									int id = ServiceIdDictionary.GetInstance().GetIdFromName(serviceName);
									instanceDataRegisters = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(id);
									write_vals[loadCounter] = instanceDataRegisters[0];
									write_vals[loadCounter + 1] = instanceDataRegisters[1];
									// For Network the index word is 0, and for a load it is
									// LoadNumber − 1. For the option group it is the dictionary's
									// instance index, and it stays 0xFFFF when the name has no
									// dictionary entry.
									if (valueRecording.LoadNumber == 0)
										write_vals[loadCounter + 2] = 0;
									else if (valueRecording.LoadNumber == 255)
									{
										if (optionModuleServiceItem != null)
											write_vals[loadCounter + 2] = optionModuleServiceItem.InstanceIndex;
									}
									else
										write_vals[loadCounter + 2] = (ushort)(valueRecording.LoadNumber - 1);
									loadCounter += 3;
								}
							}
						}
						// The whole table is written at m_Address in a single call, and that
						// call's result is returned.
						res = jbus_device.Write(s_dev_name, jbus_serv, m_Address, write_vals);
					}
				}
				else
				{
					res = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, Return.NOT_AVAILABLE);
				}

			}
			else
			{
				// Returned when the value is not a value-recording container, and the device is
				// never contacted.
				res = new Rennetix.Protocol.CmdResult(s_dev_name, jbus_serv.ServiceName, Services.Return.WRITE_FAIL);
			}

			return res;
		}
	}
}
