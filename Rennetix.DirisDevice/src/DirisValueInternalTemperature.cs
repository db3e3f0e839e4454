/*
 * Reports the device's internal temperature sensor from one Modbus word. ReadServiceForced reads
 * the frame only when the "IInternalTemperatureMaxNumber" service reports at least one sensor;
 * otherwise it returns ERROR_COMM_GENERAL. UpdateServiceValue copies the flag and the scale-1.0
 * value of the converted word into the held CTemprature.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Value of the internal temperature sensor (1 word)
    /// </summary>
    public class DirisValueInternalTemperature : DirisValueTemperature
    {
        public DirisValueInternalTemperature()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CTemprature();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CTemprature temperature = GetTemperatureValue((m_protoValue as OneWordModBusValue).IntValue, 1.0);
            (m_serviceValue as CTemprature).IsOutOfRange = temperature.IsOutOfRange;
            (m_serviceValue as CTemprature).DegreeCentiGrade = temperature.DegreeCentiGrade;
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            // A required count of 1 means a single reported internal sensor is enough for the read
            // to go ahead.
            if (IsServiceAvailable(s_dev_name, "IInternalTemperatureMaxNumber", 1))
            {
                result = Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)CmdResult.ErrorCodes.ERROR_COMM_GENERAL, string.Format("Device is not in good configuration, respective module not present"));
            }
            return result;
        }
    }
}
