/*
 * Maps a block of logical alarm definitions between Modbus registers and a
 * CSectionContentAlarmsB30 section. Each alarm takes 24 words: a status flag, six coded settings
 * and delays, then a 16-word name. Blocks are spaced m_OccurencesOffset words apart starting at
 * m_Address. ReadServiceForced rebuilds the cached section block by block, and also attaches the
 * selectable input and output lists and the device I/O counts to each alarm. WriteServiceForced
 * runs an unlock, write and save sequence for each alarm, up to m_NumberofAlarms of them. It keeps
 * the first failure but still tries the remaining alarms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
	public class DirisValueLogicalAlarmsConfigurationIO10 : DirisValueAlarmsConfigurationB30
	{
		/// <summary>
		/// Reads the optional block spacing from the XML node, then replaces the base class's
		/// protocol and service values with a Modbus list and an alarm section.
		/// </summary>
		public DirisValueLogicalAlarmsConfigurationIO10(XElement xml_node_param) : base(xml_node_param)
		{
			if (xml_node_param != null)
			{
				XAttribute xattribute = xml_node_param.Attribute(DirisValueLogicalAlarmsConfigurationIO10.XML_ATTR_OCCURENCESOFFSET);
				if (xattribute != null)
				{
					// TryParse writes 0 when the text is not a valid ushort, so a bad value acts
					// like a missing attribute: the step is 0 and every alarm uses m_Address.
					ushort.TryParse(xattribute.Value, out this.m_OccurencesOffset);
				}
			}
			this.m_protoValue = new ModBusValueList();
			this.m_serviceValue = new CSectionContentAlarmsB30();
		}

		/// <summary>
		/// Left empty because in this class the section is filled only by ReadServiceForced.
		/// </summary>
		protected override void UpdateServiceValue(object cacheParam = null)
		{
		}

		/// <summary>
		/// Reads m_NumberofAlarms blocks of m_Length words each and appends one alarm per block to
		/// the cached section, after clearing any alarms kept from an earlier read.
		/// </summary>
		public override ICmdResult ReadServiceForced(string s_dev_name, object param)
		{
			ICmdResult result;
			ProtocolModBus.ProtocolModBus protocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
			CSectionContentAlarmsB30 csectionContentAlarmsB = this.m_serviceValue as CSectionContentAlarmsB30;
			ushort address = this.m_Address;
			bool flag = false;
			// The list is cleared first so repeated reads don't pile up alarms. If a read fails
			// part-way, the alarms already added stay in the section while the error result is
			// returned.
			csectionContentAlarmsB.Alarms.Clear();
			for (int i = 0; i < (int)this.m_NumberofAlarms; i++)
			{
				// Each returned block must hold at least 24 words, because indexes up to 7 and the
				// copy of words 8 to 23 depend on it.
				ushort[] words = protocolModBus.ReadOperation(address, this.m_Length, null);
				if (words == null)
				{
					flag = true;
					break;
				}
				CLogicalAlarmB30 clogicalAlarmB = new CLogicalAlarmB30();
				this.UpdateAlarmName(clogicalAlarmB);
				// Any nonzero status word reads as YES; the write path only ever writes 0 or 1.
				clogicalAlarmB.Status = ((words[0] == 0) ? YesNoStatus.NO : YesNoStatus.YES);
				clogicalAlarmB.Criticality = this.GetCriticality(words[1]);
				clogicalAlarmB.AcknowledgementMethod = this.GetAcknowledgementMethod(words[2]);
				clogicalAlarmB.InputAcknowledgement = this.GetInputForAcknowlegement(words[3]);
				clogicalAlarmB.OutputReport = this.GetOutputForReport(words[4]);
				// Word 5 is decoded with the same mapping as the acknowledgement input in word 3.
				clogicalAlarmB.LogicalInput = this.GetInputForAcknowlegement(words[5]);
				clogicalAlarmB.StartupDelay = (double)words[6];
				clogicalAlarmB.DropoutDelay = (double)words[7];
				ushort[] srcArray = new ushort[16];
				// Words 8 to 23 hold the name, which is decoded by the shared reverse-word string
				// helper.
				Array.Copy(words, 8, srcArray, 0, 16);
				clogicalAlarmB.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(srcArray);
				clogicalAlarmB.AvailableInputList = this.GetAvailableInputs();
				clogicalAlarmB.AvailableOutputList = this.GetAvailableOutput();
				clogicalAlarmB.NoOfDeviceInput = (int)this.m_NoOfDeviceInput;
				clogicalAlarmB.NoOfDeviceOutput = (int)this.m_NoOfDeviceOutput;
				csectionContentAlarmsB.Alarms.Add(clogicalAlarmB);
				// For example, with m_Address 1000 and a step of 32, three alarms are read at
				// 1000, 1032 and 1064.
				address += this.m_OccurencesOffset;
			}
			if (!flag)
			{
				result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, this.ServiceValue);
			}
			else
			{
				// The format call has no arguments, so it returns the text unchanged; -4 is the
				// same code the write path uses when a write fails.
				result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
			}
			return result;
		}

		public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
		{
			ICmdResult cmdResult = null;
			ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
			ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
			CSectionContentAlarmsB30 csectionContentAlarmsB = value as CSectionContentAlarmsB30;
			if (csectionContentAlarmsB != null)
			{
				// The buffer is reused for every alarm and indexes 0 to 23, so m_Length must be at
				// least 24.
				ushort[] array = new ushort[(int)this.m_Length];
				int num = 0;
				ICmdResult failure = null;
				foreach (CLogicalAlarmB30 clogicalAlarmB in csectionContentAlarmsB.Alarms)
				{
					// The register is unlocked again before each alarm. If the unlock fails, that
					// alarm is skipped and its failed result is kept.
					cmdResult = this.UnlockRegister(s_dev_name, service, value, protocol);
					if (cmdResult != null && cmdResult.Success)
					{
						// These word positions mirror the decoding in ReadServiceForced, so any
						// change to the layout must be made in both methods.
						array[0] = (ushort)((clogicalAlarmB.Status == YesNoStatus.NO) ? 0 : 1);
						array[1] = this.SetCriticality(clogicalAlarmB.Criticality);
						array[2] = this.SetAcknowledgementMethod(clogicalAlarmB.AcknowledgementMethod);
						array[3] = this.SetInputForAcknowlegement(clogicalAlarmB.InputAcknowledgement);
						array[4] = this.SetOutputForReport(clogicalAlarmB.OutputReport);
						array[5] = this.SetInputForAcknowlegement(clogicalAlarmB.LogicalInput);
						array[6] = (ushort)clogicalAlarmB.StartupDelay;
						array[7] = (ushort)clogicalAlarmB.DropoutDelay;
						// The name is encoded into exactly 16 words to fill words 8 to 23.
						ushort[] wordsReverseValueFromString = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(clogicalAlarmB.Name, 16);
						array[8] = wordsReverseValueFromString[0];
						array[9] = wordsReverseValueFromString[1];
						array[10] = wordsReverseValueFromString[2];
						array[11] = wordsReverseValueFromString[3];
						array[12] = wordsReverseValueFromString[4];
						array[13] = wordsReverseValueFromString[5];
						array[14] = wordsReverseValueFromString[6];
						array[15] = wordsReverseValueFromString[7];
						array[16] = wordsReverseValueFromString[8];
						array[17] = wordsReverseValueFromString[9];
						array[18] = wordsReverseValueFromString[10];
						array[19] = wordsReverseValueFromString[11];
						array[20] = wordsReverseValueFromString[12];
						array[21] = wordsReverseValueFromString[13];
						array[22] = wordsReverseValueFromString[14];
						array[23] = wordsReverseValueFromString[15];
						// The address step is m_OccurencesOffset, the same step that reading uses.
						cmdResult = protocolModBus.Write(s_dev_name, serviceModBusCfg, (ushort)((int)this.m_Address + num * (int)this.m_OccurencesOffset), array);
						if (cmdResult != null && cmdResult.Success)
						{
							cmdResult = this.SaveRegister(s_dev_name, service, value, protocol);
						}
					}
					// Only the first failure is kept, and the loop goes on so the later alarms are
					// still written.
					if (failure == null && (cmdResult == null || !cmdResult.Success))
					{
						failure = cmdResult ?? new CmdResult(s_dev_name, serviceModBusCfg.ServiceName, -4, "Unable to write the data");
					}
					int num2 = num;
					num = num2 + 1;
					// num counts the alarms that have been processed, so alarms beyond
					// m_NumberofAlarms in the list are never written.
					if ((ushort)num == this.m_NumberofAlarms)
					{
						break;
					}
				}
				// The first failure is returned if any alarm failed; otherwise the last result,
				// or a success result for an empty list.
				return failure ?? cmdResult ?? new CmdResultOK(s_dev_name, serviceModBusCfg.ServiceName, value);
			}
			// -2 is returned when the value is not an alarm section.
			return new CmdResult(s_dev_name, serviceModBusCfg.ServiceName, -2);
		}

		/// <summary>
		/// Offers the input codes 255 and 0 to 3, with 255 first. Each string id is the prefix plus
		/// the Inputs enum name for that code.
		/// </summary>
		protected virtual IList<EnumValue> GetAvailableInputs()
		{
			List<EnumValue> list = new List<EnumValue>();
			list.Add(new EnumValue
			{
				Value = 255,
				EnumStringId = m_InputEnumToStringIdPrefix + ((Inputs)255).ToString()
			});
			list.Add(new EnumValue
			{
				Value = 0,
				EnumStringId = m_InputEnumToStringIdPrefix + ((Inputs)0).ToString()
			});
			list.Add(new EnumValue
			{
				Value = 1,
				EnumStringId = m_InputEnumToStringIdPrefix + ((Inputs)1).ToString()
			});
			list.Add(new EnumValue
			{
				Value = 2,
				EnumStringId = m_InputEnumToStringIdPrefix + ((Inputs)2).ToString()
			});
			list.Add(new EnumValue
			{
				Value = 3,
				EnumStringId = m_InputEnumToStringIdPrefix + ((Inputs)3).ToString()
			});
			return list;
		}

		/// <summary>
		/// Offers the output codes 8, 0 and 1, in that order, with string ids built from the
		/// Outputs enum names.
		/// </summary>
		protected virtual IList<EnumValue> GetAvailableOutput()
		{
			List<EnumValue> list = new List<EnumValue>();
			list.Add(new EnumValue
			{
				Value = 8,
				EnumStringId = m_OutputEnumToStringIdPrefix + ((Outputs)8).ToString()
			});
			list.Add(new EnumValue
			{
				Value = 0,
				EnumStringId = m_OutputEnumToStringIdPrefix + ((Outputs)0).ToString()
			});
			list.Add(new EnumValue
			{
				Value = 1,
				EnumStringId = m_OutputEnumToStringIdPrefix + ((Outputs)1).ToString()
			});
			return list;
		}

		/// <summary>
		/// Adds or replaces the "Name" dependency entry, so each alarm carries exactly one. Its
		/// minimum version is m_Name32ByteJBusVersion, and it is always flagged as supported.
		/// </summary>
		private void UpdateAlarmName(CAlarmB30 alarm)
		{
			bool isSupportedInCurrentVersion = true;
			if (alarm.PropertyDependencyDictionary.Keys.Contains("Name"))
			{
				alarm.PropertyDependencyDictionary["Name"] = new CPropertyDependencyItem
				{
					MinJbusVersion = (double)this.m_Name32ByteJBusVersion,
					IsSupportedInCurrentVersion = isSupportedInCurrentVersion
				};
				return;
			}
			alarm.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem
			{
				MinJbusVersion = (double)this.m_Name32ByteJBusVersion,
				IsSupportedInCurrentVersion = isSupportedInCurrentVersion
			});
		}

		protected const string XML_ATTR_OCCURENCESOFFSET = "OccurencesOffset";

		/// <summary>
		/// This is the word distance between consecutive alarm blocks, used by both the read and
		/// the write path.
		/// </summary>
		protected ushort m_OccurencesOffset;
	}
}
