/*
 * Reads a variable table of impulse meters whose first two registers hold the meter count and
 * whose following registers hold one two-register total per meter. Before each forced read,
 * CheckTheAvailablityOfThisService reads the count from its own register pair and refuses the read
 * with CMD_NOK_NOAUTH when the count is not positive. UpdateServiceValue then rebuilds the CMeters
 * list from the value registers, capped at ten meters. WriteServiceForced resets meters by writing
 * one bit mask register, one bit per selected meter, and GetNumberOfImpulseMeters returns the same
 * count without needing an instance.
 */
using log4net;
using System;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueImpulseMetersCommonTable : DirisValueMeters
    {
        /// <summary>
        /// The size (in bytes) of an impulse value
        /// </summary>
        private const int SIZE_OF_AN_IMPULSE_VALUE = 2;

        /// <summary>
        /// Number of leading registers in the value block that hold the meter count; the totals
        /// start right after them.
        /// </summary>
        private const int SIZE_OF_IMPULSE_COUNT_REGISTER = 2;

        /// <summary>
        /// The maximum of meters values which can be returned by the device
        /// </summary>
        private const int NB_MAX_REGISTERS = 10;

        /// <summary>
        /// Address and length of the register pair read by the availability check and by
        /// GetNumberOfImpulseMeters, decoded as one two-word count.
        /// </summary>
        private const ushort NB_OF_IMPULSE_METERS_REG_ADD = 50790;
        private const ushort SIZE_NB_OF_IMPULSE_METERS_REG_ADD = 2;


        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CMeter meter;

            ModBusValue protoValueForced = m_protoValue as ModBusValue;

            int numberSize = 0;
            int nb_items = 0;
            TwoWordsModBusValue intermediateValue = null;

            // More than two registers are needed so at least one total can follow the count;
            // otherwise the previous meter list is left in place.
            if (protoValueForced.ValueAsRegisters != null && protoValueForced.ValueAsRegisters.Count() > SIZE_OF_IMPULSE_COUNT_REGISTER)
            {
                intermediateValue = new TwoWordsModBusValue();
                intermediateValue.Init(Convert.ToUInt16(protoValueForced.ValueAsRegisters[0]), Convert.ToUInt16(protoValueForced.ValueAsRegisters[1]));

                // The decoded count is capped at NB_MAX_REGISTERS meters, so nb_items, the number
                // of value registers to read, is at most 20; for example a count of 3 gives 6
                // registers, read as the pairs 2-3, 4-5 and 6-7.
                if (intermediateValue.IntValue > NB_MAX_REGISTERS)
                {
                    nb_items = 20;
                }
                else
                {
                    nb_items = intermediateValue.IntValue * 2;
                }

                numberSize = SIZE_OF_IMPULSE_COUNT_REGISTER;

                (m_serviceValue as CMeters).Meters.Clear();

                // A count of zero leaves the cleared list empty; the same TwoWordsModBusValue is
                // reused for every pair.
                for (int i = 0; i < nb_items; i = i + 2)
                {
                    meter = new CMeter();
                    intermediateValue.Init(Convert.ToUInt16(protoValueForced.ValueAsRegisters[numberSize + i]), Convert.ToUInt16(protoValueForced.ValueAsRegisters[numberSize + i + 1]));
                    meter.TotalValue = intermediateValue.UIntValue;
                    meter.MaxTotalValue = GetMaxTotalValue();
                    meter.Enable = true;

                    (m_serviceValue as CMeters).Meters.Add(meter);
                }
            }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">configuration node</param>
        public DirisValueImpulseMetersCommonTable(XElement xml_node_param)
            : base(xml_node_param)
        { }

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult result = null;

            // The availability check performs its own Modbus read before the service read is
            // delegated to the protocol.
            if (CheckTheAvailablityOfThisService(Cfg, Protocol) == true)
            {
                result = Protocol.ReadServiceForced(s_dev_name, Cfg, null);
            }
            else
                result = new CmdResult(s_dev_name, Cfg.ServiceName, Defines.CMD_NOK_NOAUTH, string.Format("Device is not in good configuration, respective module not present"));

            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus ProtocolModBusForced = protocol as ProtocolModBus.ProtocolModBus;

            CMeters counters = value as CMeters;

            ushort[] regs = new ushort[1];
            int mask = 0;

            if (counters != null)
            {
                // A meter is selected for reset when its TotalValue is non-null, whatever that
                // value is; bit i stands for meter i, and meters past index 9 set no bit. For
                // example, non-null totals at indexes 0 and 2 give the mask 0x0005.
                for (int i = 0; i < counters.Meters.Count; i++)
                {
                    if (counters.Meters[i].TotalValue != null)
                    {
                        switch (i)
                        {
                            case 0:
                                mask |= 0x0001;
                                break;
                            case 1:
                                mask |= 0x0002;
                                break;
                            case 2:
                                mask |= 0x0004;
                                break;
                            case 3:
                                mask |= 0x0008;
                                break;
                            case 4:
                                mask |= 0x0010;
                                break;
                            case 5:
                                mask |= 0x0020;
                                break;
                            case 6:
                                mask |= 0x0040;
                                break;
                            case 7:
                                mask |= 0x0080;
                                break;
                            case 8:
                                mask |= 0x0100;
                                break;
                            case 9:
                                mask |= 0x0200;
                                break;
                        }
                    }
                }

                regs[0] = (ushort)mask;

                // With no selected meter nothing is written and the method returns null rather
                // than a result object.
                if (mask > 0)
                {
                    result = ProtocolModBusForced.Write(s_dev_name, service as ServiceModBusCfg, m_StartAddressReset, regs);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, Defines.CMD_NOK_BAD_PARAMETER);
            }

            return result;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] data = null;
            bool value = false;
            ProtocolModBus.ProtocolModBus ProtocolModBusForced = protocol as ProtocolModBus.ProtocolModBus;

            data = ProtocolModBusForced.ReadOperation(NB_OF_IMPULSE_METERS_REG_ADD, SIZE_NB_OF_IMPULSE_METERS_REG_ADD);
            // Only a read that returns exactly two registers counts; a positive decoded count
            // means the table holds at least one meter.
            if (data != null && data.Length == SIZE_NB_OF_IMPULSE_METERS_REG_ADD)
            {
                TwoWordsModBusValue value_decoded = new TwoWordsModBusValue(data[0], data[1]);
                if (value_decoded.IntValue > 0)
                    value = true;
            }
            return value;
        }

        public static int? GetNumberOfImpulseMeters(Protocol.Protocol protocol)
        {
            int? value = null;
            
            ProtocolModBus.ProtocolModBus ProtocolModBusForced = protocol as ProtocolModBus.ProtocolModBus;

            // Returns null when the read fails or has the wrong length, otherwise the decoded
            // count, which may exceed the ten meters UpdateServiceValue reads.
            ushort[] data = ProtocolModBusForced.ReadOperation(NB_OF_IMPULSE_METERS_REG_ADD, SIZE_NB_OF_IMPULSE_METERS_REG_ADD);
            if (data != null && data.Length == SIZE_NB_OF_IMPULSE_METERS_REG_ADD)
            {
                value = new TwoWordsModBusValue(data[0], data[1]).IntValue;
            }
            return value;
        }
    }
}
