/*
 * Reads a diagnostic for one device from the DCS on demand. Execute takes the addresses, device
 * and service type from a polling configuration. ReadDiagnostic opens a WCF link through
 * GetDCSItf, reads, logs the outcome through LogMessage and releases the link through
 * ReleaseDCSItf, and Execute then hands the result to LogToServerIt. GetDCSItf and ReleaseDCSItf
 * share the cached m_dcsClient, so each get must be matched by a release before a different
 * address can take effect.
 */
using Rennetix.DCSClient;
using Rennetix.Services.Diagnostic;
using Rennetix.Services.Exception;
using Rennetix.ConcentratorWCFSvc;
using log4net;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using Rennetix.Services;

namespace Rennetix.ServerItExchange
{
    public class ServerItServicePollingDiagnostic
    {
        private static ILog s_logger = LogManager.GetLogger(typeof(ServerItServicePollingDiagnostic));
        private static ILog m_log = LogManager.GetLogger(typeof(ServerItServicePollingDiagnostic));

        /// <summary>
        /// Null unless the constructor received a polling configuration.
        /// </summary>
        private ActionConfigDiagnosticServerIt m_actionConfiguration;
        ///<summary>
        /// Local ip Address
        /// </summary>
        private const string S_LOCAL_IP_ADDRESS = "localhost";

        /// <summary>
        /// ConcTCPClient for local WCF
        /// </summary>
        private ConcWCFClientTCP m_dcsClient = null;

        /// <summary>
        /// Constructor | PollingServerItPollingDiagnostic
        /// </summary>
        public ServerItServicePollingDiagnostic(ActionConfigDiagnosticServerIt actionConfiguration)
        {
            // The cast keeps the configuration only if it is an
            // ActionConfigDiagnosticPollingServerIt; any other subtype leaves the field null, and
            // Execute then does nothing.
            m_actionConfiguration = actionConfiguration as ActionConfigDiagnosticPollingServerIt;
        }

        /// <summary>
        /// Method which execute the polling action
        /// </summary>
        public void Execute()
        {
            if(m_actionConfiguration != null)
            {
                IDiagnosticResult readResult = ReadDiagnostic(m_actionConfiguration.DcsIpAddress, m_actionConfiguration.DeviceId, m_actionConfiguration.ServiceType);

                LogToServerIt(readResult, m_actionConfiguration.ServerItAddress);
            }           
        }


        private void LogToServerIt(IDiagnosticResult readResult, string serverItAddress)
        {
        }

        /// <summary>
        /// Method used to read from a specific device
        /// </summary>
        /// <param name="dcsIPAddress">DCS Ip Address</param>
        /// <param name="deviceId">DeviceId to read from</param>
        /// <param name="diagnosticType">Diagnostic Type to read</param>
        /// <returns></returns>
        private IDiagnosticResult ReadDiagnostic(string dcsIPAddress, string deviceId, Type diagnosticType)
        {
            // Stays null when no service is obtained or the read throws, so callers get null in
            // both cases.
            IDiagnosticResult readResult = null;
            IConcWCFServiceEx1 dcsService = GetDCSItf(dcsIPAddress);
            if (dcsService != null)
            {
                try
                {
                    readResult = dcsService.ReadDiagnostic(diagnosticType, deviceId);
                    LogMessage(readResult, string.Format("Read diagnostic::Service={0}::Device={1}::Result={2}", diagnosticType, deviceId, readResult.Success));
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown; the finally block still releases the
                    // link.
                    s_logger.ErrorFormat(string.Format("(Read diagnostic::Service={0}::Device={1}", diagnosticType, deviceId), ex);
                }
                finally
                {
                    ReleaseDCSItf(dcsService);
                }
            }
            return readResult;
        }

        /// <summary>
        /// Get the driver that manage the device
        /// </summary>
        /// <param name="siteId"></param>
        /// <returns></returns>
        protected IConcWCFServiceEx1 GetDCSItf(string siteId)
        {
            IConcWCFServiceEx1 item = null;
            // The client is built on the first call and kept afterwards, so a different siteId is
            // ignored until ReleaseDCSItf has cleared the field.
            if (m_dcsClient == null)
            {
                m_dcsClient = new ConcWCFClientTCP(siteId);
            }
            if (m_dcsClient != null)
            {
                try
                {
                    // The as cast gives null when the service does not implement
                    // IConcWCFServiceEx1, and connection failures are logged and also give null;
                    // in either case the client stays cached.
                    item = m_dcsClient.InitService() as IConcWCFServiceEx1;
                }
                catch (ConcCommException cce)
                {
                    s_logger.Error(String.Format("DCS is not available at address {0}", siteId), cce);
                }
                catch (System.Exception exc)
                {
                    s_logger.ErrorFormat(System.Globalization.CultureInfo.InvariantCulture, "Impossible to GetDCSItf(). siteId:{1}, Exception: {0}", exc.Message, siteId);
                }
            }
            return item;
        }

        /// <summary>
        /// Release the interface
        /// </summary>
        /// <param name="dcsItf"></param>
        protected void ReleaseDCSItf(IConcWCFService dcsItf)
        {
            // Nothing is released for a null interface, so the cached client then remains in
            // place.
            if (dcsItf != null)
            {
                ConcWCFClientBase.ReleaseService(dcsItf as IWCFService);
                // Disposing and clearing the client makes the next GetDCSItf build a new one for
                // whatever address it is given.
                m_dcsClient.Dispose();
                m_dcsClient = null;
            }
        }

        /// <summary>
        /// Log a message
        /// </summary>
        /// <param name="result"></param>
        /// <param name="message"></param>
        private void LogMessage(IDiagnosticResult result, string message)
        {
            // Success decides the log level, Info when true and Error when false; result must not
            // be null.
            if (result.Success)
            {
                s_logger.Info(message);
            }
            else
            {
                s_logger.Error(message);
            }
        }

        /// <summary>
        /// To Notify DiagnosticEvent
        /// </summary>
        /// <param name="diagnostic"></param>
        public void NotifyDiagnosticEvent(IDiagnostic diagnostic)
        {
            IDiagnosticDcs diagnosticDcs = diagnostic as IDiagnosticDcs;
            if (diagnosticDcs != null)
            {
                foreach (var innerDiag in diagnosticDcs.Drivers)
                {
                }
            }
        }

        /// <summary>
        /// To Notify ServiceValueChanged
        /// </summary>
        /// <param name="s_device"></param>
        /// <param name="s_service"></param>
        /// <param name="new_value"></param>
        public void NotifyServiceValueChanged(string s_device, string s_service, CValue new_value)
        {
        }
    }
}
