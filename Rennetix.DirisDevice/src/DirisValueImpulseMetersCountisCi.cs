/*
 * Builds seven impulse meters from fourteen value registers and, for inputs configured as energy
 * meters, converts their totals to Wh. ReadAssociatedProperties, called at the start of every
 * update, reads a fourteen-register configuration zone: the first seven registers flag each meter
 * as energy or not, the last seven give an index into m_EnergyMetersScale. Those per-meter arrays
 * are the state UpdateServiceValue applies. Resets are written one meter at a time, each followed
 * by a validation write.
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
    public class DirisValueImpulseMetersCountisCi : DirisValueMeters
    {
        private const int SIZE_OF_A_METER_VALUE = 2;
        private const int NUMBER_OF_METERS = 7;
        private const int STARTING_ADDRESS_CONFIG_ZONE = 256;
        /// <summary>
        /// Fourteen registers, two per meter; the same length serves for the configuration read and
        /// as the required size of the value block.
        /// </summary>
        private const int CONFIG_ZONE_LENGTH = 2 * NUMBER_OF_METERS;

                
        bool[] m_EnergyMetersActivated = new bool[NUMBER_OF_METERS];

        int[] m_EnergyMetersIndexScale = new int[NUMBER_OF_METERS];

        /// <summary>
        /// Multipliers for an activated meter's raw count, chosen by its scale index: index 0
        /// multiplies by 10, index 1 by 100, and indexes 2 to 5 by 1000.
        /// </summary>
        ulong[] m_EnergyMetersScale = new ulong[]
        {
            //100 milliWh/inc,
            10,
            //1 Wh/inc,
            100,
            //10 Wh/inc,
            1000,
            //100 Wh/inc,
            1000,
            //1 kWh/inc,
            1000,
            //10 kWh/inc
            1000,
        };

        protected void ReadAssociatedProperties()
        {
            ushort[] data = null;

            ProtocolModBus.ProtocolModBus ProtocolModBusForced = Protocol as ProtocolModBus.ProtocolModBus;

            if (ProtocolModBusForced.Driver != null)
            {
                data = ProtocolModBusForced.ReadOperation(STARTING_ADDRESS_CONFIG_ZONE, CONFIG_ZONE_LENGTH);

                if (data != null)
                {
                    // With fourteen registers this runs seven times, pairing register i with
                    // register i+7; a scale index is only stored for activated meters, and when
                    // the driver is null or the read fails both arrays keep their earlier values.
                    for (int i = 0; i < data.Length - NUMBER_OF_METERS; i++)
                    {
                        if (data[i] == 0)
                        {
                            m_EnergyMetersActivated[i] = false;
                        }
                        else
                        {
                            m_EnergyMetersActivated[i] = true;
                            m_EnergyMetersIndexScale[i] = data[i + NUMBER_OF_METERS];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">configuration node</param>
        public DirisValueImpulseMetersCountisCi(XElement xml_node_param)
            : base(xml_node_param)
        { }


        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ReadAssociatedProperties();

            CMeter meter;

            ModBusValue protoValueForced = m_protoValue as ModBusValue;

            int numberOfMeters = CONFIG_ZONE_LENGTH;
            TwoWordsModBusValue intermediateValue = null;

            int i_index = 0;

            // Any register count other than fourteen leaves the previous meter list unchanged.
            if (protoValueForced.ValueAsRegisters != null &&
                    protoValueForced.ValueAsRegisters.Count() == numberOfMeters)
            {
                (m_serviceValue as CMeters).Meters.Clear();

                intermediateValue = new TwoWordsModBusValue();

                for (int i = 0; i < numberOfMeters; i = i + 2)
                {
                    intermediateValue.Init(Convert.ToUInt16(protoValueForced.ValueAsRegisters[i]), Convert.ToUInt16(protoValueForced.ValueAsRegisters[i + 1]));
                    meter = new CMeter();
                    meter.TotalValue = intermediateValue.UIntValue;
                    meter.Enable = true;
                    meter.MaxTotalValue = GetMaxTotalValue();

                    // An activated meter gets its total scaled and its ceiling raised: a raw 25
                    // with scale index 1 becomes 2500 Wh, and the base ceiling of 9999999 becomes
                    // 9999999000.
                    if (m_EnergyMetersActivated[i_index] == true)
                    {
                        meter.Unit = "Wh";
                        meter.TotalValue = meter.TotalValue * m_EnergyMetersScale[m_EnergyMetersIndexScale[i_index]];
                        meter.MaxTotalValue = meter.MaxTotalValue * 1000;
                    }

                    (m_serviceValue as CMeters).Meters.Add(meter);
                    i_index++;
                }
            }
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // Starting from an OK result means an empty list, or one with no non-null totals,
            // returns success without any write.
            ICmdResult result = new CmdResultOK(s_dev_name, service.ServiceName);

            ProtocolModBus.ProtocolModBus ProtocolModBusForced = protocol as ProtocolModBus.ProtocolModBus;

            CMeters counters = value as CMeters;

            ushort[] regs;

            ushort[] data = new ushort[1];
            data[0] = 0;

            if (counters != null)
            {
                for (int i = 0; i < counters.Meters.Count; i++)
                {
                    if (counters.Meters[i].TotalValue != null)
                    {
                        // The reset request carries the one-based meter number followed by a 1, so
                        // meter index 2 writes the values 3 and 1 at m_StartAddressReset.
                        regs = new ushort[2];
                        regs[0] = Convert.ToUInt16(i + 1);
                        regs[1] = 1;

                        // Reset concerned meter
                        result = ProtocolModBusForced.Write(s_dev_name, service as ServiceModBusCfg, m_StartAddressReset, regs);

                        // Validate reset
                        result = ProtocolModBusForced.WriteResetDevice(s_dev_name, service as ServiceModBusCfg, 0, data);

                        // The result checked here is that of the validation write, which replaced
                        // the reset write's result; the first failure stops the remaining resets.
                        if ((result != null) && (result.Success == false))
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, Defines.CMD_NOK_BAD_PARAMETER);
            }

            return result;
        }

        public static int? GetNumberOfImpulseMeters(Protocol.Protocol protocol)
        {
            // The count is fixed, so no register is read and the protocol argument is not used.
            return NUMBER_OF_METERS;
        }
    }
}
