/*
 * Builds a list of seven impulse meters from fourteen Modbus registers, two per meter. Before each
 * update it rereads a configuration zone that says which meters are activated and which scale
 * index each one uses. Activated meters are multiplied by the scale picked from
 * m_EnergyMetersScale, get the unit "Wh", and have their maximum raised. Writing the service
 * resets every meter flagged IsReset: for each one it writes the meter's 1-based number to
 * m_StartAddressReset, then sends a device reset write.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.DriverSerial;
using Rennetix.ProtocolModBus;
namespace Rennetix.DirisDevice
{
    public class DirisValueImpulseMetersCountisCiNew : DirisValueImpulsMeters
    {
        #region constant
        /// <summary>
        /// Each meter value spans two 16-bit registers.
        /// </summary>
        const int SIZE_OF_A_METER_VALUE = 2;
        const int NUMBER_OF_METERS = 7;
        /// <summary>
        /// The configuration zone holds seven activation words followed by seven scale-index words.
        /// </summary>
        const int STARTING_ADDRESS_CONFIG_ZONE = 0x0100;
        /// <summary>
        /// Fourteen words, used both as the length of the configuration-zone read and as the exact
        /// register count expected for the meter data (7 meters × 2 registers).
        /// </summary>
        const int CONFIG_ZONE_LENGTH = 14;

        /// <summary>
        /// Set for a meter when its activation word is non-zero.
        /// </summary>
        private bool[] m_EnergyMetersActivated = new bool[NUMBER_OF_METERS];
        /// <summary>
        /// Per-meter index into m_EnergyMetersScale, taken from the second half of the
        /// configuration zone. When a meter is inactive, its entry keeps whatever an earlier read
        /// stored.
        /// </summary>
        private int[] m_EnergyMetersIndexScale = new int[NUMBER_OF_METERS];
        /// <summary>
        /// Multipliers chosen by scale index: index 0 gives ×10, index 1 gives ×100, and indexes 2
        /// to 5 give ×1000.
        /// </summary>
        private ulong[] m_EnergyMetersScale =
        new ulong[NUMBER_OF_METERS - 1] { 10, 100, 1000, 1000, 1000, 1000 };

        /// <summary>
        /// Reads the configuration zone only when the protocol has a driver; if there is no driver
        /// or the read fails, the flags and scales keep their previous values.
        /// </summary>
        protected void ReadAssociatedProperties()
        {
            ushort[] modbus_values = null;
            var modbus_protocol = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            if (modbus_protocol.Driver != null)
            {
                modbus_values = modbus_protocol.ReadOperation(STARTING_ADDRESS_CONFIG_ZONE, CONFIG_ZONE_LENGTH, null);
                if (modbus_values != null)
                {
                    // The loop runs while i + 7 is below the reply length. For a 14-word reply
                    // that covers i = 0..6, pairing activation word i with scale word i + 7; a
                    // shorter reply updates fewer meters.
                    for (int i = 0; i + NUMBER_OF_METERS < modbus_values.Length; i++)
                    {
                        if (modbus_values[i] == 0)
                        {
                            m_EnergyMetersActivated[i] = false;
                        }
                        else
                        {
                            m_EnergyMetersActivated[i] = true;
                            m_EnergyMetersIndexScale[i] = modbus_values[i + NUMBER_OF_METERS];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unless the protocol value holds exactly fourteen registers, the update is skipped and
        /// the meter list stays as it was.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Refreshed on every update so that the Wh conversion follows the device's current
            // configuration.
            ReadAssociatedProperties();

            CImpulseMeter meterValue;

            var modbus_value = m_protoValue as ModBusValue;

            var length_of_a_meter = SIZE_OF_A_METER_VALUE;

            TwoWordsModBusValue tworegistervalue = null;
            int indexMeter = 0;
            if (modbus_value.ValueAsRegisters != null && modbus_value.ValueAsRegisters.Count() == CONFIG_ZONE_LENGTH)
            {
                (m_serviceValue as CImpulseMeters).Meters.Clear();
                // A single TwoWordsModBusValue is reused and re-initialised for each meter.
                tworegistervalue = new TwoWordsModBusValue();
                // i steps by two, so meter k uses registers 2k and 2k+1, and indexMeter keeps pace
                // with k.
                for (var i = 0; i < CONFIG_ZONE_LENGTH; i += length_of_a_meter)
                {
                    tworegistervalue.Init(Convert.ToUInt16(modbus_value.ValueAsRegisters[i]), Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 1]));
                    meterValue = new CImpulseMeter();
                    meterValue.MeterValue = tworegistervalue.UIntValue;
                    meterValue.Enable = true;
                    meterValue.MaxValue = GetMaxTotalValue();
                    if (m_EnergyMetersActivated[indexMeter])
                    {
                        meterValue.Unit = "Wh";
                        // Example: a raw count of 1234 with scale index 1 becomes 123400, and that
                        // meter's MaxValue is multiplied by 1000.
                        meterValue.MeterValue = meterValue.MeterValue * m_EnergyMetersScale[m_EnergyMetersIndexScale[indexMeter]];
                        meterValue.MaxValue = meterValue.MaxValue * 1000;                        
                    }
                    (m_serviceValue as CImpulseMeters).Meters.Add(meterValue);
                    indexMeter++;
                }
            }
        }

        #endregion constant

        #region Constructor

        public DirisValueImpulseMetersCountisCiNew(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #endregion Constructor

        #region IDeviceValue Members

        /// <summary>
        /// The result starts as OK, so a value with no meter flagged IsReset succeeds without
        /// writing anything. A value that is not CImpulseMeters returns
        /// DEVICE_MEMORY_VALUE_NOT_SUFFICIENT.
        /// </summary>
        public override Rennetix.Services.ICmdResult WriteServiceForced(string s_dev_name, Rennetix.Protocol.ServiceCfg service, Rennetix.Services.CValue value, Rennetix.Protocol.Protocol protocol)
        {
            var commandResult = (Rennetix.Services.ICmdResult)new Rennetix.Protocol.CmdResultOK(s_dev_name, service.ServiceName);
            var modbus_protocol = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            var serviceValueX = value as CImpulseMeters;
            if (serviceValueX != null)
            {
                for (int i = 0; i < serviceValueX.Meters.Count; i++)
                {
                    if (serviceValueX.Meters[i].IsReset)
                    {
                        var writeValue = new ushort[2];
                        // Meter numbers are written 1-based: the first meter writes 1, followed by
                        // the word 1.
                        writeValue[0] = Convert.ToUInt16(i + 1);
                        writeValue[1] = 1;
                        commandResult = modbus_protocol.Write(s_dev_name, service as ServiceModBusCfg, m_StartAddressReset, writeValue);
                        // The result kept is the one from the device reset write; if it fails, the
                        // remaining meters are not processed.
                        commandResult = modbus_protocol.WriteResetDevice(s_dev_name, service as ServiceModBusCfg, 0, new ushort[] { 0 });
                        if (commandResult != null && !commandResult.Success) break;
                    }
                }
            }
            else
            {
                commandResult = new Rennetix.Protocol.CmdResult(s_dev_name, service.ServiceName, (int)ErrorCode.DEVICE_MEMORY_VALUE_NOT_SUFFICIENT);
            }
            return commandResult;
        }

        #endregion IDeviceValue Members

    }
}
