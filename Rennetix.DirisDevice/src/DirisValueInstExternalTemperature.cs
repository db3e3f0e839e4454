/*
 * Reports one external temperature sensor held in a single Modbus word. ReadServiceForced first
 * uses the inherited IsServiceAvailable to check that the device's "IExternalTemperatureMaxNumber"
 * service reports enough sensors; only then is the frame read. UpdateServiceValue converts the
 * word at scale 1.0 and copies the out-of-range flag and value into the held CTemprature.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Value of one external temperature sensor (1 word)
    /// </summary>
    public class DirisValueInstExternalTemperature : DirisValueTemperature
    {
        public DirisValueInstExternalTemperature()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CTemprature();
        }

        public override ICmdResult ReadServiceForced(string deviceName, object param)
        {
            ICmdResult result = null;
            if (IsServiceAvailable(deviceName))
            {
                result = Protocol.ReadServiceForced(deviceName, Cfg, null, null);
            }
            else
            {
                result = new CmdResult(deviceName, Cfg.ServiceName, (int)CmdResult.ErrorCodes.ERROR_COMM_GENERAL, string.Format("Device is not in good configuration, respective module not present"));
            }
            return result;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The fields are copied into the existing CTemprature rather than replacing it, so the
            // object held as the service value stays the same instance.
            CTemprature temperature = GetTemperatureValue((m_protoValue as OneWordModBusValue).IntValue, 1.0);
            (m_serviceValue as CTemprature).IsOutOfRange = temperature.IsOutOfRange;
            (m_serviceValue as CTemprature).DegreeCentiGrade = temperature.DegreeCentiGrade;
        }

        /// <summary>
        /// checks that the device holds enough external sensors for this value
        /// </summary>
        private bool IsServiceAvailable(string deviceName)
        {
            ServiceModBusFrameCfg frameCfg = Cfg as ServiceModBusFrameCfg;
            // The required sensor count is this frame's relative start address minus 2. For
            // example, a relative start of 3 requires the count service to report at least 1
            // sensor.
            return IsServiceAvailable(deviceName, "IExternalTemperatureMaxNumber", frameCfg.RelativeStartAddress - 2);
        }
    }
}
