/*
 * Rebuilds a list of up to 20 user-defined impulse meters from one block of registers. The block
 * holds enable flags at indices 160–179, 20-register names from 180 and 10-register units from
 * 580, ending at 779. UpdateServiceValue clears the list and creates one meter per enable flag. It
 * then fills names and units by list position and finally drops disabled meters. The public offset
 * and nbRegisteredValueToRead fields are scratch bounds that each step overwrites. A forced read
 * is sent only when a 20-register probe at 29856 returns at least one nonzero word.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// The implementation of ImpulseMeters in Diris A40:
    /// In the A40 model, there are 20 registers for energy meters (generic ImpulseMeters)
    /// available for the user to create his own meters.
    /// The user sets the name, the unit and the enable status.
    ///
    /// The ImpulseMeters use the generic implementation DirisValueImpulseMeters.
    ///
    /// </summary>
    public class DirisValueD18ImpulseMeters : DirisValueImpulsMeters
    {
        #region Consts for modbus request

        private const int SIZE_OF_AN_IMPULSE_VALUE = 4;

        /// <summary>
        /// An register value is encoded by 2 word.
        /// </summary>
        private const int SIZE_OF_A_PARTIAL_IMPULSE_VALUE = 4;

        /// <summary>
        /// Each name spans 20 registers with one character per register, so 20 names take 400
        /// registers, from 180 to 579.
        /// </summary>
        private const int SIZE_OF_COUNTER_NAME = 20;

        /// <summary>
        /// Each unit spans 10 registers with one character each, so 20 units take 200 registers,
        /// from 580 to 779.
        /// </summary>
        private const int SIZE_OF_UNIT_NAME = 10;

        private const int SIZE_OF_ENABLE_VALUE = 1;

        private const int NB_IMPULSE_COUNTERS = 20;

        /// <summary>
        /// Matches the end of the unit area: 580 + 10 × 20 = 780.
        /// </summary>
        private const int NB_REGISTERS_READ = 780;

        private const ushort IMPULSEMETER_STARTADDR = 29856;
        /// <summary>
        /// Doubles as the meter count in UpdateEnable, UpdateNames and UpdateUnits, whose area
        /// start offsets are fixed, so a larger count would run into the next area.
        /// </summary>
        private const ushort IMPULSEMETER_LEN = 20;
        #endregion Consts for modbus request

        /// <summary>
        /// Scratch loop bounds shared by the Update steps; each step reassigns both before use, so
        /// after UpdateServiceValue they hold the unit-area bounds 580 and 780.
        /// </summary>
        public int offset;
        public int nbRegisteredValueToRead;

        #region methods
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue modbus_value = m_protoValue as ModBusValue;

            // When no registers were read, the current meter list is left as it was.
            if (modbus_value.ValueAsRegisters != null)
            {
                // efface les éléments du capteur puis mise à jour plus simple
                (m_serviceValue as CImpulseMeters).Meters.Clear();
                // UpdateEnable must run first: it is the only step that adds meters, and the name
                // and unit steps write into Meters by index, which needs the 20 entries to exist.
                UpdateEnable(modbus_value);
                // Does nothing in this class, so each meter value stays as a new CImpulseMeter
                // holds it unless a subclass overrides this hook.
                UpdateValues(modbus_value);
                UpdateNames(modbus_value);
                UpdateUnits(modbus_value);

                // Suppression des inputs de compteur impulsions non activés
                (m_serviceValue as CImpulseMeters).Meters.RemoveAll(meter => !meter.Enable);

            }
            else
            {
            }
        }

        protected virtual void UpdateValues(ModBusValue modbus_value)
        {

        }

        private void UpdateEnable(ModBusValue modbus_value)
        {
            offset = 160;
            nbRegisteredValueToRead = IMPULSEMETER_LEN + offset;
            // Get all enable status
            for (int iEnable = offset; iEnable < nbRegisteredValueToRead; ++iEnable)
            {
                CImpulseMeter meter = new CImpulseMeter();
                // Convert.ToBoolean is true for any nonzero register, so a value of 2 also counts
                // as enabled.
                meter.Enable = Convert.ToBoolean(modbus_value.ValueAsRegisters[iEnable]);
                (m_serviceValue as CImpulseMeters).Meters.Add(meter);
            }
        }

        private void UpdateUnits(ModBusValue modbus_value)
        {
            String metersUnit = String.Empty;
            offset = 580;
            nbRegisteredValueToRead = (SIZE_OF_UNIT_NAME * IMPULSEMETER_LEN) + offset;
            // Get all unit of meters
            int iMeterIndex = 0;
            // Steps one 10-register unit at a time; iMeterIndex pairs the n-th unit with the n-th
            // meter added by UpdateEnable.
            for (int iUnit = offset; iUnit < nbRegisteredValueToRead; iUnit += SIZE_OF_UNIT_NAME)
            {
                metersUnit = string.Empty;
                for (int i = 0; i < SIZE_OF_UNIT_NAME; ++i)
                {
                    // Zero registers are skipped wherever they appear instead of ending the text,
                    // so registers 'k', 'W', 0, 'h' give "kWh".
                    if (modbus_value.ValueAsRegisters[iUnit + i] != 0)
                        metersUnit += Convert.ToChar(modbus_value.ValueAsRegisters[iUnit + i]).ToString();
                }
                (m_serviceValue as CImpulseMeters).Meters[iMeterIndex].Unit = metersUnit;
                ++iMeterIndex;
            }

        }

        private void UpdateNames(ModBusValue modbus_value)
        {
            offset = 180;
            // Get all names of meters
            int iMeterIndex = 0;
            nbRegisteredValueToRead = (SIZE_OF_COUNTER_NAME * IMPULSEMETER_LEN) + offset;
            // Same scheme as the units: name n starts at 180 + 20 × n, so meter 2 starts at 220.
            for (int iMeterName = offset; iMeterName < nbRegisteredValueToRead; iMeterName += SIZE_OF_COUNTER_NAME)
            {
                String meterName = string.Empty;
                for (int i = 0; i < SIZE_OF_COUNTER_NAME; ++i)
                {
                    if (modbus_value.ValueAsRegisters[iMeterName + i] != 0)
                        meterName += Convert.ToChar(modbus_value.ValueAsRegisters[iMeterName + i]).ToString();
                }
                (m_serviceValue as CImpulseMeters).Meters[iMeterIndex].Name = meterName;
                ++iMeterIndex;
            }
        }
        #endregion methods

        #region constructors
        public DirisValueD18ImpulseMeters(XElement xml_node_param) : base(xml_node_param)
        {

        }
        #endregion constructors

        #region services access
        /// <summary>
        /// The availability check sends its own Modbus read, so a forced read first sends the probe
        /// and only then the configured service request.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult resultat = null;

            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                resultat = Protocol.ReadServiceForced(s_dev_name, Cfg);
            }
            else
                resultat = new CmdResult(s_dev_name, Cfg.ServiceName, DeviceError.DEVICE_GENERIC_ERROR, string.Format("Device is not in good configuration, respective module not present"));
            return resultat;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            bool bResult = false;
            ushort[] buffer;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;

            // Probes 20 registers from 29856; a single nonzero word is enough to report the
            // service as available, and a failed read reports it unavailable.
            buffer = protocolModBus.ReadOperation(IMPULSEMETER_STARTADDR, IMPULSEMETER_LEN);

            if (buffer != null)
            {
                foreach (ushort bufferValue in buffer)
                {
                    if (Convert.ToBoolean(bufferValue))
                    {
                        bResult = true;
                        break;
                    }
                }
            }
            return bResult;
        }
        #endregion services access
    }
}
