/*
 * Reports every external temperature sensor of a device as one list read over Modbus. Before a
 * forced read, ReadServiceForced calls CheckTheAvailablityOfThisService, which reads the single
 * sensor-count register. The configured frame is read through the protocol only if that read
 * returns one word with a value above zero; otherwise an error result is returned. After a read,
 * UpdateServiceValue takes register 0 of the frame as the sensor count. It converts the registers
 * that follow, one per sensor, into temperatures at scale 1.0 through the inherited
 * GetTemperatureValue.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using System;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Values of all external temperature sensors, the first register holds the number of sensors
    /// </summary>
    public class DirisValueExternalTemperatures : DirisValueTemperature
    {
        private const UInt16 NO_TEMP_SENSORS = 51458;        //address of the number of temperature sensors
        private const UInt16 SIZE_NO_TEMP_SENSORS = 1;       //length of the number of temperature sensors

        public DirisValueExternalTemperatures()
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CTempratures();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue modBusValue = m_protoValue as ModBusValue;
            // The count comes from the frame itself, not from the availability read. With a count
            // of 3, registers 1, 2 and 3 become three temperatures, so the frame must hold at
            // least count + 1 registers.
            UInt16 sensorCount = modBusValue.ValueAsRegisters[0];
            (m_serviceValue as CTempratures).Temperatures = new List<ITemprature>();
            for (int i = 1; i <= sensorCount; i++)
            {
                (m_serviceValue as CTempratures).Temperatures.Add(GetTemperatureValue((short)modBusValue.ValueAsRegisters[i], 1.0));
            }
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            UInt16[] readResult = null;
            bool isServiceAvailable = false;
            var oProtocol = protocol as ProtocolModBus.ProtocolModBus;
            readResult = oProtocol.ReadOperation(NO_TEMP_SENSORS, SIZE_NO_TEMP_SENSORS);
            // A null result, a length other than one word, or a count of zero all leave the
            // service reported as unavailable.
            if (readResult != null && readResult.Length == SIZE_NO_TEMP_SENSORS)
            {
                if (readResult[0] > 0)
                {
                    isServiceAvailable = true;
                }
            }
            return isServiceAvailable;
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                result = Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
            }
            else
            {
                // When this branch is taken, the frame itself is never read and the caller gets
                // ERROR_COMM_GENERAL.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)CmdResult.ErrorCodes.ERROR_COMM_GENERAL, string.Format("Device is not in good configuration, respective module not present"));
            }
            return result;
        }
    }
}
