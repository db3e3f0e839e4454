/*
 * Reads pulse counters from a device whose four option slots, at registers 258–261, may hold an
 * input/output module coded 32. ReadServiceForced probes those slots and turns each slot into two
 * availability flags before delegating the counter read. UpdateServiceValue then turns register
 * pairs into one meter per set flag. Each counter is a low register plus a high register weighted
 * by 10000, and the block length is not checked against the flags. WriteServiceForced packs reset
 * requests into one bitmask register and reports OK when none are requested.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueImpulseMetersAPNew : DirisValueImpulsMeters
    {
        #region Consts for modbus request

        private const int SIZE_OF_AN_IMPULSE_VALUE = 2;

        //2 compteurs à lire en 1 requête
        private const int NB_IMPULSE_METERS = 2;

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
            // Walks the eight flags two at a time while the four slots are read.
            int iIndex = 0;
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
                            // Slots reading 32, 32, 0, 0 give the flags true, true, true, true,
                            // false, false, false, false, so four meters are decoded later.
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
            int iIndexValue = 0;
            // Only null is rejected; the block needs two registers per set flag, since iIndexValue
            // grows by 2 for each one.
            if (modbus_value.ValueAsRegisters != null)
            {
                // efface les éléments du capteur puis mise à jour plus simple
                (m_serviceValue as CImpulseMeters).Meters.Clear();
                // Handle of a counter
                foreach (Boolean isAvailabled in m_MetersAvailabled)
                {
                    if (isAvailabled)
                    {
                        meter = new CImpulseMeter();
                        // The high register counts units of 10000: registers 1234 and 56 give 1234
                        // + 56 × 10000 = 561234.
                        meter.MeterValue = modbus_value.ValueAsRegisters[iIndexValue] + (modbus_value.ValueAsRegisters[iIndexValue + 1] * 10000);
                        meter.Enable = true;
                        meter.MaxValue = GetMaxTotalValue();
                        (m_serviceValue as CImpulseMeters).Meters.Add(meter);
                        // Pairs follow the set flags in order, so list positions do not match slot
                        // numbers when a slot before them is empty.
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
            // Pre-set to OK so that a write with no reset requested, which sends nothing, still
            // reports success.
            ICmdResult resultat = new CmdResultOK(s_dev_name, service.ServiceName);
            ushort[] registers = new ushort[1];
            int resetFlag = 0;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            CImpulseMeters energyMeters = value as CImpulseMeters;
            if (energyMeters != null)
            {
                for (int iMeter = 0; iMeter < energyMeters.Meters.Count; ++iMeter)
                {
                    // Meter i requests bit 2^i, so resets on meters 1 and 3 give 2 + 8 = 10;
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

                registers[0] = (ushort)resetFlag;
                if (resetFlag > 0)
                {
                    // The whole mask goes out as one register at the reset address read from XML
                    // by the base class, which is 0 when that attribute is missing.
                    resultat = protocolModBus.Write(s_dev_name, service as ServiceModBusCfg, m_StartAddressReset, registers);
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
        public DirisValueImpulseMetersAPNew(XElement xml_node_param) : base(xml_node_param)
        {

        }
        #endregion constructors
    }
}
