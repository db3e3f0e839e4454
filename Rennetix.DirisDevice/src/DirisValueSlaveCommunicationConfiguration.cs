using System.Collections.Generic;
using System.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    #region Rennetix.DRV_DirisMeter.DirisValueSlaveCommunicationConfiguration

    /// <summary>
    /// Represents the DirisValueSlaveCommunicationConfiguration for D40 devices.
    /// </summary>
    public class DirisValueSlaveCommunicationConfiguration : DirisValueDirisMeterB30Configuration
    {
        # region Member
        /// <summary>
        /// The baud rate string
        /// </summary>
        protected const string BaudRateStr = "BaudRate_";

        #endregion

       # region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueSlaveCommunicationConfiguration"/> class.
        /// </summary>
        /// <param name="xml_node_param">The xml node param.</param>
        public DirisValueSlaveCommunicationConfiguration(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Each instance gets its own value objects, so reads and writes never share state with
            // other services.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentSlaveCommunication();
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Updates the service value for to proper available values - after we read or write a valid service.
        /// </summary>
        /// param name="cacheParam">The cache Parameter.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Reads the service forced method to read the service from the device through the protocol.
        /// </summary>
        /// <param name="s_dev_name">Name of the device on which this service/command should be performed.</param>
        /// <param name="param">The parameter.</param>
        /// <returns>
        /// Returns a ICmdResult object. 
        /// Will return a CMdResultError, if an error occurs.
        /// Will return a CmdResultOK, Success with service.
        /// </returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult res = null;

            // Reads m_Length registers from m_Address. A null result means the read failed, and
            // the error branch below is taken.
            ushort[] regs = (this.Protocol as ProtocolModBus.ProtocolModBus).ReadOperation(m_Address, m_Length);

            if (regs != null)
            {
                // Registers are laid out as baud rate, then stop bit, then parity, so m_Length
                // must be at least 3 or the indexing below throws.
                CSectionContentSlaveCommunication config = m_serviceValue as CSectionContentSlaveCommunication;
                // The list of available baud rates is rebuilt on every successful read, so a
                // subclass override takes effect at once.
                config.AvailableSlaveBaudRate = AssignAvailableBaudRate();
                config.SlaveBaudRate = GetBaudRate(regs[0]);
                config.SlaveStopBit = CommonConfigEnum.GetNMStopBit(regs[1]);
                config.SlaveParity = CommonConfigEnum.GetParity(regs[2]);
                // The result wraps ServiceValue, which is the object just updated in place.
                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
                res = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            return res;
        }

        /// <summary>
        /// Assigns the available baud rate.
        /// </summary>
        /// <returns></returns>
        protected virtual List<EnumValue> AssignAvailableBaudRate()
        {
            // Offers the five rates from 9600 to 115200 baud. Each EnumStringId is "BaudRate_"
            // followed by the enum member name.
            System.Collections.Generic.List<EnumValue> lst = new System.Collections.Generic.List<EnumValue>();
            lst.Add(new EnumValue()
            {
                Value = 9600,
                EnumStringId = BaudRateStr + BaudRate.BaudRate_9600.ToString()
            });
            lst.Add(new EnumValue()
            {
                Value = 19200,
                EnumStringId = BaudRateStr + BaudRate.BaudRate_19200.ToString()
            });
            lst.Add(new EnumValue()
            {
                Value = 38400,
                EnumStringId = BaudRateStr + BaudRate.BaudRate_38400.ToString()
            });
            lst.Add(new EnumValue()
            {
                Value = 57600,
                EnumStringId = BaudRateStr + BaudRate.BaudRate_57600.ToString()
            });
            lst.Add(new EnumValue()
            {
                Value = 115200,
                EnumStringId = BaudRateStr + BaudRate.BaudRate_115200.ToString()
            });
            return lst;
        }

        /// <summary>
        /// Overridable decode of the baud-rate register, so models with other register codings can
        /// swap in their own mapping.
        /// </summary>
        protected virtual BaudRate GetBaudRate(ushort baudrate)
        {
            return CommonConfigEnum.GetBaudRateDxx(baudrate);
        }

        /// <summary>
        /// Writes the serivce forced method to write the service to the device through the protocol.
        /// </summary>
        /// <param name="s_dev_name">Name of the device on which this service/command should be performed.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value is an object which can contain all the config values for this particualr service.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns>
        /// Returns a ICmdResult object. 
        /// Will return a CMdResultError, if an error occurs.
        /// Will return a CmdResultOK, Success with service.
        /// </returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;

            CSectionContentSlaveCommunication newConfig = value as CSectionContentSlaveCommunication;
            if (newConfig != null)
            {
                // The device registers are unlocked before writing. If the unlock fails, nothing
                // is written and code -2 is returned.
                res = UnlockRegister(s_dev_name, service, value, protocol);
                if (res != null && res.Success)
                {
                    // Same three-register layout as the read, so a value read and then written
                    // back keeps its positions.
                    ushort[] writeValues = new ushort[3];
                    writeValues[0] = SetBaudRate(newConfig.SlaveBaudRate);
                    writeValues[1] = CommonConfigEnum.GetSuitableStopBitValueforEnum(newConfig.SlaveStopBit);
                    writeValues[2] = CommonConfigEnum.GetSuitableParityValueforEnum(newConfig.SlaveParity);

                    res = prot.Write(s_dev_name, serv, m_Address, writeValues);
                    if (res != null && res.Success)
                    {
                        // A failed save is reported as -2.
                        res = SaveRegister(s_dev_name, serv, value, protocol);
                        //update the new service data
                        m_serviceValue = newConfig;
                        // The cached value now points at the caller's object, so later changes the
                        // caller makes to it show through.
                        if (res != null && res.Success)
                            res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                        else
                            res = new CmdResult(s_dev_name, serv.ServiceName, -2);
                    }
                    else
                        res = new CmdResult(s_dev_name, serv.ServiceName, -2);
                }
                else
                    res = new CmdResult(s_dev_name, serv.ServiceName, -2);
            }
            else
                res = new CmdResult(s_dev_name, serv.ServiceName, -2);
            return res;
        }

        /// <summary>
        /// Encoder paired with GetBaudRate. Both must use the same coding, or a value read and
        /// written back would change.
        /// </summary>
        protected virtual ushort SetBaudRate(BaudRate baudRate)
        {
            return CommonConfigEnum.GetSuitableBaudRateValueforEnumDxx(baudRate);
        }
       
        #endregion
    }
    #endregion
}
