/*
 * Maps a fixed block of Modbus registers starting at m_Address onto the timer fields of a
 * CSectionContentTimersATyS, and writes those fields back in the same layout. Reading fills the
 * service value directly inside ReadServiceForced, so UpdateServiceValue has nothing to do.
 * Writing first reads the source-application register, unlocks when m_IsUnlockRequired is 1,
 * writes 32 registers, and only then calls SaveRegister. Limit fields are converted between raw
 * 0/1 registers and SwitchTimerLimit by the GetTestLimited and GetTestLimitedValue pair.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reads and writes the whole timer block of 32 registers starting at m_Address.
    /// </summary>
    public class DirisValueTimersATySP : DirisValueATySPConfiguration
    {
        #region constructor
        /// <summary>
        /// Register whose value selects which S2 timer is stored at offset 8.
        /// </summary>
        protected const ushort SOURCE_APPLICATION_ADDRESS = 22789; // 0x5905
        /// <summary>
        /// Only the first register of this read is examined, in GetS2ReturnTimer.
        /// </summary>
        protected const ushort SOURCE_APPLICATION_LENGTH = 1;

        public DirisValueTimersATySP(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = (ProtocolModBusValue)new ModBusValueList();
            m_serviceValue = new CSectionContentTimersATyS();
        }
        #endregion

        #region methods implemented from parent
        /// <summary>
        /// Intentionally empty: ReadServiceForced decodes the registers straight into
        /// m_serviceValue, so m_protoValue is never used to update it.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] array;

            // The base protocol must be a ProtocolModBus; otherwise the as cast yields null and
            // the ReadOperation call throws.
            var ProtocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
            var timersConfig = m_serviceValue as CSectionContentTimersATyS;

            // m_Length must cover offsets 0 to 31, or the indexing below throws.
            array = ProtocolModBus.ReadOperation(m_Address, m_Length, null);
            // A null read returns code -4 and leaves the previously decoded timer values
            // untouched.
            if (array != null)
            {
                // Offsets 2 to 6 and 10 are skipped here, and the write fills them with 0.
                timersConfig.S1FailureTimer = array[0];
                timersConfig.S1ReturnTimer = array[1];
                timersConfig.S2FailureTimer = array[7];
                // Offset 8 holds one of two timers depending on the source application, so both
                // properties get the same raw value.
                timersConfig.S2ReturnTimerStabilityMM = array[8];
                timersConfig.S2AvailableTimeStabilityMG = array[8];
                timersConfig.S2CoolDownTimer = array[9];
                timersConfig.S2StartTimeOutTimer = array[11];
                timersConfig.S2MaxResetTimerCharger = array[12];
                timersConfig.S2RunTimerCharger = array[13];
                timersConfig.DeadBandTimer = array[14];
                // Offsets 15, 18, 22 and 26 are limit flags converted to the enum; every other
                // used offset is copied as the raw register value.
                timersConfig.TestOnLoadLimited = GetTestLimited(array[15]);
                timersConfig.TestOnLoadTimer = array[16];
                timersConfig.TestOnLoadEndTimer = array[17];
                timersConfig.TestOffLoadLimited = GetTestLimited(array[18]);
                timersConfig.TestOffLoadTimer = array[19];
                timersConfig.ExtOnLoadStartDelayTimer = array[20];
                timersConfig.ExtOnLoadEndTimer = array[21];
                timersConfig.ExtOnLoadLimit = GetTestLimited(array[22]);
                timersConfig.ExtOnLoadDurationTimer = array[23];
                timersConfig.ExtOffLoadStartDelayTimer = array[24];
                timersConfig.ExtOffLoadEndTimer = array[25];
                timersConfig.ExtOffLoadLimit = GetTestLimited(array[26]);
                timersConfig.ExtOffLoadDurationTimer = array[27];
                timersConfig.LoadSheddingWindowTimer = array[28];
                timersConfig.LoadSheddingOffTimer = array[29];
                timersConfig.LSB = array[30];
                timersConfig.DynamicReturnTimer = array[31];

                // The OK result carries ServiceValue, the same object that was just filled.
                result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            // Offsets 2 to 6 and 10 are never filled and are written as 0.
            ushort[] tmpValue, sourceApplication;

            var ProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            var Service = service as ServiceModBusCfg;
            var serviceValue = value as CSectionContentTimersATyS;

            // Read before the unlock so the choice for offset 8 is known; a failed read leaves
            // null, handled in GetS2ReturnTimer.
            sourceApplication = ProtocolModBus.ReadOperation(SOURCE_APPLICATION_ADDRESS, SOURCE_APPLICATION_LENGTH, null);
            // A null or wrongly typed value returns -2 with no unlock or write, but the
            // source-application read above has already been sent.
            if (serviceValue != null)
            {
                if (m_IsUnlockRequired == 1)
                {
                    // Only a successful unlock lets the block write proceed.
                    result = UnlockRegister(s_dev_name, Service, serviceValue, protocol);
                }
                // A failed unlock, or any m_IsUnlockRequired value other than 0 or 1, skips the
                // write and leads to the -2 branch below.
                if (m_IsUnlockRequired == 0 || (result != null && result.Success))
                {
                    // All 32 registers are written in one block, so each skipped offset overwrites
                    // the device with 0.
                    tmpValue = new ushort[32];
                    // Casts to ushort truncate, so values above 65535 or negative values wrap.
                    tmpValue[0] = (ushort)serviceValue.S1FailureTimer;
                    tmpValue[1] = (ushort)serviceValue.S1ReturnTimer;
                    tmpValue[7] = (ushort)serviceValue.S2FailureTimer;
                    // For example, a source-application register of 0 writes
                    // S2ReturnTimerStabilityMM here, a register of 3 writes
                    // S2AvailableTimeStabilityMG.
                    tmpValue[8] = GetS2ReturnTimer(sourceApplication, serviceValue);
                    tmpValue[9] = (ushort)serviceValue.S2CoolDownTimer;
                    tmpValue[11] = (ushort)serviceValue.S2StartTimeOutTimer;
                    tmpValue[12] = (ushort)serviceValue.S2MaxResetTimerCharger;
                    tmpValue[13] = (ushort)serviceValue.S2RunTimerCharger;
                    tmpValue[14] = (ushort)serviceValue.DeadBandTimer;
                    tmpValue[15] = GetTestLimitedValue(serviceValue.TestOnLoadLimited);
                    tmpValue[16] = (ushort)serviceValue.TestOnLoadTimer;
                    tmpValue[17] = (ushort)serviceValue.TestOnLoadEndTimer;
                    tmpValue[18] = GetTestLimitedValue(serviceValue.TestOffLoadLimited);
                    tmpValue[19] = (ushort)serviceValue.TestOffLoadTimer;
                    tmpValue[20] = (ushort)serviceValue.ExtOnLoadStartDelayTimer;
                    tmpValue[21] = (ushort)serviceValue.ExtOnLoadEndTimer;
                    tmpValue[22] = GetTestLimitedValue(serviceValue.ExtOnLoadLimit);
                    tmpValue[23] = (ushort)serviceValue.ExtOnLoadDurationTimer;
                    tmpValue[24] = (ushort)serviceValue.ExtOffLoadStartDelayTimer;
                    tmpValue[25] = (ushort)serviceValue.ExtOffLoadEndTimer;
                    tmpValue[26] = GetTestLimitedValue(serviceValue.ExtOffLoadLimit);
                    tmpValue[27] = (ushort)serviceValue.ExtOffLoadDurationTimer;
                    tmpValue[28] = (ushort)serviceValue.LoadSheddingWindowTimer;
                    tmpValue[29] = (ushort)serviceValue.LoadSheddingOffTimer;
                    tmpValue[30] = (ushort)serviceValue.LSB;
                    tmpValue[31] = (ushort)serviceValue.DynamicReturnTimer;

                    // The block goes to m_Address, the same start address the read uses, so the
                    // offsets here must match those in ReadServiceForced.
                    result = ProtocolModBus.Write(s_dev_name, service as ServiceModBusCfg, m_Address, tmpValue);
                }
                // SaveRegister runs only after a successful write, and its result becomes the
                // method's return value.
                if (result != null && result.Success)
                {
                    result = SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    // Any unlock or write failure is reported as the generic -2, replacing the
                    // more specific result returned by UnlockRegister or Write.
                    result = new CmdResult(s_dev_name, service.ServiceName, -2);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return result;
        }

        /// <summary>
        /// A source-application register of 0 selects the MM timer, any other value the MG timer;
        /// with no reading the MM timer is used.
        /// </summary>
        protected virtual ushort GetS2ReturnTimer(ushort[] regsSourceApplication, CSectionContentTimersATyS timers)
        {
            ushort value;
            if (regsSourceApplication != null)
            {
                // Only the first register is checked; any non-zero value, such as 2, selects the
                // MG timer.
                if (regsSourceApplication[0] == 0)
                {
                    value = (ushort)timers.S2ReturnTimerStabilityMM;
                }
                else
                {
                    value = (ushort)timers.S2AvailableTimeStabilityMG;
                }
            }
            else
            {
                value = (ushort)timers.S2ReturnTimerStabilityMM;
            }

            return value;
        }

        /// <summary>
        /// Any register value other than 0 is treated as the 80 percent voltage reduction limit.
        /// </summary>
        private SwitchTimerLimit GetTestLimited(ushort regVal)
        {
            switch (regVal)
            {
                // Example: register 0 gives Timer, 1 gives the 80 percent limit, and 7 falls
                // through to the 80 percent limit as well.
                case 0:
                    return SwitchTimerLimit.Timer;
                case 1:
                    return SwitchTimerLimit.Timer_Voltage_Reduction_by_80percent;
            }

            // Fallback for any register value other than 0 or 1.
            return SwitchTimerLimit.Timer_Voltage_Reduction_by_80percent;
        }

        /// <summary>
        /// Unlisted enum values write 1, matching the read fallback.
        /// </summary>
        private ushort GetTestLimitedValue(SwitchTimerLimit testLimit)
        {
            switch (testLimit)
            {
                case SwitchTimerLimit.Timer:
                    return 0;
                case SwitchTimerLimit.Timer_Voltage_Reduction_by_80percent:
                    return 1;
            }

            // A round trip turns 0 into 0 and 1 into 1, but a register read as 5 becomes the 80
            // percent limit and is written back as 1.
            return 1;
        }

        #endregion
    }
}
