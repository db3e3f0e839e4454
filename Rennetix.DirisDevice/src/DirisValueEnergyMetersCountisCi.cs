/*
 * Reads up to seven energy meters. ReadServiceForced reads a 14-word configuration zone at 0x0100.
 * Word n is the on/off flag for meter n, and word n+7 is its scale index. The method then hands
 * the value read to the protocol. UpdateServiceValue cuts the 14 value registers into seven
 * two-word totals. It converts only the activated meters to Wh and adds only those to CMeters, so
 * list positions may not match meter numbers.
 */
using System.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

// Specific device implementation
namespace Rennetix.DirisDevice
{
    public class DirisValueEnergyMetersCountisCi : DirisValueMeters
    {
        // Private constants
        private bool[] m_EnergyMetersActivated = new bool[NUMBER_OF_METERS];
        /// <summary>
        /// Each entry selects a multiplier from m_EnergyMetersScale for the meter at the same
        /// position.
        /// </summary>
        private int[] m_EnergyMetersIndexScale = new int[NUMBER_OF_METERS];
        /// <summary>
        /// Scale index 0 multiplies by 10, index 1 by 100, and indexes 2 to 5 by 1000.
        /// </summary>
        private ulong[] m_EnergyMetersScale = { 10, 100, 1000, 1000, 1000, 1000 };
        private const int SIZE_OF_A_METER_VALUE = 2;
        private const int NUMBER_OF_METERS = 7;
        private const int STARTING_ADDRESS_CONFIG_ZONE = 0x0100;
        private const int CONFIG_ZONE_LENGTH = 14;


        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult returnVal = null;
            ushort[] configData = null;
            int index;
            ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;
            // Without a driver neither read happens and null is returned.
            if (protoModBus.Driver != null)
            {
                configData = protoModBus.ReadOperation(STARTING_ADDRESS_CONFIG_ZONE, CONFIG_ZONE_LENGTH);

                if (configData != null)
                {

                    index = 0;
                    // With 14 words, index runs from 0 to 6, one step per meter. A shorter array
                    // updates fewer meters, and the rest keep their earlier settings.
                    while (index + NUMBER_OF_METERS < configData.Length)
                    {
                        // An inactive meter keeps whatever scale index it had before.
                        if (configData[index] == 0)
                        {
                            m_EnergyMetersActivated[index] = false;
                        }
                        else
                        {
                            m_EnergyMetersActivated[index] = true;
                            m_EnergyMetersIndexScale[index] = configData[index + NUMBER_OF_METERS];
                        }
                        index++;

                    }

                    returnVal = base.Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
                }
                else
                {
                    // A failed configuration read stops the value read as well, and an error
                    // result names the slave.
                    returnVal = new CmdResult(s_dev_name, Cfg.ServiceName, eErrorCode.ERRCODE_UNABLE_TO_CONNECT, string.Format("Unable to read the data for slave {0}", protoModBus.SlaveAddress));
                }
            }

            return returnVal;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CMeter mtr;

            ModBusValue value = m_protoValue as ModBusValue;

            int nbWords = CONFIG_ZONE_LENGTH;

            TwoWordsModBusValue val = null;

            int iEnergyMeter = 0;
            // With null registers or any count other than 14, the meter list is left as it was.
            if ((value.ValueAsRegisters != null) && (value.ValueAsRegisters.Count() == nbWords))
            {
                // Clear history to have only last readings
                (m_serviceValue as CMeters).Meters.Clear();

                val = new TwoWordsModBusValue();

                // i = 0, 2, …, 12 gives seven pairs, matching meters 0 to 6.
                for (int i = 0; i < nbWords; i += SIZE_OF_A_METER_VALUE)
                {
                    val.Init(System.Convert.ToUInt16(value.ValueAsRegisters[i]), System.Convert.ToUInt16(value.ValueAsRegisters[i + 1]));

                    mtr = new CMeter();

                    mtr.TotalValue = (ulong)val.UIntValue;
                    mtr.MaxTotalValue = GetMaxTotalValue();
                    mtr.Enable = true;

                    if (m_EnergyMetersActivated[iEnergyMeter])
                    {
                        mtr.Unit = "Wh";

                        // Convert the value with scale
                        mtr.TotalValue = mtr.TotalValue * m_EnergyMetersScale[m_EnergyMetersIndexScale[iEnergyMeter]];

                        // The maximum is multiplied by 1000 whatever scale the meter uses.
                        mtr.MaxTotalValue = mtr.MaxTotalValue * 1000;

                        (m_serviceValue as CMeters).Meters.Add(mtr);

                    }
                    // The counter advances for inactive meters too, so it stays aligned with the
                    // register pairs.
                    iEnergyMeter++;
                }
            }
            else
            {
            }
        }
    }
}
