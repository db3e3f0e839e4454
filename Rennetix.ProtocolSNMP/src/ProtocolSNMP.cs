/*
 * Reads and writes the SNMP services of a device over the DriverSNMP it is built with, using the
 * settings in its ProtocolSNMPCfg. A read turns the service's OID list into one get request, and a
 * write sends the variables supplied by the value as one set request. Both run while holding the
 * driver's protection and send through SlaveManager to the driver's configured address and port.
 * Each exchange is tried up to MAX_RETRY times, and only socket exceptions lead to another try. A
 * successful read is stored in the service manager's cache and the value read back from it is
 * returned, while each failure becomes a CmdResult with an error code and a logged message.
 */
using System;
using System.Net;
using Rennetix.Driver;
using Rennetix.DriverEther;
using Rennetix.Protocol;
using Rennetix.Services;
using log4net;
using Dart.Snmp;
using Rennetix.Modules.Cache;
using System.Collections.Generic;
using Rennetix.ProtocolSNMP.Service;
using Rennetix.Manager;

namespace Rennetix.ProtocolSNMP
{
    public class ProtocolSNMP : Rennetix.Protocol.Protocol
    {

        #region const
        /// <summary>
        /// Attempts per request, counting the first one. A retry follows only a SocketException,
        /// never an agent reply that carries an error status.
        /// </summary>
        private const int MAX_RETRY = 3;
        #endregion const
       
        #region fields
        private ILog _log;
        /// <summary>
        /// Taken from the service manager when the protocol is built. Read results pass through it,
        /// so a null cache makes every successful read report an error.
        /// </summary>
        private ICache m_Cache;

        #endregion fields

        #region constructor
        /// <summary>
        /// Reads through the given driver with the given settings, and hands what it reads to the
        /// cache of the service manager.
        /// </summary>
        public ProtocolSNMP(DriverSNMP driver, ProtocolSNMPCfg config)
            : base(driver)
        {
            _log = LogManager.GetLogger(typeof(ProtocolSNMP));
            m_Cache = SingManager.Instance.CacheMgr;
            Config = config;
        }
        #endregion constructor

        #region public method

        /// <summary>
        /// Retrieve the authoritative engine of SNMP message
        /// </summary>
        /// <returns></returns>
        public AuthoritativeEngine GetAuthoritativeEngine()
        {
            // For SNMP v3 the engine holds one user, keyed by UserName, with the passwords and
            // protocols from the parsed security. For other versions an engine with no users is
            // returned, and null means parsing failed.
            AuthoritativeEngine Aurhotativeengine = new AuthoritativeEngine();
            Security security;
            ProtocolSNMPCfg cfg = Config as ProtocolSNMPCfg;
            if (cfg.SNMPVersion == SnmpVersion.Three)
            {
                // Parse copies the username into a Dart.Snmp Security and copies each password
                // only when its protocol is not None; otherwise it sets an empty password with
                // protocol None.
                if (cfg.SecurityCfg.Parse(out security))
                {
                    Aurhotativeengine.Users.Add(cfg.UserName, new Passwords(security.AuthenticationPassword,
                                                                            security.AuthenticationProtocol,
                                                                            security.PrivacyPassword,
                                                                            security.PrivacyProtocol));
                }
                else
                {
                    Aurhotativeengine = null;
                    _log.ErrorFormat("Impossible to convert Security object to Authoritativ object!");
                }
            }
            return Aurhotativeengine;
        }

        #endregion public method
         
        #region IProtocol
        /// <summary>
        /// service_config must be a ServiceSNMPCfg, because its OIDList is read before any error
        /// handling and another configuration type throws here.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, ServiceCfg service_config, ParameterCfg parameters_config = null, object cacheParam = null)
        {

            CmdResult command_result = null;


            List<string> oidList = (service_config as ServiceSNMPCfg).OIDList;

            command_result = CustomReadServiceForced(s_dev_name, service_config, oidList);            

            return command_result;
        }

        /// <summary>
        /// Checks the OID list before taking the driver's protection, so a null or empty list fails
        /// at once with ERR_SERVICE_READ_FAILED and no request goes out. All OIDs travel in one get
        /// message, so a single error status fails the whole service.
        /// </summary>
        public CmdResult CustomReadServiceForced(string s_dev_name, ServiceCfg service_config ,List<string> oidList)
        {
            CmdResult command_result = null;
            ResponseMessage response = null;
            string error_log = "unknown error in ReadServiced forced";

            DriverSNMP driver = Driver as DriverSNMP;

            // test if the oidList is correct
            if (oidList != null && oidList.Count > 0)
            {
                // Once protection is held, the finally below releases it on every path. When
                // protection cannot be obtained, the read fails with a mutex-timeout message.
                if (driver.GetProtection())
                {
                    try
                    {
                        // Built once and reused across retries; its community and v3 security come
                        // from the configuration as it stands now.
                        GetMessage getMessage = InitializeGetMessage();
                        int retry = 1;
                        foreach (string s_oid in oidList)
                        {
                            getMessage.Variables.Add(new Variable(s_oid));
                        }
                        
                        // Built with the Dart.Snmp endpoint type that GetResponse takes, from the
                        // address and port in the driver's DriverEtherCfg.
                        Dart.Snmp.IPEndPoint ipEndPoint = new Dart.Snmp.IPEndPoint((driver.Config as DriverEtherCfg).IpAddress, (driver.Config as DriverEtherCfg).Port);

                        // Trace with MAX_RETRY 3: attempt 1 throws a SocketException, is logged as
                        // a warning and retry becomes 2. Attempt 2 does the same and retry becomes
                        // 3. Attempt 3 fails, stores the max-retry text in error_log, and retry
                        // becomes 4, so the loop ends with response still null. Any other
                        // exception leaves the loop at once for the outer catch.
                        while (response == null && retry <= MAX_RETRY) // try to read in lower scope then retry in upper scope
                        {
                            try
                            {
                                _log.DebugFormat("ReadServiceForced. Try {2}/{3} . Device:{1}, Service:{0}.", service_config.ServiceName, s_dev_name, retry, MAX_RETRY);
                                // response is assigned only when GetResponse returns, so a throw
                                // leaves it null and keeps the loop going.
                                response = driver.SlaveManager.GetResponse(getMessage, ipEndPoint);
                            }
                            // soit 10060: Got a timeout after send/request
                            catch (System.Net.Sockets.SocketException se)
                            {
                                if (retry >= MAX_RETRY)
                                {
                                    error_log = string.Format("Max retry reach! ({2}/{3}). ReadServiceForced Failed. Device:{1}, Service:{0}. Exception:{4}", service_config.ServiceName, s_dev_name, retry, MAX_RETRY, se.ToString());
                                }
                                else
                                {
                                    _log.WarnFormat("ReadServiceForced SocketException. Try {2}/{3} failed . Device:{1}, Service:{0}. Exception:{4}", service_config.ServiceName, s_dev_name, retry, MAX_RETRY, se.ToString());
                                }
                                retry++;
                            }
                        }

                        // response can be null and some errors can happend while reading
                        if (response == null || response.ErrorStatus != Dart.Snmp.ErrorStatus.NoError)
                        {
                            // With no reply, error_log keeps the max-retry text or its initial
                            // default. With a reply it becomes the name of the agent's error
                            // status. Both cases report ERR_SERVICE_SEND_FAILED.
                            if(response != null)
                            {
                                error_log = response.ErrorStatus.ToString();
                            }

                            command_result = new CmdResult(s_dev_name, service_config.ServiceName, (int)REQUEST_STATUS.ERR_SERVICE_SEND_FAILED, error_log);
                            _log.ErrorFormat(error_log);
                        }
                        else
                        {
                            // Only a reply with NoError reaches the cache.
                            command_result = UpdateReadService(response, s_dev_name, service_config);
                        }
                    
                    }
                    catch (Exception e)
                    {
                        // Covers anything thrown while building the message, by GetResponse other
                        // than a SocketException, or inside UpdateReadService, and reports it as
                        // ERR_SERVICE_READ_FAILED.
                        error_log = string.Format("Error to read service for device:{1}, service{2}, unknown exception:{0}", e.ToString(), s_dev_name, service_config.ServiceName);
                        command_result = new CmdResult(s_dev_name, service_config.ServiceName, (int)REQUEST_STATUS.ERR_SERVICE_READ_FAILED, error_log);
                        _log.ErrorFormat(error_log);
                    }
                    finally
                    {
                        driver.ReleaseProtection();
                    }
                }
                else
                {
                    error_log = string.Format("Error to read service for device:{1}, Driver mutex timeout!, on services:{0}", service_config.ServiceName, s_dev_name);
                    command_result = new CmdResult(s_dev_name, service_config.ServiceName, (int)REQUEST_STATUS.ERR_SERVICE_READ_FAILED, error_log);
                    _log.ErrorFormat(error_log);
                }
            }
            else
            {
                error_log = string.Format("Error to read service for device:{1}, oid list to read is null or empty, on services:{0}", service_config.ServiceName, s_dev_name);
                command_result = new CmdResult(s_dev_name, service_config.ServiceName, (int)REQUEST_STATUS.ERR_SERVICE_READ_FAILED, error_log);
                _log.ErrorFormat(error_log);
            }

            return command_result;
        }


        /// <summary>
        /// Sends the variables supplied by value as one set request under the driver's protection,
        /// with the same retry rule as reads. Any reply ends the loop whether its status is NoError
        /// or not, so an agent error is reported at once as ERR_SERVICE_SEND_FAILED. Nothing is
        /// written to the cache.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service_config, IProtoValue value, object cache_param = null)
        {
            CmdResult command_result = null;
            ResponseMessage responseMessage = null;
            string error_log = "unknown error in WriteService forced";

            DriverSNMP driver = Driver as DriverSNMP;

            if (driver.GetProtection())
            {
                try
                {
                    SetMessage setMessage = InitializeSetMessage();
                    
                   GetMessage getMessage = InitializeGetMessage();
                   
                    int retry = 1;
                    
                   // value must implement ISNMPValue; otherwise this throws and the outer catch
                   // turns the exception into a failed CmdResult.
                   setMessage.Variables = (value as ISNMPValue).RetrieveVariables();
                   getMessage.Variables = (value as ISNMPValue).RetrieveVariables();
                  
                    

                    Dart.Snmp.IPEndPoint ipEndPoint = new Dart.Snmp.IPEndPoint((driver.Config as DriverEtherCfg).IpAddress, (driver.Config as DriverEtherCfg).Port);

                    while (responseMessage == null && retry <= MAX_RETRY) // try to read in lower scope then retry in upper scope
                    {
                        try
                        {
                            _log.DebugFormat("WriteServiceForced. Try {2}/{3} . Device:{1}, Service:{0}.", service_config.ServiceName, s_dev_name, retry, MAX_RETRY);

                            responseMessage = driver.SlaveManager.GetResponse(setMessage, ipEndPoint);
                            if (responseMessage.ErrorStatus == ErrorStatus.NoError)     //check validity of response message
                            {
                                _log.DebugFormat("WriteServiceForced succeed. Try {2}/{3} . Device:{1}, Service:{0}.", service_config.ServiceName, s_dev_name, retry, MAX_RETRY);
                                command_result = new CmdResultOK(s_dev_name, service_config.ServiceName);
                            }
                            else
                            {
                                error_log = string.Format("WriteServiceForced Failed. Device:{1}, Service:{0}. Error status:{2}", service_config.ServiceName, s_dev_name, responseMessage.ErrorStatus.ToString());
                                _log.ErrorFormat(error_log);
                                command_result = new CmdResult(s_dev_name, service_config.ServiceName, (int)REQUEST_STATUS.ERR_SERVICE_SEND_FAILED, error_log);
                            }
                        }
                        // soit 10060: Got a timeout after send/request
                        catch (System.Net.Sockets.SocketException se)
                        {
                            // On the last attempt the result is set here, because the loop then
                            // exits with responseMessage still null. Earlier failures only log and
                            // leave command_result unchanged.
                            if (retry >= MAX_RETRY)
                            {
                                error_log = string.Format("Max retry reach! ({2}/{3}). WriteServiceForced Failed. Device:{1}, Service:{0}. Exception:{4}", service_config.ServiceName, s_dev_name, retry, MAX_RETRY, se.ToString());
                                _log.ErrorFormat(error_log);
                                command_result = new CmdResult(s_dev_name, service_config.ServiceName, (int)REQUEST_STATUS.ERR_SERVICE_SEND_FAILED, error_log);
                            }
                            else
                            {
                                _log.WarnFormat("WriteServiceForced SocketException. Try {2}/{3} failed . Device:{1}, Service:{0}. Exception:{4}", service_config.ServiceName, s_dev_name, retry, MAX_RETRY, se.ToString());
                            }
                            retry++;
                        }
                    }
                }
                catch (Exception e)
                {
                    error_log = string.Format("Error to read service for device:{1}, service{2}, unknown exception:{0}", e.ToString(), s_dev_name, service_config.ServiceName);
                    command_result = new CmdResult(s_dev_name, service_config.ServiceName, (int)REQUEST_STATUS.ERR_SERVICE_READ_FAILED, error_log);
                    _log.ErrorFormat(error_log);
                }
                finally
                {
                    // Runs whether the write succeeded, failed or threw.
                    driver.ReleaseProtection();
                }
            }
            else
            {
                error_log = string.Format("Error to read service for device:{1}, Driver mutex timeout!, on services:{0}", service_config.ServiceName, s_dev_name);
                command_result = new CmdResult(s_dev_name, service_config.ServiceName, (int)REQUEST_STATUS.ERR_SERVICE_READ_FAILED, error_log);
                _log.ErrorFormat(error_log);
            }

            return command_result;
        }


        /// <summary>
        /// No connection state is kept, matching the driver's own IsConnected.
        /// </summary>
        public override bool IsConnected
        {
            get { return true; }
        }

        #endregion IProtocol

        #region Privates methods

        /// <summary>
        /// Get requests carry the read community and set requests carry the write community. Both
        /// getters decrypt the stored bytes on each call, and an unset community decrypts to an
        /// empty string.
        /// </summary>
        private GetMessage InitializeGetMessage()
        {
            ProtocolSNMPCfg snmpCfg = Config as ProtocolSNMPCfg;
            GetMessage getMessage = new GetMessage();
            getMessage.Version = snmpCfg.SNMPVersion;
            getMessage.Community = snmpCfg.ReadCommunity;
            SetSecurityInfo(getMessage, snmpCfg);
            return getMessage;
        }

        /// <summary>
        /// Only v3 messages take security. If the configured security cannot be parsed, the request
        /// still goes out without it and only an error is logged.
        /// </summary>
        private void SetSecurityInfo(RequestMessage request, ProtocolSNMPCfg config)
        {
            if (request.Version == SnmpVersion.Three)
            {
                Security security;
                if (config.SecurityCfg.Parse(out security))
                {
                    request.Security = security;
                }
                else
                {
                    _log.ErrorFormat("Impossible to convert Rennetix.ProtocolSNMP.SNMPSecurity to Dart.Snmp.Security");
                }
            }
        }
        
        private SetMessage InitializeSetMessage()
        {
            ProtocolSNMPCfg snmpCfg = Config as ProtocolSNMPCfg;
            SetMessage setMessage = new SetMessage();
            setMessage.Version = snmpCfg.SNMPVersion;
            setMessage.Community = snmpCfg.WriteCommunity;
            SetSecurityInfo(setMessage, snmpCfg);
            return setMessage;
        }

        


        /// <summary>
        /// The raw response is handed to the cache under FinalServiceName and the value is then
        /// read back from there, so the returned value is whatever the cache derives from the
        /// response. The result itself is labelled with ServiceName. A null read-back, a missing
        /// cache and a null response each give an error result, and the null response gives
        /// ERR_SERVICE_READ_NULL.
        /// </summary>
        private CmdResult UpdateReadService(ResponseMessage response, string s_dev_name, ServiceCfg service_config)
        {
            CmdResult command_result = null;
            String error_log = string.Empty;

            List<string> oidList = (service_config as ServiceSNMPCfg).OIDList;

            if (response != null)
            {
                if (m_Cache != null)
                {
                    m_Cache.UpdateService(s_dev_name, service_config.FinalServiceName, response);
                    CValue value = m_Cache.ReadService(s_dev_name, service_config.FinalServiceName, null);
                    if (value != null)
                    {
                        command_result = new CmdResultOK(s_dev_name, service_config.ServiceName, value);
                        _log.DebugFormat("ReadServiceForced succeed for device:{1}, oidList:{0}, value:{2}", oidList, s_dev_name, value.Value);
                    }
                    else
                    {
                        error_log = string.Format("Error read oidList:{0} for device:{1}, returned value is null!", oidList, s_dev_name);
                        command_result = new CmdResult(s_dev_name, service_config.ServiceName, (int)REQUEST_STATUS.ERR_SERVICE_READ_FAILED, error_log);
                        _log.ErrorFormat(error_log);
                    }
                }
                else
                {
                    error_log = string.Format("Error read oidList:{0} for device:{1}, no cache exist!", oidList, s_dev_name);
                    command_result = new CmdResult(s_dev_name, service_config.ServiceName, (int)REQUEST_STATUS.ERR_SERVICE_READ_FAILED, error_log);
                    _log.ErrorFormat(error_log);
                }
            }
            else
            {
                error_log = string.Format("Error to read oidList:{0} for device:{1}, response is null!", oidList, s_dev_name);
                command_result = new CmdResult(s_dev_name, service_config.ServiceName, (int)REQUEST_STATUS.ERR_SERVICE_READ_NULL, error_log);
                _log.ErrorFormat(error_log);
            }
            return command_result;

        }

        #endregion Privates methods

    }
}
