/*
 * Converts a single Modbus register, the average integration period, to and from the
 * IntegrationPeriod value of a CSectionContentMeasurementB30 section. Reading decodes word 0 of
 * the register block through one switch. Writing encodes the enum back through a matching switch,
 * inside an unlock, write and save sequence.
 */
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
	public class DirisValueMeasurementConfigurationIO20 : DirisValueDirisMeterB30Configuration
	{
		public DirisValueMeasurementConfigurationIO20(XElement xml_node_param) : base(xml_node_param)
		{
			this.m_protoValue = new ModBusValueList();
			this.m_serviceValue = new CSectionContentMeasurementB30();
		}

		/// <summary>
		/// Left empty because the section is filled only by ReadServiceForced.
		/// </summary>
		protected override void UpdateServiceValue(object cacheParam = null)
		{
		}

		public override ICmdResult ReadServiceForced(string s_dev_name, object param)
		{
			ICmdResult result;
			ProtocolModBus.ProtocolModBus protocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
			CSectionContentMeasurementB30 csectionContentMeasurementB = this.m_serviceValue as CSectionContentMeasurementB30;
			// The whole m_Length block is read, but only word 0 is used.
			ushort[] words = protocolModBus.ReadOperation(this.m_Address, this.m_Length, null);
			if (words != null)
			{
				csectionContentMeasurementB.IntegrationPeriodAvg = this.GetSuitableLoadIntegrationPeriodForValue(words[0]);
				result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, this.ServiceValue);
			}
			else
			{
				// -4 reports a failed read; the cached section is left as it was.
				result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
			}
			return result;
		}

		/// <summary>
		/// For example, a register value of 12 decodes to MIN30EV, and GetSuitableLoadValueforEnum
		/// turns MIN30EV back into 12.
		/// </summary>
		protected IntegrationPeriod GetSuitableLoadIntegrationPeriodForValue(ushort regval)
		{
			// Register values with no case, such as 0 or 7, decode to MIN2.
			IntegrationPeriod result = IntegrationPeriod.MIN2;
			switch (regval)
			{
			case 1:
				result = IntegrationPeriod.MIN2;
				break;
			case 2:
				result = IntegrationPeriod.MIN3;
				break;
			case 3:
				result = IntegrationPeriod.MIN151EV;
				break;
			case 4:
				result = IntegrationPeriod.MIN152EV;
				break;
			case 5:
				result = IntegrationPeriod.MIN5;
				break;
			case 6:
				result = IntegrationPeriod.MIN153EV;
				break;
			case 10:
				result = IntegrationPeriod.MIN10;
				break;
			case 12:
				result = IntegrationPeriod.MIN30EV;
				break;
			case 15:
				result = IntegrationPeriod.MIN15;
				break;
			case 20:
				result = IntegrationPeriod.MIN20;
				break;
			case 30:
				result = IntegrationPeriod.MIN30;
				break;
			case 60:
				result = IntegrationPeriod.S60;
				break;
			}
			return result;
		}

		public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
		{
			ICmdResult result = null;
			ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
			ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
			CSectionContentMeasurementB30 csectionContentMeasurementB = value as CSectionContentMeasurementB30;
			if (csectionContentMeasurementB != null)
			{
				// Each step runs only if the previous one succeeded, and the first failed result
				// is returned as is.
				result = this.UnlockRegister(s_dev_name, service, value, protocol);
				if (result != null && result.Success)
				{
					// Only word 0 is set, so the other words in the m_Length block are written as
					// zero.
					ushort[] data = new ushort[(int)this.m_Length];
					data[0] = this.GetSuitableLoadValueforEnum(csectionContentMeasurementB.IntegrationPeriodAvg);
					result = protocolModBus.Write(s_dev_name, serviceModBusCfg, this.m_Address, data);
					if (result != null && result.Success)
					{
						result = this.SaveRegister(s_dev_name, serviceModBusCfg, value, protocol);
					}
				}
				return result;
			}
			// -2 is returned when the value is not a measurement section.
			return new CmdResult(s_dev_name, serviceModBusCfg.ServiceName, -2);
		}

		protected ushort GetSuitableLoadValueforEnum(IntegrationPeriod intPrdB30)
		{
			// Enum values with no case encode to 5, which is the code for MIN5. Unknown input is
			// therefore not symmetric with decoding, which falls back to MIN2.
			ushort result = 5;
			switch (intPrdB30)
			{
			case IntegrationPeriod.MIN2:
				result = 1;
				break;
			case IntegrationPeriod.MIN3:
				result = 2;
				break;
			case IntegrationPeriod.MIN151EV:
				result = 3;
				break;
			case IntegrationPeriod.MIN152EV:
				result = 4;
				break;
			case IntegrationPeriod.MIN5:
				result = 5;
				break;
			case IntegrationPeriod.MIN153EV:
				result = 6;
				break;
			case IntegrationPeriod.MIN10:
				result = 10;
				break;
			case IntegrationPeriod.MIN30EV:
				result = 12;
				break;
			case IntegrationPeriod.MIN15:
				result = 15;
				break;
			case IntegrationPeriod.MIN20:
				result = 20;
				break;
			case IntegrationPeriod.MIN30:
				result = 30;
				break;
			case IntegrationPeriod.S60:
				result = 60;
				break;
			}
			return result;
		}
	}
}
