using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class for the device value that holds the communication configuration
    /// </summary>
    public class DirisValueCommunicationConfigurationResysAFD : DirisValueDirisMeterB30Configuration
    {
        #region Constructors and destructors
        /// <summary>
        /// Constructor that initialize the member variables based on the arguments passed
        /// </summary>
        /// <param name="xml_node_param">Xml Node having the start address and devicevalue length</param>
        public DirisValueCommunicationConfigurationResysAFD(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Communication settings are read and written directly, so the protocol value list
            // stays empty.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentCommunicationB30();
        }
        #endregion //Constructors and destructors

        #region Public methods

        /// <summary>
        /// 此方法是无操作方法
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        /// <summary>
        /// 具体的读取数据的操作
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // ret_val is always assigned on both branches below.
            ICmdResult ret_val = null;
            ProtocolModBus.ProtocolModBus pv = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentCommunicationB30 content = m_serviceValue as CSectionContentCommunicationB30;


            ushort[] data_buffer = pv.ReadOperation(this.m_Address, this.m_Length);

            if (data_buffer != null)
            {
                // This placeholder address is overwritten on the next line whenever the read
                // succeeds.
                int slaveAddress = 5;
                content.CommunicationSlaveAddress = (byte)slaveAddress; // MODBUS SLAVE ADDRESS
                // The slave address register is a 16-bit word cast to a byte, so only its low
                // eight bits are kept.
                content.CommunicationSlaveAddress = (byte)data_buffer[0]; // MODBUS SLAVE ADDRESS
                // Baud rate, stop bit and parity come from device codes mapped to enums through
                // CommonConfigEnum; the write side maps them back with the matching GetSuitable
                // helpers.
                content.CommunicationBaudRate = CommonConfigEnum.GetBaudRate(data_buffer[1]); // COMUNICATION BAUD RATE
                content.CommunicationStopBit = CommonConfigEnum.GetNMStopBit(data_buffer[2]);   // COMMUNICATION STOP BIT
                content.CommunicationParity = CommonConfigEnum.GetParity(data_buffer[3]);   //COMMUNICATION PARITY
                ret_val = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                ret_val = new CmdResult(s_dev_name, Cfg.ServiceName,
                    AppErrorCode.SERVICE_PROTOCOL_SPECIFIC_ERROR,
                    string.Format("Unable to read the data"));

            }
            return ret_val;
        }
        /// <summary>
        /// Writes the communication configuration to the device
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus pv = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg sv_cfg = service as ServiceModBusCfg;
            CSectionContentCommunicationB30 cs_comm_cfg = value as CSectionContentCommunicationB30;

            if (cs_comm_cfg != null)
            {
                // The device has to be unlocked before the communication registers accept a write;
                // if the unlock fails, the request is reported as invalid and nothing else is
                // sent.
                result = this.UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    // Four registers, matching the read order: slave address, baud rate, stop bit,
                    // parity.
                    ushort[] write_value = new ushort[4];
                    write_value[0] = cs_comm_cfg.CommunicationSlaveAddress;
                    write_value[1] = CommonConfigEnum.GetSuitableBaudRateValueforEnum(cs_comm_cfg.CommunicationBaudRate);
                    write_value[2] = CommonConfigEnum.GetSuitableStopBitValueforEnum(cs_comm_cfg.CommunicationStopBit);
                    write_value[3] = CommonConfigEnum.GetSuitableParityValueforEnum(cs_comm_cfg.CommunicationParity);

                    //the configuration

                    result = pv.Write(s_dev_name, sv_cfg, this.m_Address, write_value);

                    // A failed write skips the save, so the device is left unlocked with its
                    // earlier saved settings.
                    if (result != null && result.Success)
                    {
                        // Success is reported only when both the register write and the save
                        // succeed; a failed save is returned to the caller.
                        result = this.SaveRegister(s_dev_name, sv_cfg, value, protocol);
                        // The cache takes the caller's object itself, so later changes by the
                        // caller to that object show up in ServiceValue.
                        this.m_serviceValue = cs_comm_cfg;
                        if (result != null && result.Success)
                            result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                        else if (result == null)
                            result = new CmdResult(s_dev_name, sv_cfg.ServiceName, AppErrorCode.INVALID_REQUEST);

                    }
                    else
                        result = new CmdResult(s_dev_name, sv_cfg.ServiceName, AppErrorCode.INVALID_REQUEST);

                }
                else
                    result = new CmdResult(s_dev_name, sv_cfg.ServiceName, AppErrorCode.INVALID_REQUEST);


            }
            else
                result = new CmdResult(s_dev_name, sv_cfg.ServiceName, AppErrorCode.INVALID_REQUEST);


            // result is never null at this point; every branch above assigns it.
            return result;
        }
        #endregion // Public methods
    }

}
