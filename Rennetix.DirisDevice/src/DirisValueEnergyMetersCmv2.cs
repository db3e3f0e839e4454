/*
 * Reads energy meter totals in two steps. ReadServiceForced reads an 8-word configuration zone at
 * 0x214 and sets two flags. Word 0 equal to zero enables the meters, and word 7 equal to zero
 * marks the last input as disabled. The method then hands the measurement read to the protocol.
 * UpdateServiceValue depends on those flags, so it yields meters only after a forced read has
 * enabled them. It splits the 8 value registers into two-word kWh totals, leaving out the last
 * pair when the last input is disabled.
 */
using System.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Value containing the Energy Meters
    /// </summary>
    public class DirisValueEnergyMetersCmv2 : DirisValueMeters
    {
        /// <summary>
        /// Both flags start false and keep their values between calls. If the configuration read
        /// fails, only the enable flag is reset.
        /// </summary>
        private bool m_EnergyMetersActivated = false;
        private bool m_LastInputIsDisabled = false;
        private const int SIZE_OF_A_METER_VALUE = 2;
        private const int NUMBER_OF_METERS = 4;
        private const int STARTING_ADDRESS_CONFIG_ZONE = 0x214;
        private const int SYNCHRO_RELATIVE_TIME_ADDRESS = 0x7;
        private const int CONFIG_ZONE_LENGTH = 0x8;

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult returnVal = null;
            ushort[] configData = null;

            ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;
            // Without a driver nothing is read, the flags keep their old values, and null is
            // returned.
            if (protoModBus.Driver != null)
            {
                configData = protoModBus.ReadOperation(STARTING_ADDRESS_CONFIG_ZONE, CONFIG_ZONE_LENGTH);

                if ((configData != null) && (configData[0] == 0))
                {
                    m_EnergyMetersActivated = true;

                    if (configData[SYNCHRO_RELATIVE_TIME_ADDRESS] == 0)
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

                // The measurement registers are read through the protocol with this service's
                // configuration. The result of that call is returned as is.
                returnVal = base.Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
            }

            return returnVal;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CMeter mtr;

            ModBusValue value = m_protoValue as ModBusValue;

            // Set to 8 first so it can check the register count, then reused as the loop limit.
            int nbWords = CONFIG_ZONE_LENGTH;

            TwoWordsModBusValue val = null;

            if (m_EnergyMetersActivated)
            {
                // With null registers or any count other than 8, the existing meter list is left
                // untouched.
                if ((value.ValueAsRegisters != null) && (value.ValueAsRegisters.Count() == nbWords))
                {
                    // Clear history to have only last readings
                    (m_serviceValue as CMeters).Meters.Clear();

                    val = new TwoWordsModBusValue();

                    if (m_LastInputIsDisabled)
                    {
                        // 8 - 2 = 6 words, which gives three meters instead of four.
                        nbWords = value.ValueAsRegisters.Count() - 2;
                    }
                    else
                    {
                        nbWords = value.ValueAsRegisters.Count();
                    }

                    // Each pair (i, i+1) becomes one meter: words 0-1 form the first meter, words
                    // 2-3 the second, and so on.
                    for (int i = 0; i < nbWords; i += SIZE_OF_A_METER_VALUE)
                    {
                        mtr = new CMeter();

                        // For W/Wh this value is actually the consumed Energy
                        val.Init(System.Convert.ToUInt16(value.ValueAsRegisters[i]), System.Convert.ToUInt16(value.ValueAsRegisters[i + 1]));

                        mtr.TotalValue = (ulong)val.UIntValue;
                        mtr.Enable = true;
                        mtr.Unit = "kWh";

                        // Every meter gets the same maximum from the base class.
                        mtr.MaxTotalValue = GetMaxTotalValue();

                        (m_serviceValue as CMeters).Meters.Add(mtr);
                    }
                }
                else
                {
                }
            }

        }
    }
}
