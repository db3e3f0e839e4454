/*
 * Reads and writes the voltage and frequency thresholds of two sources as one block of 20 Modbus
 * registers at m_Address. A read fills two CfgVoltageThreshold objects from the block and stores
 * them on the CSectionContentVoltageThresholdAtys service value. A write packs the same two
 * objects back into 20 words in the same layout. When m_IsUnlockRequired is 1 it unlocks first,
 * and it calls SaveRegister after a successful write. Frequency registers are scaled by
 * GetMultiplier in both directions, so the read and write conversions must stay in step.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueVoltageThresholdConfigurationATySP : DirisValueATySPConfiguration
    {
        #region constructor
        public DirisValueVoltageThresholdConfigurationATySP(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = (ProtocolModBusValue)new ModBusValueList();
            m_serviceValue = new CSectionContentVoltageThresholdAtys();
        }
        #endregion

        #region methods implemented from parent
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] array;

            var ProtocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
            var voltageThresholdConfig = m_serviceValue as CSectionContentVoltageThresholdAtys;

            // On success the array must hold at least 20 words, since indices up to 19 are read; a
            // null array means the read failed and gives error code -4.
            array = ProtocolModBus.ReadOperation(m_Address, m_Length, null);
            if (array != null)
            {
                // Register layout, shared with the write path: words 0 to 3 hold source 1 over and
                // under voltage threshold and hysteresis, and 4 to 7 the same for source 2. Words
                // 8 to 9 and 10 to 11 hold the unbalance threshold and hysteresis for sources 1
                // and 2. Words 12 to 15 and 16 to 19 hold the frequency values for sources 1 and
                // 2.
                CfgVoltageThreshold source1 = new CfgVoltageThreshold();
                CfgVoltageThreshold source2 = new CfgVoltageThreshold();

                source1.OverVoltageThreshold = array[0];
                source1.OverVoltageHystresis = array[1];
                source1.UnderVoltageThreshold = array[2];
                source1.UnderVoltageHystersis = array[3];

                source2.OverVoltageThreshold = array[4];
                source2.OverVoltageHystresis = array[5];
                source2.UnderVoltageThreshold = array[6];
                source2.UnderVoltageHystersis = array[7];

                source1.UnbalancedVoltageThreshold = array[8];
                source1.UnbalancedVoltageHystersis = array[9];

                source2.UnbalancedVoltageThreshold = array[10];
                source2.UnbalancedVoltageHystersis = array[11];

                // Only frequency registers are scaled; voltage registers are copied as raw counts.
                // With the default multiplier of 1, a register of 50 reads as 50.0.
                source1.OverFrequencyThreshold = array[12] * this.GetMultiplier();
                source1.OverFrequencyHystersis = array[13] * this.GetMultiplier();
                source1.UnderFrequencyThreshold = array[14] * this.GetMultiplier();
                source1.UnderFrequencyHystersis = array[15] * this.GetMultiplier();

                source2.OverFrequencyThreshold = array[16] * this.GetMultiplier();
                source2.OverFrequencyHystersis = array[17] * this.GetMultiplier();
                source2.UnderFrequencyThreshold = array[18] * this.GetMultiplier();
                source2.UnderFrequencyHystersis = array[19] * this.GetMultiplier();

                // Both sources are stored only after all 20 words have been copied into them.
                voltageThresholdConfig.VoltageThresholdsSource1 = source1;
                voltageThresholdConfig.VoltageThresholdsSource2 = source2;

                result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Scale for the frequency registers: raw value times multiplier on read, value divided by
        /// multiplier on write. It returns 1 here, and because it is virtual a derived class can
        /// change the step.
        /// </summary>
        protected virtual double GetMultiplier()
        {
            return 1;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] tmpValue;

            var ProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            var Service = service as ServiceModBusCfg;
            var serviceValue = value as CSectionContentVoltageThresholdAtys;

            if (serviceValue != null)
            {
                tmpValue = new ushort[20];
                CfgVoltageThreshold source1 = serviceValue.VoltageThresholdsSource1;
                CfgVoltageThreshold source2 = serviceValue.VoltageThresholdsSource2;
                // Both sources must be present; if either is null, nothing is unlocked or written
                // and -2 is returned.
                if (source1 != null && source2 != null)
                {
                    if (m_IsUnlockRequired == 1)
                    {
                        // The unlock step receives null instead of the value being written.
                        result = UnlockRegister(s_dev_name, Service, null, protocol);
                    }
                    // Proceeds when no unlock is needed or the unlock succeeded; a flag other than
                    // 0 or 1 leaves result null and ends in -2.
                    if (m_IsUnlockRequired == 0 || (result != null && result.Success))
                    {
                        tmpValue[0] = (ushort)source1.OverVoltageThreshold;
                        tmpValue[1] = (ushort)source1.OverVoltageHystresis;
                        tmpValue[2] = (ushort)source1.UnderVoltageThreshold;
                        tmpValue[3] = (ushort)source1.UnderVoltageHystersis;

                        tmpValue[4] = (ushort)source2.OverVoltageThreshold;
                        tmpValue[5] = (ushort)source2.OverVoltageHystresis;
                        tmpValue[6] = (ushort)source2.UnderVoltageThreshold;
                        tmpValue[7] = (ushort)source2.UnderVoltageHystersis;

                        tmpValue[8] = (ushort)source1.UnbalancedVoltageThreshold;
                        tmpValue[9] = (ushort)source1.UnbalancedVoltageHystersis;

                        tmpValue[10] = (ushort)source2.UnbalancedVoltageThreshold;
                        tmpValue[11] = (ushort)source2.UnbalancedVoltageHystersis;
                        // Calculate value of registers to be saved in frequencies
                        tmpValue[12] = (ushort)System.Math.Round(source1.OverFrequencyThreshold / GetMultiplier());
                        // Division is rounded to the nearest step before the cast; for example
                        // 50.9 with a multiplier of 0.1 becomes 509.
                        tmpValue[13] = (ushort)System.Math.Round(source1.OverFrequencyHystersis / GetMultiplier());
                        tmpValue[14] = (ushort)System.Math.Round(source1.UnderFrequencyThreshold / GetMultiplier());
                        tmpValue[15] = (ushort)System.Math.Round(source1.UnderFrequencyHystersis / GetMultiplier());


                        tmpValue[16] = (ushort)System.Math.Round(source2.OverFrequencyThreshold / GetMultiplier());
                        tmpValue[17] = (ushort)System.Math.Round(source2.OverFrequencyHystersis / GetMultiplier());
                        tmpValue[18] = (ushort)System.Math.Round(source2.UnderFrequencyThreshold / GetMultiplier());
                        tmpValue[19] = (ushort)System.Math.Round(source2.UnderFrequencyHystersis / GetMultiplier());

                        // All 20 words go out in one write at m_Address, the same address the read
                        // uses.
                        result = ProtocolModBus.Write(s_dev_name, service as ServiceModBusCfg, m_Address, tmpValue);
                    }
                    // SaveRegister runs only after a successful write, and its result is returned;
                    // a failed unlock or write is reported only as the generic -2 code.
                    if (result != null && result.Success)
                    {
                        result = SaveRegister(s_dev_name, service, value, protocol);
                    }
                    else
                    {
                        result = new CmdResult(s_dev_name, service.ServiceName, -2);
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, service.ServiceName, -2);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return result;
        }
        #endregion
    }
}
