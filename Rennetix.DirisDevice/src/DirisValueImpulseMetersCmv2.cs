/*
 * Turns a block of eight Modbus registers, two per meter, into the CMeters service value held by
 * the base class. Every update first calls ReadAssociatedProperties, which reads a separate
 * eight-register configuration zone and sets two flags. One flag marks the meters as energy
 * meters, which adds a kWh unit; the other marks the fourth input as disabled, which drops the
 * last meter. The flags are instance state shared by the two methods, so a failed configuration
 * read leaves them at earlier values.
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
    public class DirisValueImpulseMetersCmv2 : DirisValueMeters
    {
        /// <summary>
        /// The size (in bytes) of an impulse value
        /// </summary>
        private const int SIZE_OF_A_METER_VALUE = 2;

        private const int NUMBER_OF_METERS = 4;

        private const int STARTING_ADDRESS_CONFIG_ZONE = 532;
        
        private const int SYNCHRO_RELATIVE_TIME_ADDRESS = 7;

        private const int CONFIG_ZONE_LENGTH = 8;
        
        private bool m_EnergyMetersActivated = false;
        
        // True if the fourth input is disabled
        private bool m_LastInputIsDisabled = false;

        /// <summary>
        /// Reads the configuration zone and refreshes both flags; nothing changes when the driver
        /// is null, and a failed read clears only the energy flag, leaving m_LastInputIsDisabled as
        /// it was.
        /// </summary>
        protected void ReadAssociatedProperties()
        {
            ushort[] data = null;

            ProtocolModBus.ProtocolModBus ProtocolModBusForced = Protocol as ProtocolModBus.ProtocolModBus;

            if (ProtocolModBusForced.Driver != null)
            {
                data = ProtocolModBusForced.ReadOperation(STARTING_ADDRESS_CONFIG_ZONE, CONFIG_ZONE_LENGTH);

                if ((data != null) && (data[0] == 0))
                {
                    m_EnergyMetersActivated = true;

                    // The last register of the zone decides the fourth input: zero means disabled,
                    // so UpdateServiceValue builds three meters instead of four.
                    if (data[7] == 0)
                    {
                        m_LastInputIsDisabled = true;
                    }
                    else
                    {
                        m_LastInputIsDisabled = false;
                    }
                }
                else
                {
                    m_EnergyMetersActivated = false;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">configuration node</param>
        public DirisValueImpulseMetersCmv2(XElement xml_node_param)
            : base(xml_node_param)
        { }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ReadAssociatedProperties();

            CMeter meter;

            ModBusValue protoValueForced = m_protoValue as ModBusValue;

            int numberOfMeters = CONFIG_ZONE_LENGTH;
            TwoWordsModBusValue intermediateValue = null;

            // Exactly eight registers are required; with any other count, or no registers, the
            // previous meter list is kept rather than cleared.
            if (protoValueForced.ValueAsRegisters != null &&
                    protoValueForced.ValueAsRegisters.Count() == numberOfMeters)
            {
                (m_serviceValue as CMeters).Meters.Clear();

                intermediateValue = new TwoWordsModBusValue();

                if (m_LastInputIsDisabled == true)
                {
                    numberOfMeters = protoValueForced.ValueAsRegisters.Count() - SIZE_OF_A_METER_VALUE;
                }
                else
                {
                    numberOfMeters = protoValueForced.ValueAsRegisters.Count();
                }

                // Each step decodes registers i and i+1 into one meter: eight registers give four
                // meters, or three when the bound is six.
                for (int i = 0; i < numberOfMeters; i = i + SIZE_OF_A_METER_VALUE)
                {
                    meter = new CMeter();
                    intermediateValue.Init(Convert.ToUInt16(protoValueForced.ValueAsRegisters[i]), Convert.ToUInt16(protoValueForced.ValueAsRegisters[i + 1]));
                    meter.TotalValue = intermediateValue.UIntValue;
                    meter.Enable = true;
                    meter.MaxTotalValue = GetMaxTotalValue();

                    if (m_EnergyMetersActivated == true)
                    {
                        meter.Unit = "kWh";
                    }

                    (m_serviceValue as CMeters).Meters.Add(meter);
                }
            }
        }

    }
}
