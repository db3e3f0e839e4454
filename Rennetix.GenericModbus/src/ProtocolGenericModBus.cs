/*
 * Reads one configured Modbus service for a device and turns the outcome into a command result.
 * ReadServiceForced validates the parameter's data type against the service length, then picks a
 * bit read (coils, discrete inputs) or a register read (holding, input registers) by function
 * code. Each read goes through a ReadOperation overload, which holds the driver's protection while
 * it splits the request into chunks, retries and reconnects on errors, and joins the chunks into
 * one array. UpdateCache stores a non-null array in the shared cache and returns the cached value
 * as a success. Any failure, or a null array, becomes a CmdResult with an error code.
 */
using System;
using log4net;
using Rennetix.Driver;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Modules.Cache;
using Rennetix.Manager;
using NModbus;

namespace Rennetix.GenericModbus
{
    public class ProtocolGenericModBus : ProtocolModBus.ProtocolModBus
    {
        #region Private Members

        /// <summary>
        /// Standard Modbus read function codes; ReadServiceForced reads only these four, and
        /// CheckDataType treats every code other than 1 and 2 as a register read.
        /// </summary>
        private const byte FUNCTION_CODE_READCOILS = 1;
        private const byte FUNCTION_CODE_READDISCRETEINPUTS = 2;
        private const byte FUNCTION_CODE_READHOLDINGREGISTERS = 3;
        private const byte FUNCTION_CODE_READINPUTREGISTERS = 4;

        private static readonly ILog log = LogManager.GetLogger(typeof(ProtocolGenericModBus));

        /// <summary>
        /// Instance du Cache
        /// </summary>
        private ICache m_Cache = SingManager.Instance.CacheMgr;

        #endregion

        #region Constructor

        /// <summary>
        /// Passes the driver and protocol configuration to the base class; the Master, slave
        /// address and retry limits used below come from there.
        /// </summary>
        public ProtocolGenericModBus(Driver.Driver driver, ProtoCfg protocfg) : base(driver, protocfg)
        {

        }

        #endregion

        #region ProtocolModBus override
        /// <summary>
        /// Read and update a service with Modbus protocol
        /// </summary>
        /// <param name="s_dev_name">Name of device to read</param>
        /// <param name="configService">Configuration of service to read</param>
        /// <param name="cacheParam">cache param object (used for update service cache)</param>
        /// <returns>Command result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, ServiceCfg configService, ParameterCfg configParameter = null, object cacheParam = null)
        {
            // Stays null unless a call returns an array; any function code outside 1 to 4 leaves
            // it null, which UpdateCache reports as ErrorNoConx.
            ICmdResult retCmd = null;
            object readingOperationResult = null;
            ServiceModBusCfg cfgServModbus = null;


            // Configuration of secondary protocol   
            if (Driver != null && configService is ServiceModBusCfg)
            {
                // From here on, every exception becomes a CmdResult, so callers get a result
                // object instead of an exception.
                cfgServModbus = configService as ServiceModBusCfg;
                try
                {
                    // check parameters
                    CheckConfigParameters(cfgServModbus, configParameter);

                    // Trace
                    log.InfoFormat("ReadService::Driver={0}::Slave={1}::Address={2}::Length={3}::Service={4}", Driver, SlaveAddress, cfgServModbus.StartAddress, cfgServModbus.Len, cfgServModbus.ServiceName);

                    // Read Service if driver and protocol secondary is enabled
                    switch (cfgServModbus.FunctionCode)
                    {
                        // Coils and discrete inputs both return bool arrays, so they share the bit
                        // path.
                        case FUNCTION_CODE_READCOILS:
                        case FUNCTION_CODE_READDISCRETEINPUTS:
                            readingOperationResult = ReadServiceForcedDiscreteIO(s_dev_name, cfgServModbus);
                            break;

                        // Holding and input registers both return ushort arrays, so they share the
                        // register path.
                        case FUNCTION_CODE_READHOLDINGREGISTERS:
                        case FUNCTION_CODE_READINPUTREGISTERS:
                            readingOperationResult = ReadServiceForcedAnalogIO(s_dev_name, cfgServModbus);
                            break;
                    }

                    // Generic update of cache
                    retCmd = UpdateCache(s_dev_name, cfgServModbus, readingOperationResult);
                }
                catch (System.TimeoutException tex)
                {
                    // A timeout is reported as ErrorNoConx, the same code UpdateCache uses when a
                    // read returns nothing.
                    string errMessage = string.Format("Device {0} is not responding", m_ModBusCfg.SlaveAddr);
                    log.Error(errMessage, tex);
                    retCmd = new CmdResult(s_dev_name, configService.ServiceName, (int)CmdReadReturnCode.ErrorNoConx, errMessage);
                }
                catch(ParametersException pex)
                {
                    // Validation failures from CheckDataType come back as ErrorUnknown, with this
                    // prefix added to the check's own message.
                    string prefixMessage = "Error reading service. ";
                    log.Error(prefixMessage, pex);
                    retCmd = new CmdResult(s_dev_name, configService.ServiceName, (int)CmdReadReturnCode.ErrorUnknown, prefixMessage + pex.Message);
                }
                catch (Exception ex)
                {
                    // Any other exception becomes ErrorTechnical and carries the exception's
                    // message.
                    log.Error($"Read error for device {s_dev_name} and service {configService.ServiceName}", ex);
                    retCmd = new CmdResult(s_dev_name, configService.ServiceName, (int)CmdReadReturnCode.ErrorTechnical, ex.Message);
                }

            }
            else
            {
                // Reached when Driver is null or the service configuration is not a
                // ServiceModBusCfg; no read is attempted.
                retCmd = new CmdResult(s_dev_name, configService.ServiceName, (int)CmdReadReturnCode.ErrorUnknown, "service.Cfg is not ServiceModBusCfg");
            }

            // Trace
            log.Debug("ModBus ReadServiceForced " + configService.ServiceName + " freq=" + configService.Frequency + " - fin");
            // Never null: every branch above assigns a result.
            return retCmd;
        }

        /// <summary>
        /// Builds the read call for the service's function code and hands it to the bool
        /// ReadOperation. Only codes 1 and 2 reach this method.
        /// </summary>
        private object ReadServiceForcedDiscreteIO(string s_dev_name, ServiceModBusCfg cfgServModbus)
        {
            // The lambda takes the chunk's start address and length, so ReadOperation can call it
            // once per chunk while the slave address is fixed here.
            Func<ushort, ushort, bool[]> ReadingAction = null;

            if (cfgServModbus.FunctionCode == FUNCTION_CODE_READCOILS)
            {
                ReadingAction = (startAddress, calculatedLen) => m_ModBusDriver.Master.ReadCoils(m_ModBusCfg.SlaveAddr, startAddress, calculatedLen);
            }
            else if (cfgServModbus.FunctionCode == FUNCTION_CODE_READDISCRETEINPUTS)
            {
                ReadingAction = (startAddress, calculatedLen) => m_ModBusDriver.Master.ReadInputs(m_ModBusCfg.SlaveAddr, startAddress, calculatedLen);
            }

            // The result comes back as object, so ReadServiceForced and UpdateCache can treat bool
            // and ushort arrays alike.
            return ReadOperation(ReadingAction, cfgServModbus.StartAddress, cfgServModbus.Len);
        }

        /// <summary>
        /// Register counterpart of ReadServiceForcedDiscreteIO. Only codes 3 and 4 reach this
        /// method, and it uses the ushort ReadOperation.
        /// </summary>
        private object ReadServiceForcedAnalogIO(string s_dev_name, ServiceModBusCfg cfgServModbus)
        {
            Func<ushort, ushort, ushort[]> ReadingAction = null;

            if (cfgServModbus.FunctionCode == FUNCTION_CODE_READHOLDINGREGISTERS)
            {
                ReadingAction = (startAddress, calculatedLen) => m_ModBusDriver.Master.ReadHoldingRegisters(m_ModBusCfg.SlaveAddr, startAddress, calculatedLen);
            }
            else if (cfgServModbus.FunctionCode == FUNCTION_CODE_READINPUTREGISTERS)
            {
                ReadingAction = (startAddress, calculatedLen) => m_ModBusDriver.Master.ReadInputRegisters(m_ModBusCfg.SlaveAddr, startAddress, calculatedLen);
            }

            return ReadOperation(ReadingAction, cfgServModbus.StartAddress, cfgServModbus.Len);
        }

        /// <summary>
        /// With no parameter configuration, nothing is checked and any length goes through to the
        /// read.
        /// </summary>
        private void CheckConfigParameters(ServiceModBusCfg modbus_serv_cfg, ParameterCfg configParameter)
        {
            // Check received type:
            if (configParameter != null)
                CheckDataType(configParameter.DataType, modbus_serv_cfg);
        }

        /// <summary>
        /// Checks that the service length in the config suits the data type for its function code,
        /// and throws ParametersException when it doesn't. Types not named in a switch are not
        /// checked at all; for example, Float on a register read passes whatever its length.
        /// </summary>
        private void CheckDataType(DataType type, ServiceModBusCfg serv_cfg)
        {
            ushort configLength = serv_cfg.Len;

            // Bit reads: only Boolean and BitSet may be read, with a length of 0 or 1.
            if(serv_cfg.FunctionCode == FUNCTION_CODE_READCOILS || serv_cfg.FunctionCode == FUNCTION_CODE_READDISCRETEINPUTS)
            {
                switch (type)
                {
                    // Example: Boolean with Len 2 throws here, and Boolean with Len 1 passes.
                    case DataType.Boolean:
                    case DataType.BitSet:
                        if (configLength > 1)
                        {
                            throw new ParametersException($"Data length must be less or equal to 1 for type '{type}'.");
                        }
                        break;
                    // These types make no sense for single bits and are rejected whatever the
                    // length.
                    case DataType.Byte:
                    case DataType.ShortInt:
                    case DataType.Char:
                    case DataType.LongWord:
                    case DataType.Int:
                    case DataType.Word:
                    case DataType.Long:
                    case DataType.UnsignedLongInt:
                    case DataType.Float:
                    case DataType.Double:
                    case DataType.DoubleInt:
                    case DataType.UnsignedShortInt:
                    case DataType.String:
                    case DataType.DateTime:
                        throw new ParametersException($"Data type '{type}' is not authorized.");
                }
            }
            else
            {
                // Every other function code, including ones ReadServiceForced does not read, is
                // checked by the register rules.
                switch (type)
                {
                    // A register read can't hold a Boolean or BitSet parameter.
                    case DataType.Boolean:
                    case DataType.BitSet:
                        throw new ParametersException($"Data type '{type}' is not authorized.");
                    // These types may span at most one register.
                    case DataType.Byte:
                    case DataType.ShortInt:
                    case DataType.UnsignedShortInt:
                    case DataType.Word:
                        if (configLength > 1)
                        {
                            throw new ParametersException($"Data length must be less or equal to 1 for '{type}'.");
                        }
                        break;

                    // These types may span at most two registers; for example, Int with Len 3
                    // throws.
                    case DataType.LongWord:
                    case DataType.Int:
                    case DataType.String:
                        if (configLength > 2)
                        {
                            throw new ParametersException($"Data length must be less than or equal to 2 for '{type}'.");
                        }
                        break;

                    // These types may span up to four registers; Long with Len 4 passes and Len 5
                    // throws.
                    case DataType.UnsignedLongInt:
                    case DataType.Long:
                    case DataType.DoubleInt:
                        if (configLength > 4)
                        {
                            throw new ParametersException($"Data length must be less than 4 for '{type}'.");
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads len bits from startAddress in chunks of at most
        /// MAX_NUMBER_OF_BITS_CONTIGUOUS_TO_READ and returns them joined in address order. It
        /// returns null if protection isn't granted, the driver won't connect, or any chunk fails
        /// after its retries. Earlier chunks are dropped in that case too, because the caller gets
        /// all of the data or nothing.
        /// </summary>
        private bool[] ReadOperation(Func<ushort, ushort, bool[]> ReadingAction, ushort startAddress, ushort len)
        {
            bool[] operationResult = null;
            bool[] totalOperationResult = null;
            bool[] longerOperationResult = null;
            // ModBus read resquest number of retries
            int retry = 0;
            // Local copies keep the arguments unchanged while the loop advances the address and
            // uses up the remaining length.
            ushort localStartAddress = startAddress;
            ushort localLen = len;
            ushort calculatedLen = 0;
            bool needOneMoreReadingOperation = true;
            bool dataIsReady = IsReady;

            // Use of a protection for use of driver on concurrent mode
            if (Driver.GetProtection())
            {
                // The finally block releases the protection only when it was granted, because it
                // sits inside the GetProtection check.
                try
                {
                    // Exceptions that escape the retry handling (from Connect, Open or Close, for
                    // example) are logged below and not rethrown; the method then returns whatever
                    // chunks were already joined.
                    try
                    {
                        // Check if reader is open, and open it if not open.
                        if (!Driver.IsConnected)
                            Driver.Connect();

                        // If cannot open the driver, one error is returned
                        if (Driver.IsConnected)
                        {
                            // modbus read max number of register is 2000.
                            while ((localLen > 0) & needOneMoreReadingOperation)
                            {
                                // Cleared before each chunk and set again only after that chunk
                                // succeeds, so one failed chunk ends the loop.
                                needOneMoreReadingOperation = false;
                                // Chunk split example: a length of twice the limit plus 10 reads
                                // the limit, the limit, then 10. A length exactly equal to the
                                // limit takes one read and leaves 0, which ends the loop.
                                if (localLen >= MAX_NUMBER_OF_BITS_CONTIGUOUS_TO_READ)
                                {
                                    calculatedLen = MAX_NUMBER_OF_BITS_CONTIGUOUS_TO_READ;
                                    localLen -= MAX_NUMBER_OF_BITS_CONTIGUOUS_TO_READ;
                                }
                                else
                                {
                                    calculatedLen = localLen;
                                    localLen = 0;
                                }

                                // Trace
                                log.DebugFormat("Before ModBus Read::Slave={0}::TimeStamp={1}", SlaveAddress, DateTime.Now);

                                // The retry count starts over for each chunk, so one bad chunk
                                // doesn't use up the retries of the next.
                                retry = 0;
                                // operationResult is null on entry because it is reset after every
                                // successful chunk; the loop stops at the first answer or when the
                                // base retry check refuses the count.
                                while ((operationResult == null) && CheckReadOperationRetry(retry))
                                {
                                    // Incremented before the attempt, so the count in the logs and
                                    // in the check in the catch block includes the current try.
                                    retry++;
                                    try
                                    {
                                        // ReadingAction (Read the dsired value)
                                        operationResult = ReadingAction(localStartAddress, calculatedLen);
                                        // Marks the device as answering after any successful read.
                                        IsReady = true;
                                    }
                                    catch (System.Threading.ThreadAbortException tex)
                                    {
                                        // After the connection is dropped, the loop goes on to the
                                        // retry check with IsReady left as it was.
                                        Driver.Disconnect();
                                        log.Error($"ModBus ReadOperation exception::Driver={Driver}::Slave={SlaveAddress}::StartAddress={localStartAddress}::Retry={retry}/{MAX_CONX_RETRY}", tex);
                                    }
                                     catch (SlaveException SE)
                                    {
                                        // The slave answered with a Modbus exception response. The
                                        // connection is dropped, and a readable message is built
                                        // only when the exception's Source is "Modbus". This
                                        // branch does not reconnect.
                                        Driver.Disconnect();
                                        // Parsing the message can throw inside this handler; that
                                        // exception skips the general handler below and escapes to
                                        // the outer catch around the whole read.
                                        if (SE.Source.Equals("Modbus"))
                                        {
                                            string DisplaySlaveException = GetModbusSlaveExceptionMessage(SE);

                                            // Log the error.
                                            log.ErrorFormat("{0} - {1}", "Modbus Error", DisplaySlaveException);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any other failure marks the device as not ready until a
                                        // later read succeeds.
                                        IsReady = false;
                                        // Checked again with the incremented count: if no attempt
                                        // is left, no reconnect is tried and the loop ends.
                                        if (CheckReadOperationRetry(retry))
                                        {
                                            log.Error($"ModBus ReadOperation exception, try to reconnect and retry::Driver={Driver}::Slave={SlaveAddress}::StartAddress={localStartAddress}::Retry={retry}/{MAX_CONX_RETRY}", ex);

                                            // check if last retry ==> reconnect completely
                                            if (retry >= (MAX_CONX_RETRY - 1))
                                            {
                                                // On the last allowed attempt, Connect and Open are
                                                // called even when IsConnected reports true.
                                                log.ErrorFormat("Last retry. Force of driver reconnection. Driver.IsConnect seems at {0}::Driver={1}::Slave={2}", Driver.IsConnected, Driver, SlaveAddress);
                                                Driver.Connect();
                                                Driver.Open();
                                            }
                                            else
                                            // try to reconnect only if socket is really close
                                            {
                                                // On earlier attempts, the driver reconnects only
                                                // when IsConnected is false; otherwise the same
                                                // connection is used again.
                                                if (!Driver.IsConnected) // Careful !!! SocketConnected not enough
                                                {
                                                    log.ErrorFormat("Driver is not connected anymore => Try to reconnect::Driver={0}::Slave={1}", Driver, SlaveAddress);
                                                    Driver.Connect();
                                                    Driver.Open();
                                                }
                                                else
                                                {
                                                    log.InfoFormat("Driver is already connected::Driver={0}::Slave={1}", Driver, SlaveAddress);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            log.ErrorFormat("Number max of retry reached. No correct answer received => End of try::Driver={0}::Slave={1}", Driver, SlaveAddress);
                                        }
                                    }
                                }

                                // Trace
                                log.DebugFormat("After ModBus Read::Driver={0}::Slave={1}::TimeStamp={2}", Driver, SlaveAddress, DateTime.Now);
                                // A null here means all retries failed, so the else branch
                                // discards the partial total.
                                if (operationResult != null)
                                {
                                    log.DebugFormat("Read data::Driver={0}::Slave={1}::TimeStamp={2}::Data={3}", Driver, SlaveAddress, DateTime.Now, operationResult);

                                    // Configuration of parameters to enable multi-trames read
                                    localStartAddress += calculatedLen;

                                    // Concat read Operation
                                    if (totalOperationResult != null)
                                    {
                                        // Joins the arrays by copying into a new one sized to
                                        // both, keeping earlier chunks first.
                                        longerOperationResult = new bool[(totalOperationResult.Length + operationResult.Length)];
                                        totalOperationResult.CopyTo(longerOperationResult, 0);
                                        operationResult.CopyTo(longerOperationResult, totalOperationResult.Length);
                                        totalOperationResult = longerOperationResult;
                                    }
                                    else
                                        totalOperationResult = operationResult;

                                    
                                    // Reset so the retry loop runs for the next chunk.
                                    operationResult = null;
                                    needOneMoreReadingOperation = true;
                                }
                                else
                                {
                                    // Clearing the total together with the unchanged loop flag
                                    // ends the chunk loop and makes the method return null.
                                    log.WarnFormat("No data read::Driver={0}::Slave={1}::TimeStamp={2}", Driver, m_ModBusCfg.SlaveAddr, DateTime.Now);
                                    totalOperationResult = null;
                                }
                            }

                            // Close reader
                            Driver.Close();
                        }
                        else // If open fail => Error Reset
                        {
                            // Connect didn't bring the driver up, so nothing is read and the
                            // method returns null.
                            IsReady = false;
                            log.ErrorFormat("Driver is closed => Stop of reading::Driver{0}::Slave={1}", Driver, SlaveAddress);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged and swallowed; callers see only the returned array or null.
                        log.Error($"ReadOperation::Driver={Driver}::Slave={SlaveAddress}", ex);
                    }
                }
                finally
                {
                    // Release Protection
                    Driver.ReleaseProtection();
                }
            }

            // Null in every failure case except an exception escaping after chunks were joined,
            // which returns those chunks.
            return totalOperationResult;
        }

        /// <summary>
        /// Register version of the bool ReadOperation, with the same locking, chunking, retry and
        /// joining rules. Chunks are capped at MAX_NUMBER_OF_WORDS_TO_READ, and there is no
        /// separate SlaveException handler: a Modbus exception response goes to the general
        /// handler, which tries to reconnect.
        /// </summary>
        private ushort[] ReadOperation(Func<ushort, ushort, ushort[]> ReadingAction, ushort startAddress, ushort len)
        {
            ushort[] operationResult = null;
            ushort[] totalOperationResult = null;
            ushort[] longerOperationResult = null;
            ushort localStartAddress = startAddress;
            int retry = 0;
            bool needOneMoreReadingOperation = true;
            bool dataIsReady = IsReady;

            // Use of a protection for use of driver on concurrent mode
            if (Driver.GetProtection())
            {
                try
                {
                    try
                    {
                        // Check if reader is open, and open it if not open.
                        if (!Driver.IsConnected)
                            Driver.Connect();

                        // If cannot open the driver, one error is returned
                        if (Driver.IsConnected)
                        {
                            // modbus read max number of register is 125.
                            ushort localLen = len;
                            ushort calculatedLen = 0;
                            // Same split as the bit version: a length of the limit plus 1 reads
                            // the limit, then 1 register at the address advanced by the limit.
                            while ((localLen > 0) & needOneMoreReadingOperation)
                            {
                                needOneMoreReadingOperation = false;
                                if (localLen >= MAX_NUMBER_OF_WORDS_TO_READ)
                                {
                                    calculatedLen = MAX_NUMBER_OF_WORDS_TO_READ;
                                    localLen -= MAX_NUMBER_OF_WORDS_TO_READ;
                                }
                                else
                                {
                                    calculatedLen = localLen;
                                    localLen = 0;
                                }

                                // Trace
                                log.DebugFormat("Before ModBus Read::Slave={0}::TimeStamp={1}", SlaveAddress, DateTime.Now);

                                retry = 0;
                                while ((operationResult == null) && CheckReadOperationRetry(retry))
                                {
                                    retry++;
                                    try
                                    {
                                        // ReadingAction (Read the dsired value)
                                        operationResult = ReadingAction(localStartAddress, calculatedLen);
                                        IsReady = true;
                                    }
                                    catch (System.Threading.ThreadAbortException tex)
                                    {
                                        // After the connection is dropped, the retry check decides
                                        // whether another attempt follows.
                                        Driver.Disconnect();
                                        log.Error($"ModBus ReadOperation exception::Driver={Driver}::Slave={SlaveAddress}::StartAddress={localStartAddress}::Retry={retry}/{MAX_CONX_RETRY}", tex);
                                    }
                                    catch (Exception ex)
                                    {
                                        // This handler also catches Modbus exception responses
                                        // from the slave, since there is no separate
                                        // SlaveException case here.
                                        IsReady = false;
                                        if (CheckReadOperationRetry(retry))
                                        {
                                            log.Error($"ModBus ReadOperation exception, try to reconnect and retry::Driver={Driver}::Slave={SlaveAddress}::StartAddress={localStartAddress}::Retry={retry}/{MAX_CONX_RETRY}", ex);

                                            // Check if last retry ==> reconnect completely
                                            if (retry >= (MAX_CONX_RETRY - 1))
                                            {
                                                log.ErrorFormat("Last retry. Force of driver reconnection. Driver.IsConnect seems at {0}::Driver={1}::Slave={2}", Driver.IsConnected, Driver, SlaveAddress);
                                                Driver.Connect();
                                                Driver.Open();
                                            }
                                            else
                                            // try to reconnect only if socket is really close
                                            {
                                                if (!Driver.IsConnected) // Careful !!! SocketConnected not enough
                                                {
                                                    log.ErrorFormat("Driver is not connected anymore => Try to reconnect::Driver={0}::Slave={1}", Driver, SlaveAddress);
                                                    Driver.Connect();
                                                    Driver.Open();
                                                }
                                                else
                                                {
                                                    log.InfoFormat("Driver is already connected::Driver={0}::Slave={1}", Driver, SlaveAddress);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            log.ErrorFormat("Number max of retry reached. No correct answer received => End of try::Driver={0}::Slave={1}", Driver, SlaveAddress);
                                        }
                                    }
                                }

                                // Trace
                                log.DebugFormat("After ModBus Read::Driver={0}::Slave={1}::TimeStamp={2}", Driver, SlaveAddress, DateTime.Now);
                                // On success the start address moves past this chunk and the words
                                // are added to the total.
                                if (operationResult != null)
                                {
                                    log.DebugFormat("Read data::Driver={0}::Slave={1}::TimeStamp={2}::Data={3}", Driver, SlaveAddress, DateTime.Now, operationResult);

                                    // Configuration of parameters to enable multi-trames read
                                    localStartAddress += calculatedLen;

                                    // Concat read Operation
                                    if (totalOperationResult != null)
                                    {
                                        longerOperationResult = new ushort[(totalOperationResult.Length + operationResult.Length)];
                                        totalOperationResult.CopyTo(longerOperationResult, 0);
                                        operationResult.CopyTo(longerOperationResult, totalOperationResult.Length);
                                        totalOperationResult = longerOperationResult;
                                    }
                                    else
                                        totalOperationResult = operationResult;

                                 
                                    operationResult = null;
                                    needOneMoreReadingOperation = true;
                                }
                                else
                                {
                                    log.WarnFormat("No data read::Driver={0}::Slave={1}::TimeStamp={2}", Driver, m_ModBusCfg.SlaveAddr, DateTime.Now);
                                    // A failed chunk throws away the earlier ones and stops the
                                    // loop, so the caller gets null.
                                    totalOperationResult = null;
                                }
                            }

                            // Close reader
                            Driver.Close();
                        }
                        else // If open fail => Error Reset
                        {
                            // The driver could not connect, so the read is abandoned and IsReady
                            // is cleared.
                            IsReady = false;
                            log.ErrorFormat("Driver is closed => Stop of reading::Driver{0}::Slave={1}", Driver, SlaveAddress);
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error($"ReadOperation::Driver={Driver}::Slave={SlaveAddress}", ex);
                    }
                }
                finally
                {
                    // Release Protection
                    Driver.ReleaseProtection();
                }
            }

            // Returned as object by ReadServiceForcedAnalogIO, so UpdateCache stores a ushort
            // array.
            return totalOperationResult;
        }



        /// <summary>
        /// Turns a SlaveException message into a log line naming the function code and exception
        /// code. A message without a "\r\n" is returned unchanged.
        /// </summary>
        private string GetModbusSlaveExceptionMessage(SlaveException ex)
        {
            string DisplaySlaveException = ex.Message;

            // Expects a text that holds the function code on the line after the first break and
            // the exception code before a "-" after the second break. Another layout makes Remove
            // or Convert throw.
            if (ex.Message.IndexOf("\r\n") != -1)
            {
                // Drops everything up to the end of the first break plus a fixed offset, leaving
                // text that starts with the function code.
                DisplaySlaveException = DisplaySlaveException.Remove(0, (DisplaySlaveException.IndexOf("\r\n") + 17));
                // The text up to the next break is parsed as a number and logged in hex; for
                // example, 16 is logged as "10".
                int FunctionCode = Convert.ToInt16(DisplaySlaveException.Remove(DisplaySlaveException.IndexOf("\r\n")));

                // Log the error.
                log.ErrorFormat("{0} - SOURCE::{1} - FunctionCode::{2}::MESSAGE::{3}", "Modbus Error", ex.Source, FunctionCode.ToString("X"), ex.Message);

                // The same skip again moves past the function code line to the exception code.
                DisplaySlaveException = DisplaySlaveException.Remove(0, (DisplaySlaveException.IndexOf("\r\n") + 17));
                // Everything before the first "-" is the exception code, trimmed below.
                string ExceptionCode = DisplaySlaveException.Remove(DisplaySlaveException.IndexOf("-"));
                // Codes 1 to 4 get their standard Modbus meanings; any other code gets a generic
                // "Error!".
                switch (ExceptionCode.Trim())
                {
                    case "1":
                        DisplaySlaveException = string.Format("{0} - SOURCE::{1} - ExceptionCode::{2}::MESSAGE::{3}", "Modbus Error", ex.Source, ExceptionCode.Trim(), "Illegal function!");
                        break;
                    case "2":
                        DisplaySlaveException = string.Format("{0} - SOURCE::{1} - ExceptionCode::{2}::MESSAGE::{3}", "Modbus Error", ex.Source, ExceptionCode.Trim(), "Illegal data address!");
                        break;
                    case "3":
                        DisplaySlaveException = string.Format("{0} - SOURCE::{1} - ExceptionCode::{2}::MESSAGE::{3}", "Modbus Error", ex.Source, ExceptionCode.Trim(), "Illegal data value!");
                        break;
                    case "4":
                        DisplaySlaveException = string.Format("{0} - SOURCE::{1} - ExceptionCode::{2}::MESSAGE::{3}", "Modbus Error", ex.Source, ExceptionCode.Trim(), "Slave device failure!");
                        break;
                    default:
                        DisplaySlaveException = string.Format("{0} - SOURCE::{1} - ExceptionCode::{2}::MESSAGE::{3}", "Modbus Error", ex.Source, ExceptionCode.Trim(), "Error!");
                        break;
                }
            }

            // Either the unchanged original message or the rebuilt line from the switch.
            return DisplaySlaveException;
        }

        /// <summary>
        /// Update the cache with the last values read
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="cfgServModbus">Configuration of the service</param>
        /// <param name="result">Values read</param>
        /// <returns></returns>
        private ICmdResult UpdateCache(string s_dev_name, ServiceModBusCfg cfgServModbus, object result)
        {
            // cachedValue stays null when no cache is available, so a read that worked still gives
            // a CmdResultOK, but one with no value.
            ICmdResult retCmd = null;
            CValue cachedValue = null;

            // A null result means the read failed or the function code wasn't read, and it is
            // reported as a lost connection.
            if (result != null)
            {
                // m_Cache is taken from the shared manager when this object is created.
                if (m_Cache != null)
                {

                    // Frame services are not written to the cache here.
                    if ((cfgServModbus as ServiceModBusFrameCfg) == null)
                    {
                        // Stored under FinalServiceName with no cache parameter, while the
                        // returned result uses ServiceName.
                        m_Cache.UpdateService(s_dev_name, cfgServModbus.FinalServiceName, result, null);
                        log.DebugFormat("Update Cache for device {0} {1}", s_dev_name, cfgServModbus.FinalServiceName);
                    }

                    // Read back the value just stored (under no cache parameter, as updated above)
                    cachedValue = m_Cache.ReadService(s_dev_name, cfgServModbus.FinalServiceName, null);

                }
                // Wrap the result in an object
                retCmd = new CmdResultOK(s_dev_name, cfgServModbus.ServiceName, cachedValue);
            }
            else
            {
                // The slave address is included so the message shows which device failed to
                // answer.
                retCmd = new CmdResult(s_dev_name, cfgServModbus.ServiceName, (int)CmdReadReturnCode.ErrorNoConx, string.Format("Error Read for slave {0}", m_ModBusCfg.SlaveAddr.ToString()));
            }
            // Never null: both branches assign a result.
            return retCmd;
        }

        #endregion
    }
}
