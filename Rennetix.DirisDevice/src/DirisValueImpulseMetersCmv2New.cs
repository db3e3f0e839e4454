using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Diris A16 ImpulseMeters:
    ///
    ///
    /// After a power failure, the energy meters reset to default values:
    /// default values value = 0
    ///
    /// </summary>
    public class DirisValueImpulseMetersCmv2New : DirisValueImpulsMeters
    {
        #region Consts for modbus request

        private const int SIZE_OF_A_METER_VALUE = 2;

        /// <summary>
        /// DirisA16Cmv2.4 manage 4 energy meters
        /// </summary>
        private const int NUMBER_OF_METERS = 4;

        private const int STARTING_ADDRESS_CONFIG_ZONE = 532;

        private const int SYNCHRO_RELATIVE_TIME_ADDRESS = 7; // Most significant register
        private const int CONFIG_ZONE_LENGTH = 8;
        #endregion Consts for modbus request



        #region Associated properties


        /// <summary>
        /// The meters can be disable by watchword in configuration zone.
        /// </summary>
        private bool m_EnergyMetersActivated = false;

        /// <summary>
        /// After a power failure
        /// - with energy meters activation, last input is disabled .
        /// </summary>
        private bool m_LastInputIsDisabled = false;

        #endregion Associated properties

        /// <summary>
        /// Reads the configuration zone on each update; a zero first word means the energy meters
        /// are active.
        /// </summary>
        protected void ReadAssociatedProperties()
        {
            ushort[] buffer = null;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            // Without a driver both flags keep their previous values.
            if (protocolModBus.Driver != null)
            {
                buffer = protocolModBus.ReadOperation(STARTING_ADDRESS_CONFIG_ZONE, CONFIG_ZONE_LENGTH);
                if (buffer != null && buffer[0] == 0)
                {
                    m_EnergyMetersActivated = true;
                    // A zero relative time marks a restart after a power cut, in which case the
                    // last meter is left out.
                    if (buffer[SYNCHRO_RELATIVE_TIME_ADDRESS] == 0)
                    {
                        //après une couppure, le temps est à zero, donc le dernier meter est désactivé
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

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Has to come before decoding because both flags decide whether and how much is
            // decoded.
            ReadAssociatedProperties();
            CImpulseMeter meter;
            ModBusValue modbus_value = m_protoValue as ModBusValue;
            int nbRegisteredToRead = SIZE_OF_A_METER_VALUE * NUMBER_OF_METERS;
            TwoWordsModBusValue twoWordsValue = null;

            if (m_EnergyMetersActivated)
            {
                // Only a block of exactly 8 registers (4 meters × 2 words) is decoded; any other
                // size keeps the previous list.
                if (modbus_value.ValueAsRegisters != null && modbus_value.ValueAsRegisters.Count() == nbRegisteredToRead)
                {
                    // efface les éléments du capteur puis mise à jour plus simple
                    (m_serviceValue as CImpulseMeters).Meters.Clear();
                    twoWordsValue = new TwoWordsModBusValue();

                    if (m_LastInputIsDisabled)
                    {
                        // Dropping two registers drops the last of the four meters, so only three
                        // are published.
                        nbRegisteredToRead = (modbus_value.ValueAsRegisters.Count() - 2); // on coupe un compteur de cumul d'énergie
                    }
                    else
                    {
                        nbRegisteredToRead = (modbus_value.ValueAsRegisters.Count());
                    }

                    // Meters are always reported in kWh and capped by the base maximum.
                    for (int iIndexValue = 0; iIndexValue < nbRegisteredToRead; iIndexValue += 2)
                    {
                        meter = new CImpulseMeter();
                        twoWordsValue.Init(Convert.ToUInt16(modbus_value.ValueAsRegisters[iIndexValue]), Convert.ToUInt16(modbus_value.ValueAsRegisters[iIndexValue + 1]));
                        meter.MeterValue = twoWordsValue.UIntValue;
                        meter.Enable = true;
                        meter.Unit = "kWh";
                        meter.MaxValue = GetMaxTotalValue();
                        (m_serviceValue as CImpulseMeters).Meters.Add(meter);
                    }
                }
                else
                {
                }
            }
        }

        #region constructors
        public DirisValueImpulseMetersCmv2New(XElement xml_node_param) : base(xml_node_param)
        {
        }
        #endregion constructors
    }
}
