/*
 * Reads up to six pulse counters from a device whose four option slots, at registers 258–261, may
 * hold an input/output module coded 32. ReadServiceForced probes those slots and turns each slot
 * into two availability flags before delegating the counter read. UpdateServiceValue then decodes
 * 12 registers into one meter per set flag. The flags persist between calls, so UpdateServiceValue
 * reflects the slots seen by the last forced read. WriteServiceForced packs reset requests into
 * one bitmask register, written at the configured reset address.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueImpulseMetersA40New : DirisValueImpulsMeters
    {
        #region Consts for modbus request

        private const int SIZE_OF_AN_IMPULSE_VALUE = 2;

        //6 compteurs à lire en 1 requête
        private const int NB_IMPULSE_METERS = 6;

        // 6 pulses x 2 words x 2 (E et S)
        private const int NB_REGISTERS_READ = 24;

        // Registres des valeurs des S:
        private const int OPTIONS_START_ADDRESS = 258;
        private const int OPTIONS_REGISTERS_LENGTH = 4;
        private const int INPUT_OUPUT_OPTION = 32;
        #endregion Consts for modbus request

        #region protected properties

        /// <summary>
        /// Two flags per option slot, with slot k setting indices 2k and 2k+1; all are false until
        /// the first forced read, which means an empty meter list.
        /// </summary>
        private bool[] m_MetersAvailabled = new bool[8];
        #endregion protected properties


        #region services access

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult resultat = null;
            ushort[] buffer = null;
            int iIndex = 0;
            // The availability probe and the slot read below are two separate Modbus requests for
            // the same four registers.
            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
                // With no driver the method returns null instead of a result.
                if (protocolModBus.Driver != null)
                {
                    buffer = protocolModBus.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);
                    if (buffer != null)
                    {
                        for (int iBuffer = 0; iBuffer < OPTIONS_REGISTERS_LENGTH; ++iBuffer)
                        {
                            // Slots reading 32, 0, 32, 32 give the flags true, true, false, false,
                            // true, true, true, true.
                            if (buffer[iBuffer] == INPUT_OUPUT_OPTION)
                            {
                                m_MetersAvailabled[iIndex++] = true;
                                m_MetersAvailabled[iIndex++] = true;
                            }
                            else
                            {
                                m_MetersAvailabled[iIndex++] = false;
                                m_MetersAvailabled[iIndex++] = false;
                            }

                        }
                        // The configured counter read is issued only after the flags are stored;
                        // UpdateServiceValue decodes its data later.
                        resultat = Protocol.ReadServiceForced(s_dev_name, Cfg);
                    }
                    else
                    {
                        resultat = new CmdResult(s_dev_name, Cfg.ServiceName, DeviceError.DEVICE_READ_ERROR, string.Format("Unable to read the data for slave {0}", protocolModBus.SlaveAddress));
                    }
                }
            }
            else
                resultat = new CmdResult(s_dev_name, Cfg.ServiceName, DeviceError.DEVICE_GENERIC_ERROR, string.Format("Device is not in good configuration, respective module not present"));
            return resultat;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CImpulseMeter meter;
            ModBusValue modbus_value = m_protoValue as ModBusValue;
            int nbRegisteredToRead = NB_IMPULSE_METERS * SIZE_OF_AN_IMPULSE_VALUE;
            TwoWordsModBusValue twoWordsValue = null;
            int iIndexValue = 0;

            // Exactly 12 registers are required, 6 meters × 2 words; any other count leaves the
            // previous list unchanged.
            if (modbus_value.ValueAsRegisters != null && modbus_value.ValueAsRegisters.Count() == nbRegisteredToRead)
            {
                // efface les éléments du capteur puis mise à jour plus simple
                (m_serviceValue as CImpulseMeters).Meters.Clear();
                twoWordsValue = new TwoWordsModBusValue();
                // Handle of a counter
                foreach (Boolean isAvailabled in m_MetersAvailabled)
                {
                    // Register pairs are used in order for each set flag, not by slot: with the
                    // flags above, slot 2's meters read registers 4–7.
                    if (isAvailabled && iIndexValue + 1 < nbRegisteredToRead)
                    {
                        twoWordsValue.Init(Convert.ToUInt16(modbus_value.ValueAsRegisters[iIndexValue]), Convert.ToUInt16(modbus_value.ValueAsRegisters[iIndexValue + 1]));
                        meter = new CImpulseMeter();
                        // The two words are read as one unsigned 32-bit count.
                        meter.MeterValue = twoWordsValue.UIntValue;
                        meter.Enable = true;
                        meter.MaxValue = GetMaxTotalValue();
                        (m_serviceValue as CImpulseMeters).Meters.Add(meter);
                        // Set flags beyond the sixth are skipped, since only 12 registers are decoded.
                        iIndexValue += 2;
                    }
                }
            }
            else
            {

            }
        }
        #endregion services access


        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult resultat = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            CImpulseMeters energyMeters = value as CImpulseMeters;
            ushort[] register = new ushort[1];
            int resetFlag = 0;

            if (energyMeters != null)
            {
                for (int iMeter = 0; iMeter < energyMeters.Meters.Count; ++iMeter)
                {
                    // Meter i requests bit 2^i, so resets on meters 0 and 2 give 1 + 4 = 5;
                    // indices 6 and above set no bit.
                    if (energyMeters.Meters[iMeter].IsReset)
                    {
                        switch (iMeter)
                        {
                            case 0:
                                resetFlag |= 1;
                                break;
                            case 1:
                                resetFlag |= 2;
                                break;
                            case 2:
                                resetFlag |= 4;
                                break;
                            case 3:
                                resetFlag |= 8;
                                break;
                            case 4:
                                resetFlag |= 16;
                                break;
                            case 5:
                                resetFlag |= 32;
                                break;
                        }
                    }
                }

                register[0] = (ushort)resetFlag;
                // When no reset is requested nothing is written and the method returns null.
                if (resetFlag > 0)
                {
                    resultat = protocolModBus.Write(s_dev_name, service as ServiceModBusCfg, m_StartAddressReset, register);
                }
            }
            else
            {
                //No value for this service
                resultat = new CmdResult(s_dev_name, service.ServiceName, DeviceError.DEVICE_GENERIC_ERROR);
            }
            return resultat;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] buffer = null;
            bool bResult = false;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;

            // Returns true as soon as one of the four slots reads 32; a failed read reports the
            // service as unavailable.
            buffer = protocolModBus.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);

            if (buffer != null)
            {
                foreach (ushort bufferValue in buffer)
                {
                    if (bufferValue == INPUT_OUPUT_OPTION)
                    {
                        bResult = true;
                        break;
                    }
                }
            }
            return bResult;
        }

        #region constructors
        public DirisValueImpulseMetersA40New(XElement xml_node_param) : base(xml_node_param)
        {

        }
        #endregion constructors
    }
}
