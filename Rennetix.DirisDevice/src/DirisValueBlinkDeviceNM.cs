using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Blink device in the NM Diris A/B30 Service Implementation Class
    /// This class defines the values of the attribute and the functions necessary to manipulate a blink device in the NM Diris A/B30  Service
    /// </summary>
    public class DirisValueBlinkDeviceNM : DirisValueDirisMeterB30Configuration
    {
        /// <summary>
        ///  Construcor function
        /// </summary>
        public DirisValueBlinkDeviceNM() : base(null)
        {
            m_protoValue = new ModBusValueList();
            // Constructed without an XML node, so it relies on the base class tolerating a null
            // configuration.
            m_serviceValue = new CBlinkDeviceNM();
        }    

        /// <summary>
        /// This method saves the value obtained by the command Command class in the interface ICmd to another call, is an abstract class, and the specific device subclasses to achieve
        ///This method does nothing in this class.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Do nothing in this class.
        }

        /// <summary>
        /// This function writes the value into Diris device Configuration File 
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="service">Service configuration</param>
        /// <param name="value">Value of the service</param>
        /// <param name="protocol">The communication protocol</param>
        /// <returns>CmdResultOk:Success the command is executed</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        { 
            ICmdResult cmdResult = null;
            ushort[] modbusData;

            ProtocolModBus.ProtocolModBus modbus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modbusService = service as ServiceModBusCfg;
            CBlinkDeviceNM blinkDeviceNM = value as CBlinkDeviceNM;

            if (blinkDeviceNM != null)
            {
                // The register must be unlocked before the blink command is accepted; a failed
                // unlock gives a write error without writing.
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);

                if (cmdResult != null && cmdResult.Success)
                {
                    modbusData = new ushort[1];
                    // Writing 1 to the service start address triggers the blink; nothing is saved
                    // afterwards.
                    modbusData[0] = 1;

                    cmdResult = modbus.Write(s_dev_name, modbusService, modbusService.StartAddress, modbusData);

                    if (cmdResult != null && cmdResult.Success)
                    {
                        cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                    }
                    else
                    {
                        // Any failed write is reported as a generic write error, dropping the
                        // detail of the protocol result.
                        cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, (int)DeviceRetCode.ModbusWriteError);
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, (int)DeviceRetCode.ModbusWriteError);
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, (int)DeviceRetCode.ModbusWriteError);
            }

            return cmdResult;
        }
    }
}
