/*
 * Reads and writes the device's time zone as a two-register (32-bit) Modbus value. A read takes
 * registers from the configured StartAddress and Len. It joins the first two into a number and
 * maps that number to a time zone through CommonConfigEnum.GetTimeZoneValue. A write converts the
 * time zone with SetTimeZoneValue, splits it into two words and writes them to the fixed register
 * TIMEZONE_REGISTER_ADDRESS. The write sits between the shared utility unlock and save calls.
 * After a successful write, the caller's object becomes this instance's service value.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValueTimeZone : DeviceValue
    {
        /// <summary>
        /// The time zone register address
        /// </summary>
        protected const UInt16 TIMEZONE_REGISTER_ADDRESS = 30272;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueTimeZone" /> class.
        /// </summary>
        public DirisValueTimeZone()
        {
            // The read below expects m_serviceValue to be a CTimeZone.
            m_serviceValue = new CTimeZone();
        }

        /// <summary>
        /// Updates the service value.
        /// </summary>
        /// <param name="cacheParam">The cacheparam.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Reads the service forced.
        /// </summary>
        /// <param name="s_dev_name">Name of the device.</param>
        /// <param name="param">The parameter.</param>
        /// <returns> Command result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult = null;
            ushort[] protoValueLocal;

            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg configModBus = Cfg as ServiceModBusCfg;

            // Reads Len registers from the configured start address, which may differ from the
            // fixed write address. Only the first two registers are used, so Len must be at least
            // 2.
            protoValueLocal = protocolModBus.ReadOperation(configModBus.StartAddress, configModBus.Len, null);

            if (protoValueLocal != null)
            {
                CTimeZone timeZone = m_serviceValue as CTimeZone;
                // TwoWordsModBusValue joins the two words. Casting its DoubleValue to Int32 drops
                // any fractional part.
                Int32 val = (Int32)new TwoWordsModBusValue(protoValueLocal[0], protoValueLocal[1]).DoubleValue;
                timeZone.TimeZone = CommonConfigEnum.GetTimeZoneValue(val);
                cmdResult = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR, string.Format("Unable to read the data"));
            }
            return cmdResult;
        }

        /// <summary>
        /// Writes the service forced.
        /// </summary>
        /// <param name="s_dev_name">Name of the device.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns> Command result</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            UInt16[] listUInt16Values = null;
            UInt16[] listUInt16TwoWordsValues = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg configModBus = service as ServiceModBusCfg;
            CTimeZone timeZone = value as CTimeZone;
            if (timeZone != null)
            {
                // Uses the static unlock from DirisValueCommonUtilityFunctions rather than an
                // inherited one. Any failure after this point returns a protocol error.
                cmdResult = DirisValueCommonUtilityFunctions.UnlockRegister(s_dev_name, service, value, protocol);
                if (cmdResult != null && cmdResult.Success)
                {
                    listUInt16Values = new UInt16[2];
                    Int32 timeZoneValue = CommonConfigEnum.SetTimeZoneValue(timeZone.TimeZone);
                    // The helper's two words are copied into the payload in the order the helper
                    // returns them.
                    listUInt16TwoWordsValues = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(timeZoneValue);
                    listUInt16Values[0] = listUInt16TwoWordsValues[0];
                    listUInt16Values[1] = listUInt16TwoWordsValues[1];
                    // Always writes to TIMEZONE_REGISTER_ADDRESS, whatever start address the
                    // configuration holds.
                    cmdResult = protocolModBus.Write(s_dev_name, configModBus, TIMEZONE_REGISTER_ADDRESS, listUInt16Values);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        cmdResult = DirisValueCommonUtilityFunctions.SaveRegister(s_dev_name, configModBus, value, protocol);
                        if (cmdResult != null && cmdResult.Success)
                        {
                            // The caller's object becomes the service value. Later reads then
                            // write TimeZone into that same instance.
                            m_serviceValue = timeZone;
                            cmdResult = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                        }
                        else
                        {
                            cmdResult = new CmdResult(s_dev_name, configModBus.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR);
                            return cmdResult;
                        }
                    }
                    else
                    {
                        cmdResult = new CmdResult(s_dev_name, configModBus.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR);
                        return cmdResult;
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, configModBus.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR);
                    return cmdResult;
                }
            }
            else
            {
                // A value that is not a CTimeZone fails before any unlock or write.
                cmdResult = new CmdResult(s_dev_name, configModBus.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR);
                return cmdResult;
            }
            return cmdResult;
        }
    }
}
