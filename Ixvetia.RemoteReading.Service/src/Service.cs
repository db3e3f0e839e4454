/*
 * Base class for services that run client requests. Each request goes through Call, which wraps a
 * visitor dispatch in CallInternalOperation. That wrapper times and logs the request, turns
 * exceptions into failed result codes, and applies the security postcondition when the operation
 * succeeds. All state is static and shared by every instance: the security manager, the client
 * list, a lazily created default site and one lazily opened Device Communication channel. The
 * default site is the configuration site whose address is the loopback address, and it is added to
 * configuration when absent. Configuration and scheduler calls open a fresh client for each call
 * and dispose of it afterwards.
 */
using log4net;
using log4net.Util;
using Rennetix.Base.Model;
using Rennetix.ConfigBothSidesItf;
using Rennetix.ConfigBothSidesItf.BrowseElt;
using Rennetix.ConfigBothSidesItf.CfgElt;
using Rennetix.ConfigClient;
using Rennetix.Model.Base;
using Rennetix.Services.Exception;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.DCSClient;
using Rennetix.ScheduleClient;
using Rennetix.ScheduleWCFSidesItf;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;

namespace Ixvetia.RemoteReading.Service
{
    public abstract class Service
    {
        /// <summary>
        /// Null until InitializeDefaultSite finds or creates the site; it stays null if that
        /// attempt throws, and the next DefaultSite access tries again.
        /// </summary>
        private static SiteModelBase s_defaultSite = null;

        private static ILog s_logger = LogManager.GetLogger(typeof(Service));

        /// <summary>
        /// Used to check each access (for each client)
        /// </summary>
        static SecurityManager s_security = new SecurityManager();

        /// <summary>
        /// Sites are matched by IpAddress equality with this string, and a created site uses it as
        /// both its name and its address.
        /// </summary>
        static string S_LOCAL_HOST = "127.0.0.1";

        /// <summary>
        /// Static, so every service instance shares one list; Clients hands it out directly with no
        /// locking here.
        /// </summary>
        static List<Client> s_clients = new List<Client>();

        /// <summary>
        /// Serialises the check-and-create in InitializeDefaultSite so concurrent first calls don't
        /// each add a site.
        /// </summary>
        static object lockDefaultSite = new object();

        /// <summary>
        /// Guards only the creation of s_dcs; calls made through the channel run outside this lock.
        /// </summary>
        static object s_dcsLock = new object();

        static IConcWCFServiceEx1 s_dcs;

        protected Service()
        {
            LogConstructor();

            // Construction does not fail when the configuration service is unreachable, because
            // InitializeDefaultSite logs and swallows the error.
            InitializeDefaultSite();
        }

        protected SiteModelBase DefaultSite
        {
            get
            {
                // Unlocked fast check; InitializeDefaultSite checks again under its lock.
                if (s_defaultSite == null)
                {
                    InitializeDefaultSite();
                }
                return s_defaultSite;
            }
        }

        protected IList<Client> Clients
        {
            get { return s_clients; }
        }

        protected Client GetClientFromClientDto(ClientDto clientDto)
        {
            // A client matches only when both identifier and session ID are equal, so a known
            // identifier arriving with a new session yields null.
            return this.Clients.FirstOrDefault(c => clientDto.Identifier == c.Identifier
                            && clientDto.SessionID == c.SessionID);
        }

        /// <summary>
        /// No exception from operationAction propagates: each one becomes a failed result, and the
        /// result is logged with its elapsed time either way.
        /// </summary>
        protected void CallInternalOperation(RequestMessage request, ResultMessage result, Action operationAction)
        {
            var sw = Stopwatch.StartNew();

            LogMessage(request);

            try
            {
                operationAction();

                // The postcondition runs only if the action left a Success code, and its returned
                // ResultDto replaces result.Result.
                if (result.Result.Code == ResultCode.Success)
                {
                    result.Result = s_security.PostCondition(result);
                }
            }
            catch (EntryPointNotFoundException e)
            {
                // The three communication-related exception types map to ErrorWcfCommunication and
                // anything else maps to ErrorUnknown; in every case the label carries the
                // exception message.
                Environment.LoggerSupervisor.ErrorFormat("Windows Communication service configuration error:{0}", e.Message);

                result.Result.Code = ResultCode.ErrorWcfCommunication;
                result.Result.Label = e.Message;
                result.Result.Success = false;
            }
            catch (ConcCommException e)
            {
                Environment.LoggerSupervisor.ErrorFormat("Windows  Communication service exception:{0}", e.Message);

                result.Result.Code = ResultCode.ErrorWcfCommunication;
                result.Result.Label = e.Message;
                result.Result.Success = false;
            }
            catch (CommunicationException e)
            {
                Environment.LoggerSupervisor.ErrorFormat("Windows Communication service exception:{0}", e.Message);

                result.Result.Code = ResultCode.ErrorWcfCommunication;
                result.Result.Label = e.Message;
                result.Result.Success = false;
            }
            catch (Exception e)
            {
                Environment.LoggerSupervisor.ErrorFormat("Windows  Communication service exception:{0}", e.Message);

                result.Result.Code = ResultCode.ErrorUnknown;
                result.Result.Label = e.Message;
                result.Result.Success = false;
            }

            LogMessage(result, sw);
        }

        /// <summary>
        /// On success the label is left as it was; on failure it is replaced with errorLabel and
        /// the code becomes ErrorUnknown.
        /// </summary>
        protected void SetOperationResult(ResultDto resultDto, bool operationResult, string errorLabel)
        {
            if (operationResult)
            {
                resultDto.Code = ResultCode.Success;
                resultDto.Success = true;
            }
            else
            {
                resultDto.Code = ResultCode.ErrorUnknown;
                resultDto.Success = false;
                resultDto.Label = errorLabel;
            }
        }

        /// <summary>
        /// Runs a request through the service's own visitor method within CallInternalOperation;
        /// the visitor fills the result given, or hands back the one a remote server answered.
        /// A request received from a client first passes the security manager's check (a
        /// connected session), which sets the result; the API's own requests (the device
        /// alarms) are not checked.
        /// </summary>
        protected TResult Call<TResult>(RequestMessage request, TResult result) where TResult : ResultMessage
        {
            var answer = result;
            CallInternalOperation(request, result, () =>
            {
                // The precondition runs only inside a WCF operation. Because of the assignment,
                // its outcome is stored in result.Result even when it passes. On failure the
                // visitor is skipped and the caller gets that result back.
                if (OperationContext.Current != null && !(result.Result = PreCondition(request)).Success)
                {
                    return;
                }
                // Accept dispatches to this service's visitor method for the request's concrete
                // type. If the service does not implement IMessageVisitor, or the returned object
                // is not a TResult, the cast throws and the result becomes ErrorUnknown.
                answer = (TResult)request.Accept((IMessageVisitor)this, result);
            });
            return answer;
        }

        protected ResultDto PreCondition(RequestMessage request)
        {
            return s_security.PreCondition(request);
        }

        /// <summary>
        /// The connected client of the request, or one built from it; null without a client.
        /// </summary>
        protected Client GetClient(RequestMessage request)
        {
            // A fallback Client built here is not added to Clients by this method; only
            // ClientAddress is copied onto it explicitly.
            return request.Client == null ? null
                : GetClientFromClientDto(request.Client) ?? new Client(request.Client) { ClientAddress = request.Client.ClientAddress };
        }

        /// <summary>
        /// One channel (a duplex session) to the Device Communication service serves every
        /// request.
        /// </summary>
        protected static T CallDcs<T>(Func<IConcWCFServiceEx1, T> call)
        {
            lock (s_dcsLock)
            {
                // The first caller creates the channel and every later caller reuses it.
                if (s_dcs == null)
                {
                    var dcsClient = new ConcWCFClientTCP();
                    s_dcs = dcsClient.InitService(dcsClient);
                }
            }
            // The call runs after the lock is released, so concurrent callers use the shared
            // channel at the same time.
            return call(s_dcs);
        }

        protected static T CallConfig<T>(Func<IConfig, T> call)
        {
            // The client is disposed as soon as call returns, so the delegate should finish its
            // work with the contract before returning.
            using (var configClient = new Rennetix.ConfigClient.Client(Environment.API_CONFIG_END_POINT))
            {
                return call(configClient.Contract);
            }
        }

        protected static T CallSchedule<T>(Func<IScheduleEx1, T> call)
        {
            using (var scheduleClient = new ScheduleEx1Client(Environment.API_SCHEDULER_END_POINT))
            {
                return call(scheduleClient.Contract);
            }
        }

        /// <summary>
        /// Browse the site model where ip = localhost
        /// </summary>
        /// <returns></returns>
        private static SiteModelBase BrowseDefaultSite()
        {
            SiteModelBase site;

            using (var configClient = new Rennetix.ConfigClient.Client(Environment.API_CONFIG_END_POINT))
            {
                var sitesBrowse = configClient.Contract.BrowseElt(new BrowseEltSite());
                // Takes the first site whose IpAddress equals the loopback string, or null if
                // there is none; the Cast throws if any browsed element is not a SiteModelBase.
                site = sitesBrowse.Cast<SiteModelBase>().FirstOrDefault(s => s.IpAddress == S_LOCAL_HOST);
            }

            return site;
        }

        protected static void InitializeDefaultSite()
        {
            try
            {
                lock (lockDefaultSite)
                {
                    // Rechecked under the lock because another thread may have set the site after
                    // DefaultSite's unlocked check.
                    if (s_defaultSite == null)
                    {
                        s_defaultSite = Service.BrowseDefaultSite();

                        if (s_defaultSite == null)
                        {
                            using (var configClient = new Rennetix.ConfigClient.Client(Environment.API_CONFIG_END_POINT))
                            {
                                var iConfig = configClient.Contract;

                                CfgEltSiteAdd cfgEltSiteAdd = new CfgEltSiteAdd
                                {
                                    Name = S_LOCAL_HOST,
                                    IpAddress = S_LOCAL_HOST
                                };

                                // After adding, the site is browsed again to obtain it as stored;
                                // if it still isn't found, s_defaultSite remains null.
                                iConfig.AddCfgElt(cfgEltSiteAdd);
                                s_defaultSite = Service.BrowseDefaultSite();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The error is only logged, so callers continue with a possibly null default site.
                s_logger.Error(e);
            }

            s_logger.DebugFormat("DefaultSite={0}", s_defaultSite);
        }

        protected static void LogMessage(ResultMessage message, Stopwatch watch)
        {
            // Failures are always logged at Error level; successes are logged only when Info is
            // enabled.
            if (message.Result.Success == false)
            {
                s_logger.ErrorFormat("{0}::Elasped time={1}", message, watch.ElapsedMilliseconds);
            }
            else
            {
                if (s_logger.IsInfoEnabled)
                {
                    s_logger.InfoFormat("{0}::Elasped time={1}", message, watch.ElapsedMilliseconds);
                }
            }
        }

        protected static void LogMessage(RequestMessage message)
        {
            if (s_logger.IsInfoEnabled)
            {
                s_logger.Info(message);
            }
        }

        /// <summary>
        /// Builds a description of the instance's thread and logs it at Debug. Session and
        /// instance-context details and the host's ServiceBehavior modes are added only when
        /// running inside a WCF operation.
        /// </summary>
        protected string LogConstructor()
        {
            var result = string.Format("{0}::Thread={1}",
                            this.GetType().Name, System.Threading.Thread.CurrentThread.ManagedThreadId);

            ServiceBehaviorAttribute attribute = null;

            if (OperationContext.Current != null)
            {
                result += string.Format("::SessionId={0}::InstanceContext={1}",
                    OperationContext.Current.SessionId,
                    OperationContext.Current.InstanceContext.GetHashCode());

                attribute = OperationContext.Current.Host.Description.Behaviors
                                .OfType<ServiceBehaviorAttribute>().FirstOrDefault();
            }

            if (attribute != null)
            {
                result += string.Format("ConcurrencyMode={0}::InstanceContextMode={1}",
                        attribute.ConcurrencyMode,
                        attribute.InstanceContextMode);
            }

            Environment.LoggerSupervisor.Debug(result);

            return result;
        }
    }
}
