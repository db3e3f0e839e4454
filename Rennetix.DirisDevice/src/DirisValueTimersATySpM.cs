/*
 * Reads and writes the timer settings of an ATyS SP variant as one contiguous block of 27 Modbus
 * registers. ReadServiceForced copies each register into a CSectionContentTimersATySpM and turns
 * the limit flags into SwitchTimerLimit values with GetTestLimited. WriteServiceForced first reads
 * the source application register and unlocks the device when the unlock flag asks for it. It then
 * writes the whole block from the supplied content, using GetTestLimitedValue for the flags, and
 * finishes with a save command only when the write succeeded. The two limit helpers map the codes
 * 0 and 1 in opposite directions.
 */
namespace Rennetix.DirisDevice
{
    using Rennetix.Device;
    using Rennetix.ProtocolModBus;
    using Rennetix.Protocol;
    using Rennetix.Services;    using System;
    using System.IO.Ports;
    using System.Xml.Linq;

    public class DirisValueTimersATySpM : DirisValueTimersATySP
    {
        /// <summary>
        /// This register is read before every write, so register 6 of the block can be built from
        /// it.
        /// </summary>
        protected const ushort SOURCE_APPLICATION_ADDRESS = 22101; // S1/S2 Mode application 1: ATS 2: Automatic
        protected const ushort SOURCE_APPLICATION_LENGTH = 1;

        public DirisValueTimersATySpM(XElement xml_node_param) 
            : base(xml_node_param)
        {
            // The content object created here is filled by reads; writes take their values from
            // the CValue passed in instead.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentTimersATySpM();
        }

        /// <summary>
        /// Left empty because timer values are decoded only when ReadServiceForced runs.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] data;
            ProtocolModBus protocolModBus = Protocol as ProtocolModBus;
            CSectionContentTimersATySpM timers = m_serviceValue as CSectionContentTimersATySpM;
            // Indices run up to 26, so the inherited Length has to cover at least 27 registers.
            data = protocolModBus.ReadOperation(m_Address, m_Length);
            if (data != null)
            {
                timers.S1FailureTimer = data[0];
                timers.S1ReturnTimer = data[1];
                // Registers 2 and 4 are not mapped to any field.
                timers.Source1ORTimer = data[3];
                timers.S2FailureTimer = data[5];
                // Register 6 feeds both stability fields, so after a read they hold the same
                // value.
                timers.S2ReturnTimerStabilityMM = data[6];
                timers.S2AvailableTimeStabilityMG = data[6];
                timers.S2CoolDownTimer = data[7];
                timers.Source2ORTimer = data[8];
                timers.S2StartTimeOutTimer = data[9];
                timers.DeadBandTimer = data[10];
                timers.TestOnLoadLimited = GetTestLimited(data[11]);
                timers.TestOnLoadTimer = data[12];
                timers.TestOffLoadLimited = GetTestLimited(data[13]);
                timers.TestOffLoadTimer = data[14];
                timers.ExtOnLoadLimit = GetTestLimited(data[15]);
                timers.ExtOnLoadStartDelayTimer = data[16];
                timers.ExtOnLoadEndTimer = data[17];
                timers.ExtOnLoadDurationTimer = data[18];
                timers.ExtOffLoadStartDelayTimer = data[19];
                timers.ExtOffLoadEndTimer = data[20];
                timers.ExtOffLoadDurationTimer = data[21];
                timers.LoadSheddingWindowTimer = data[22];
                timers.LoadSheddingOffTimer = data[23];
                timers.LSB = data[24];
                timers.DynamicReturnTimer = data[25];
                timers.ExtOffLoadLimit = GetTestLimited(data[26]);
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // On failure the content object keeps the values from the last successful read.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] dataToWrite;
            ushort[] sourceApplication;
            ProtocolModBus protocolModBus = protocol as ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            CSectionContentTimersATySpM timers = value as CSectionContentTimersATySpM;
            // The source application is read before the null check and before unlocking. The
            // result is passed, together with the timers, to GetS2ReturnTimer when register 6 is
            // built.
            sourceApplication = protocolModBus.ReadOperation(SOURCE_APPLICATION_ADDRESS, SOURCE_APPLICATION_LENGTH);
            // A value that isn't a CSectionContentTimersATySpM becomes null here and gives error
            // -2 without any write.
            if (timers != null)
            {
                if (m_IsUnlockRequired == 1)
                {
                    result = UnlockRegister(s_dev_name, serviceModbusCfg, timers, protocol);
                }
                // With the flag at 0 the unlock is skipped, and at 1 the write needs a successful
                // unlock. Any other flag value, for example 2, leaves result null, so nothing is
                // written and -2 is returned.
                if (m_IsUnlockRequired == 0 || (result != null && result.Success))
                {
                    // The new array starts at zero, so registers 2 and 4, which have no field, are
                    // written as 0.
                    dataToWrite = new ushort[27];
                    dataToWrite[0] = (ushort)timers.S1FailureTimer;
                    dataToWrite[1] = (ushort)timers.S1ReturnTimer;
                    dataToWrite[3] = (ushort)timers.Source1ORTimer;
                    dataToWrite[5] = (ushort)timers.S2FailureTimer;
                    dataToWrite[6] = GetS2ReturnTimer(sourceApplication, timers);
                    dataToWrite[7] = (ushort)timers.S2CoolDownTimer;
                    dataToWrite[8] = (ushort)timers.Source2ORTimer;
                    dataToWrite[9] = (ushort)timers.S2StartTimeOutTimer;
                    dataToWrite[10] = (ushort)timers.DeadBandTimer;
                    dataToWrite[11] = GetTestLimitedValue(timers.TestOnLoadLimited);
                    dataToWrite[12] = (ushort)timers.TestOnLoadTimer;
                    dataToWrite[13] = GetTestLimitedValue(timers.TestOffLoadLimited);
                    dataToWrite[14] = (ushort)timers.TestOffLoadTimer;
                    dataToWrite[15] = GetTestLimitedValue(timers.ExtOnLoadLimit);
                    dataToWrite[16] = (ushort)timers.ExtOnLoadStartDelayTimer;
                    dataToWrite[17] = (ushort)timers.ExtOnLoadEndTimer;
                    dataToWrite[18] = (ushort)timers.ExtOnLoadDurationTimer;
                    dataToWrite[19] = (ushort)timers.ExtOffLoadStartDelayTimer;
                    dataToWrite[20] = (ushort)timers.ExtOffLoadEndTimer;
                    dataToWrite[21] = (ushort)timers.ExtOffLoadDurationTimer;
                    dataToWrite[22] = (ushort)timers.LoadSheddingWindowTimer;
                    dataToWrite[23] = (ushort)timers.LoadSheddingOffTimer;
                    dataToWrite[24] = (ushort)timers.LSB;
                    dataToWrite[25] = (ushort)timers.DynamicReturnTimer;
                    dataToWrite[26] = GetTestLimitedValue(timers.ExtOffLoadLimit);
                    // The whole 27-word block goes to m_Address, the same start address used for
                    // reading.
                    result = protocolModBus.Write(s_dev_name, serviceModbusCfg, m_Address, dataToWrite);
                }
                // The save runs only after a successful write, and its own result becomes the
                // method's result.
                if (result != null && result.Success)
                {
                    result = SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    // Unlock and write failures both collapse to -2, dropping the detail of
                    // whichever call failed.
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
        /// Code 0 gives Unlimited and 1 gives Limited; any other register value falls back to
        /// Unlimited.
        /// </summary>
        private SwitchTimerLimit GetTestLimited(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return SwitchTimerLimit.Unlimited;
                case 1:
                    return SwitchTimerLimit.Limited;
            }
            return SwitchTimerLimit.Unlimited;
        }

        /// <summary>
        /// Reverses GetTestLimited, except that an enum value other than the two known ones is
        /// written as 1.
        /// </summary>
        private ushort GetTestLimitedValue(SwitchTimerLimit testLimit)
        {
            switch (testLimit)
            {
                case SwitchTimerLimit.Unlimited:
                    return 0;
                case SwitchTimerLimit.Limited:
                    return 1;
            }
            return 1;
        }
    }
}
