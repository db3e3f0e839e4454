/*
 * Reads and writes the network configuration of a Diris A20R over Modbus in two register blocks.
 * The first block holds network type, CT secondary and CT primary; the second holds the
 * hours-meter allocation and its trigger threshold. The second block's address and length come
 * from XML attributes read in the constructor, while the first block uses the base class address
 * and length. Reads fill the CSectionContentNetworkA20R created once in the constructor, and
 * writes send the same two blocks in the same order. Two private helpers convert the hours-meter
 * allocation between register codes 1 to 3 and the HourAllocation enum.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkConfigurationA20R : DirisValueDirisMeterA20v3Configuration
    {
        protected const string XML_ATTR_HOURMETER_ADDRESS = "AddressHoursMeter";
        protected const string XML_ATTR_HOURMETER_LENGTH = "LengthHoursMeter";

        /// <summary>
        /// Both fields stay 0 when their attribute is missing. ushort.TryParse also sets 0 when the
        /// text is not a valid ushort, so an unparsable address points the hours-meter access at
        /// register 0.
        /// </summary>
        protected ushort m_HMeter_Length;
        protected ushort m_HMeter_Address;

        public DirisValueNetworkConfigurationA20R(XElement xml_node_param) :
            base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkA20R();

            if (xml_node_param != null)
            {
                var hoursMeterAddress = xml_node_param.Attribute(XML_ATTR_HOURMETER_ADDRESS);

                if (hoursMeterAddress != null)
                {
                    ushort.TryParse(hoursMeterAddress.Value, out m_HMeter_Address);
                }

                hoursMeterAddress = xml_node_param.Attribute(XML_ATTR_HOURMETER_LENGTH);

                if (hoursMeterAddress != null)
                {
                    ushort.TryParse(hoursMeterAddress.Value, out m_HMeter_Length);
                }
            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] data;

            var protoModBus = Protocol as ProtocolModBus.ProtocolModBus;
            var cNetworkA20R = m_serviceValue as CSectionContentNetworkA20R;

            // Only data[0] to data[2] of this block are decoded, so the base length must cover at
            // least three registers.
            data = protoModBus.ReadOperation(this.m_Address, this.m_Length);

            if (data != null)
            {
                cNetworkA20R.DeviceNetwork = (NetworkType)data[0];
                cNetworkA20R.CTSecondary = (CTSecondary)data[1];
                cNetworkA20R.CTPrimary = CommonConfigEnum.GetRetrofitCTPrimaryFromValue(data[2]);
                // The hours-meter block is read only after the first block succeeds. If this read
                // returns null, the result is still OK and the hours-meter fields keep whatever
                // the shared service value already held.
                data = protoModBus.ReadOperation(this.m_HMeter_Address, this.m_HMeter_Length);

                if (data != null)
                {
                    // data[0] is the allocation code and data[1] the threshold, so the hours-meter
                    // length must cover two registers.
                    cNetworkA20R.HoursMeterAllocation = GetSuitableHourAllocationForValue(data[0]);
                    cNetworkA20R.HourMeterTriggerThreshold = (int)new OneWordModBusValue(data[1]).IntValue;
                }
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, GenericServiceError.SERVICE_ERROR_READING_DEVICE, string.Format(GenericServiceError.UNABLE_TO_READ_THE_DATA));
            }

            return result;
        }

        private HourAllocation GetSuitableHourAllocationForValue(ushort regval)
        {
            // Codes 1, 2 and 3 map to the three allocations. Any other code, such as 0, falls back
            // to CONNECTION_DURATION, so a register holding 0 is written back as 1.
            HourAllocation retVal = HourAllocation.CONNECTION_DURATION;
            switch (regval)
            {
                case 0x01:
                    retVal = HourAllocation.CONNECTION_DURATION;
                    break;
                case 0x02:
                    retVal = HourAllocation.ACTIVE_LOAD;
                    break;
                case 0x03:
                    retVal = HourAllocation.REACTIVE_LOAD;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Write the Service using the appropriate service class
        /// </summary>
        /// <param name="service">The service to write</param>
        /// <param name="value">The service value to write </param>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] buff;

            var protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            var CfgModbus = service as ServiceModBusCfg;
            var NetworkConfig = value as CSectionContentNetworkA20R;

            if (NetworkConfig != null)
            {
                buff = new ushort[3];
                buff[0] = (ushort)NetworkConfig.DeviceNetwork;
                buff[1] = (ushort)NetworkConfig.CTSecondary;
                buff[2] = CommonConfigEnum.GetValueFromRetrofitCTPrimary(NetworkConfig.CTPrimary);

                result = protoModBus.Write(s_dev_name, CfgModbus, this.m_Address, buff);

                // The hours-meter block is written only when the first write returns a successful
                // result. Otherwise the first write's result is returned as is.
                if (result is ICmdResult && result.Success)
                {
                    buff = new ushort[2];
                    buff[0] = GetSuitableValueforEnum(NetworkConfig.HoursMeterAllocation);
                    // The int threshold is narrowed to ushort, so it must lie in 0 to 65535 to
                    // reach the device unchanged.
                    buff[1] = (ushort)NetworkConfig.HourMeterTriggerThreshold;

                    result = protoModBus.Write(s_dev_name, CfgModbus, this.m_HMeter_Address, buff);
                }
            }
            else
            {

                result = new CmdResult(s_dev_name, CfgModbus.ServiceName, GenericServiceError.SERVICE_ERROR_INVALID_PARAM);
            }
            return result;
        }

        private ushort GetSuitableValueforEnum(HourAllocation hourAllocation)
        {
            // Enum values other than the three handled ones are written as 0.
            ushort retVal = 0;
            switch (hourAllocation)
            {
                case HourAllocation.CONNECTION_DURATION:
                    retVal = 0x01;
                    break;
                case HourAllocation.ACTIVE_LOAD:
                    retVal = 0x02;
                    break;
                case HourAllocation.REACTIVE_LOAD:
                    retVal = 0x03;
                    break;
            }
            return retVal;
        }
    }
}
