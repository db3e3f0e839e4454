using log4net;
using Rennetix.Driver;
using Rennetix.Manager;
using Rennetix.Modules;
using Rennetix.Modules.Cache;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.ProtocolCommand
{
    //------------------------------------------------
    /// <summary>
    /// Main protocol component : for text command exchange on a Serial Com
    /// </summary>
    public class ProtocolCommand : Protocol.Protocol
    {
        /// <summary>
        /// The specific protocol config parameters
        /// </summary>
        private ProtocolCommandCfg m_commandCfg = null;

        /// <summary>
        /// Definition of logger for this class
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ProtocolCommand));

        /// <summary>
        /// Maximum retries when an occurs during read/write command exchange with device
        /// </summary>
        private static readonly int MAX_CONX_RETRY = 3;

        /// <summary>
        /// The cache is taken from the shared manager when the object is created. It may be null,
        /// which the read path checks.
        /// </summary>
        private ICache m_Cache = SingManager.Instance.CacheMgr;

        /// <summary>
        /// The Command Driver
        /// </summary>
        private ICommandDriver m_CommandDriver = null;

        /// <summary>
        /// LAN port number for Modbus mode RTU
        /// </summary>
        public const ushort IP_PORT_RTU = 503;

        /// <summary>
        /// LAN port number for Modbus native
        /// </summary>
        public const ushort IP_PORT_NATIVE = 502;

        /// <summary>
        /// Offset for internal error code
        /// </summary>
        public const int ERROR_OFFSET = -200;

        /// <summary>
        /// Internal error code for write problem (specific)
        /// </summary>
        public const int ERROR_WRITE = ERROR_OFFSET - 2;

        /// <summary>
        /// Modbus slave address for Modbus ISO 
        /// </summary>
        public const string XML_ATTR_SLAVEADDR = "SlaveAddr";

        //------------------------------------------------
        /// <summary>
        /// The protocol class constructor
        /// </summary>
        /// <param name="driver">
        /// The driver used by the protocol to communicate with the hardware
        /// </param>
        /// <param name="protocfg">
        /// Config linked to the protocol type
        /// </param>
        public ProtocolCommand(Driver.Driver driver, ProtoCfg protocfg) : base(driver)
            
        {
            // A config of another type leaves m_commandCfg and m_CommandDriver null, and the
            // problem is only logged.
            if( protocfg is ProtocolCommandCfg )
            {
                m_commandCfg = protocfg as ProtocolCommandCfg;
                Config = m_commandCfg;

                // Reads and writes reach the port through m_CommandDriver.Master, so the driver
                // must implement ICommandDriver.
                if (Driver is ICommandDriver)
                {
                    m_CommandDriver = Driver as ICommandDriver;
                }
                else
                {
                    log.Debug("ERROR : Driver is not a ICommandDriver in public ProtocolCommand(Rennetix.Driver.Driver driver, ProtoCfg protocfg)");
                }
            }
            else
            {
                log.Debug("ERROR : protocfg is not a ProtocolCommamndCfg in public ProtocolCommand(Rennetix.Driver.Driver driver, ProtoCfg protocfg)");
            }

        }

        #region read/write service operations

        /// <summary>
        /// specific forced read service started by scheduler or by other
        /// </summary>
        /// <param name="configService">the config linked to the specific service added by device</param>
        /// <param name="configParameter">Config parameters added by device and specific service</param>
        /// <param name="cacheParam">Parameters used to read in cache: slot number?</param>
        /// <returns>null if forbidden</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, ServiceCfg configService, ParameterCfg configParameter = null, Object cacheParam = null)
        {
            ICmdResult result = null;

            log.Debug("Command ReadServiceForced - deb");

            // Both the driver and a ServiceCommandCfg are required before any read is attempted.
            if (Driver != null && configService is ServiceCommandCfg)
            {
                CValue value = null;
                string cmdValue = string.Empty;

                try
                {
                    log.InfoFormat("Command Read port {0}", m_commandCfg.Port);
                    cmdValue = ReadOperation();
                    // A null or empty answer is not cached and is reported as NOT_ACCESSIBLE.
                    if ((cmdValue != null) && (cmdValue != string.Empty))
                    {
                        if (m_Cache != null)
                        {
                            // The cache is updated first and then read back, so the returned value
                            // is what the cache holds after the update. With no cache the OK
                            // result carries a null value.
                            m_Cache.UpdateService(s_dev_name, configService.FinalServiceName, cmdValue, null);
                            log.DebugFormat("Update Cache for device {0} service {1}", s_dev_name, configService.FinalServiceName);
                            value = m_Cache.ReadService(s_dev_name, configService.FinalServiceName, cacheParam);
                        }
                        result = new CmdResultOK(s_dev_name, configService.ServiceName, value);
                    }
                    else
                    {
                        result = new CmdResult(s_dev_name, configService.ServiceName, (int)ErrorReadService.NOT_ACCESSIBLE, string.Format("Unable to read the data for slave {0}",m_commandCfg.Port));
                    }
                }
                catch (System.TimeoutException)
                {
                    log.Debug("Device Read Timeout\n");
                    // A timeout is reported as the device not responding on the configured port.
                    result = new CmdResult(s_dev_name, configService.ServiceName, (int)ErrorReadService.NOT_ACCESSIBLE, string.Format("Device {0} is not responding", m_commandCfg.Port));
                }
                catch (Exception e)
                {
                    log.Debug("Device Read Exception " + (e.InnerException != null ? e.InnerException.Message : e.Message) + "\n");
                }
            }
            else
            {
                // This branch is also taken when Driver is null, not only for a wrong service
                // config type.
                result = new CmdResult(s_dev_name, configService.ServiceName, CmdResult.ERROR_CONFIG, "service.Cfg is not ServiceCommandCfg");
            }

            log.Debug(string.Format("Command ReadServiceForced {0} freq={1} - fin", configService.ServiceName, configService.Frequency));

            return result;
        }

        /// <summary>
        /// Read operation on Command driver
        /// </summary>
        /// <returns></returns>
        public string ReadOperation()
        {
            string commandText = string.Empty;
            int nbRetry = 0;

            // Nothing is read unless the driver protection is obtained; without it an empty string
            // is returned. Once taken, the protection is released in the finally block on every
            // path.
            if (Driver.GetProtection())
            {
                try
                {
                    if (!Driver.IsConnected)
                    {
                        Driver.Connect();
                    }

                    if (Driver.IsConnected)
                    {
                        nbRetry = 0;                        
                        while (CheckReadOperationRetry(nbRetry))
                        {
                            nbRetry++;
                            try
                            {
                                // A successful receive marks the protocol ready and leaves the
                                // loop; any exception marks it not ready.
                                commandText = m_CommandDriver.Master.Receive();

                                IsReady = true;
                                break;
                            }
                            catch (Exception e)
                            {
                                IsReady = false;

                                // After the third failure the count is 3 and the check fails, so
                                // only the end of retries is logged and the loop exits with an
                                // empty string.
                                if (CheckReadOperationRetry(nbRetry))
                                {
                                    log.Error(string.Format("Command ReadOperation exception, try to reconnect and retry::COM={0}::Retry={1}/{2}", m_commandCfg.Port, nbRetry, MAX_CONX_RETRY), e);

                                    // The count is raised before each attempt, so this branch runs
                                    // after the second failure. Connect and Open are forced before
                                    // the third and last attempt, whatever IsConnected reports.
                                    if (nbRetry == MAX_CONX_RETRY - 1)
                                    {
                                        // The previous try without connection attempt does not work, we force the connection
                                        log.ErrorFormat("Last retry. Force of driver reconnection. Driver.IsConnect seems at {0}", Driver.IsConnected);
                                        Driver.Connect();
                                        Driver.Open();
                                    }
                                    else
                                    {
                                        // Check if the driver is correctly connected
                                        if (!Driver.IsConnected)
                                        {
                                            log.ErrorFormat("Driver is not connected anymore => Try to reconnect");
                                            Driver.Connect();
                                            Driver.Open();
                                        }
                                        else
                                        {
                                            log.ErrorFormat("We are already connected");
                                        }
                                    }
                                }
                                else
                                {
                                    log.ErrorFormat("Number max of retry reached. No correct answer received => End of try::COM={0}, Driver={1}", m_commandCfg.Port, Driver.ToString());
                                }
                            }
                        }

                        // Get the data read time stamp
                        log.DebugFormat("After Command Read::Com={0}::TimeStamp={1}", m_commandCfg.Port, DateTime.Now);

                        // Close the connection
                        Driver.Close();
                    }
                    else
                    {
                        log.ErrorFormat("Driver is closed => Stop of reading, COM={0}::Driver{1}", m_commandCfg.Port, Driver.ToString());
                    }
                }
                catch (Exception e)
                {
                    log.ErrorFormat("ReadOperation::COM={0}::Driver{1}::Error={2}", m_commandCfg.Port, Driver.ToString(), e.Message);
                    if (e.InnerException != null)
                    {
                        log.ErrorFormat("ReadOperation - Inner Error : {0}", e.InnerException.Message);
                    }
                }
                finally
                {
                    Driver.ReleaseProtection();
                }
            }

            return commandText;
        }

        /// <summary>
        /// specific forced write service started by scheduler or by other
        /// </summary>
        /// <param name="configService">The config linked to the specific service added by device</param>
        /// <param name="value">The new value sent by start event , scheduler</param>
        /// <param name="cache_param">Parameters used to read in cache: slot number?</param>
        /// <returns>null if forbidden</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg serviceCfg, IProtoValue value, object cache_param = null)
        {
            ICmdResult result = null;
            ServiceCommandCfg command_cfg = null;

            // The value must be a CommandValue; any other type is reported as NOT_IMPLEMENTED
            // without touching the port.
            if (serviceCfg is ServiceCommandCfg && value is CommandValue)
            {
                CommandValue commandValue = value as CommandValue;
                command_cfg = serviceCfg as ServiceCommandCfg;

                result = Write(s_dev_name, command_cfg, commandValue.CommandValueString);
            }
            else
            {
                result = new CmdResult(s_dev_name, serviceCfg.ServiceName, (int)ErrorWriteService.NOT_IMPLEMENTED);
            }

            // A null result from Write is turned into the specific write error code, so callers
            // always get a result.
            if (result == null)
            {
                result = new CmdResult(s_dev_name, serviceCfg.ServiceName, ERROR_WRITE);
            }

            return result;
        }

        //------------------------------------------------
        /// <summary>
        /// Write value into device
        /// Note : the cmd parameter is on serviceCfg.Cmd
        /// </summary>
        /// <param name="deviceName">The name of the device</param>
        /// <param name="serviceCfg">The service config</param>
        /// <param name="commandText">Command text to write</param>
        /// <returns>The result of the command</returns>
        public ICmdResult Write( string deviceName, ServiceCommandCfg serviceCfg, string commandText)
        {
            ICmdResult result = null;
            int nbRetry = 0;

            // Without the protection nothing is written and null is returned; WriteServiceForced
            // then reports ERROR_WRITE.
            if (Driver.GetProtection())
            {
                try
                {
                    log.InfoFormat("Command Protocol WriteOperation on port {0}", m_commandCfg.Port);

                    if (!Driver.IsConnected)
                    {
                        Driver.Connect();
                    }

                    if (Driver.IsConnected)
                    {
                        nbRetry = 0;
                        // The loop ends as soon as a result is set. Only success,
                        // NotImplementedException, or a general exception on the last attempt set
                        // it. A timeout on the third attempt leaves result null, which
                        // WriteServiceForced turns into ERROR_WRITE.
                        while ((result == null) && (nbRetry < MAX_CONX_RETRY))
                        {
                            nbRetry++;
                            try
                            {
                                // An empty command sends nothing but is still reported as OK.
                                if (commandText.Length > 0)
                                {
                                    // Both buffers are emptied before sending, so bytes left from
                                    // an earlier exchange do not mix with this one.
                                    m_CommandDriver.Master.ClearInputBuffer();
                                    m_CommandDriver.Master.ClearOutputBuffer();

                                    // Attention, adding a "\n" at the end of the string, specific for Ametek
                                    m_CommandDriver.Master.Send(commandText + "\n");
                                }
                                result = new CmdResultOK(deviceName, serviceCfg.ServiceName);
                            }
                            catch (NotImplementedException not_implemented_exception)
                            {
                                // A NotImplementedException sets a forbidden result, which stops
                                // the loop without any retry.
                                log.ErrorFormat("Command Write exception: Not implemented => No retry: {0}", not_implemented_exception.Message);
                                result = new CmdResultForbidden(deviceName, serviceCfg.ServiceName, string.Format("write command '{0}' on port {1}", commandText, m_commandCfg.Port));
                            }
                            catch (System.TimeoutException timeout_exception)
                            {
                                log.ErrorFormat("Command Write exception, try to reconnect and retry no {1}: {0}", timeout_exception.Message, nbRetry);
                                // The count is at most 2 here on the first two failures, so a
                                // reconnect is tried before each further attempt; after the third
                                // failure no reconnect is tried.
                                if (nbRetry < MAX_CONX_RETRY)
                                {
                                    CheckConnectionAndReconnect();
                                }
                                else
                                {
                                    log.ErrorFormat("Number max of retry reached. No correct answer received => End of try.");
                                }
                            }
                            catch (Exception general_exception)
                            {
                                log.ErrorFormat("ModBus Write exception, try to reconnect and retry no {1}: {0}", general_exception.Message, nbRetry);
                                if (nbRetry < MAX_CONX_RETRY)
                                {
                                    CheckConnectionAndReconnect();
                                }
                                else
                                {
                                    log.ErrorFormat("Number max of retry reached. No correct answer received => End of try.");
                                    // The status code reported is NOT_ACCESSIBLE from the read
                                    // error set, even though this is a write.
                                    result = new CmdResult(deviceName, serviceCfg.ServiceName, (int)ErrorReadService.NOT_ACCESSIBLE, string.Format("Error ReadHoldingRegisters for port {0}", m_commandCfg.Port));
                                }
                            }
                        }
                    }                 
                }
                finally
                {
                    // Close the connection
                    Driver.Close();
                    // Close runs before the protection is released, and both run even when the
                    // write throws or the driver never connected.
                    Driver.ReleaseProtection();
                }
            }

            return result;
        }

        #endregion

        #region connect / disconnect the protocol Driver

        public override bool Connect()
        {
            bool result = false;

            if (Driver != null)
            {
                // Connect only runs under the driver protection; if the protection is not granted,
                // false is returned without trying.
                if (Driver.GetProtection())
                {
                    try
                    {
                        Driver.Connect();
                        result = Driver.IsConnected;
                    }
                    finally
                    {
                        Driver.ReleaseProtection();
                    }
                }
            }

            return result;
        }

        public override bool IsConnected
        {
            get 
            {
                // Reports false when there is no driver.
                return ((Driver != null) ? (Driver.IsConnected) : false);
            }
        }

        /// <summary>
        /// Checks the driver connection and tries a reconnections
        /// </summary>
        private void CheckConnectionAndReconnect()
        {
            // Open follows Connect only when the driver reports itself disconnected; otherwise
            // nothing is done.
            if (!Driver.IsConnected)
            {
                log.ErrorFormat("Try to reconnect");
                Driver.Connect();
                Driver.Open();
            }
            else
            {
                log.ErrorFormat("We are already connected");
            }
        }

        /// <summary>
        /// Checks the retry in the ReadOperation
        /// </summary>
        /// <param name="retryCount">Contains the counter</param>
        /// <returns>true if we need to retry</returns>
        private bool CheckReadOperationRetry(int retryCount)
        {
            // With MAX_CONX_RETRY = 3 this accepts counts 0, 1 and 2, so Receive is attempted at
            // most three times.
            return retryCount == 0 || retryCount < MAX_CONX_RETRY;
        }

        #endregion

    }

    //------------------------------------------------
    /// <summary>
    /// specific protocol parameters
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class ProtocolCommandCfg : ProtoCfg
    {

        //------------------------------------------------
        [System.Runtime.Serialization.DataMember]
        public string Port { get; set; }

        //------------------------------------------------
        public ProtocolCommandCfg()
        {
            // The default port is used until the configuration sets another one.
            Port = "COM1";
        }

        //------------------------------------------------
        public override string GetProtocolId()
        {
            // The port name serves as the protocol identifier, so two configs on the same port
            // share an id.
            return Port;
        }

        //------------------------------------------------
        public override string ToString()
        {
            return string.Format("Port={0}", Port);
        }
    }

    //------------------------------------------------
    /// <summary>
    /// specific protocol value to store value from device to the cache
    /// in fact generic
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class CommandValue : IProtoValue
    {
        private string m_commandvalue = string.Empty;

        public CommandValue()
        {
            m_commandvalue = string.Empty;
        }

        public CommandValue(string cmdValue)
        {
            m_commandvalue = cmdValue;
        }

        /// <summary>
        /// traite une nouvelle information envoyée par le device
        /// </summary>
        /// <param name="new_info">la nouvelle information</param>
        /// <returns>true en cas de changement effectif</returns>
        public bool UpdateWith(object new_info)
        {
            bool changed = false;
            string newCommandValue = new_info as string;

            // This is an ordinal string comparison. A non-string or null new_info becomes a null
            // value, and counts as a change if the previous value was not null.
            if (newCommandValue != CommandValueString)
            {
                CommandValueString = newCommandValue;
                changed = true;
            }

            return changed;
        }

        [System.Runtime.Serialization.DataMember]
        public string CommandValueString
        {
            set 
            {
                m_commandvalue = value;
            }
            get
            {
                return m_commandvalue;
            }

        }

        /// <summary>
        /// retourne la valeur en string avec point comme séparateur décimal
        /// </summary>
        /// <returns></returns>
        public virtual string Value
        {
            get
            {
                // A trailing space is always appended; for example "12.5" becomes "12.5 ". The
                // string itself is returned unchanged by the culture-aware ToString.
                return (m_commandvalue.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ");
            }
        }

        /// <summary>
        /// retourne l'unité par défaut si ce sens est défini dans le protocole
        /// </summary>
        /// <returns></returns>
        public virtual string DefaultUnit
        {
            get
            {
                // This protocol defines no unit.
                return string.Empty;
            }
        }

    }

    //------------------------------------------------
    /// <summary>
    /// specific service
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ServiceCommandCfg : ServiceCfg
    {
        //------------------------------------------------
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="elt_cfg">Xml element </param>
        public ServiceCommandCfg(System.Xml.Linq.XElement elt_cfg) : base(elt_cfg)
        {
        }
    }
}
