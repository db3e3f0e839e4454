/*
 * Gives the exchange actions their shared plumbing: a configuration that SetConfig must set before
 * Config is read, a concentrator client cached per instance, read helpers, and a publication
 * facade. A subclass's InjectData is expected to call GetDCSItf, run its reads, call ReleaseDCSItf
 * and then SendDataToServerIt. Each public read helper builds a parameter object from a load
 * number, a start time or an identifier. Each then passes a lambda to the private ReadService,
 * which times the call through Watch, logs it to the "DcsReadService" logger and returns null
 * instead of throwing. The cached client in m_dcsClient is the state shared between connection
 * calls; a client left from one cycle is reused in the next.
 */
#region Using directives

using log4net;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.DCSClient;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Rennetix.Services.Exception;

#endregion Using directives

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Shared plumbing for the exchange actions: configuration, concentrator connection, timed
    /// reads with logging, and publication.
    /// </summary>
    public abstract class ServerItServiceBase
    {
        /// <summary>
        /// Separate named logger that receives one timing line per read, so read traffic can be
        /// routed apart from the class logger m_log.
        /// </summary>
        private static readonly ILog s_loggerDcsReadService = LogManager.GetLogger("DcsReadService");

        private static readonly ILog m_log = LogManager.GetLogger(typeof(ServerItServiceBase));
        private const string S_LOCAL_IP_ADDRESS = "localhost";
        /// <summary>
        /// Holds the client across GetDCSItf calls; null means the next GetDCSItf constructs a new
        /// one.
        /// </summary>
        private ConcWCFClientTCP m_dcsClient = null;

        /// <summary>
        /// Set only through SetConfig; reading it through Config throws while it is null.
        /// </summary>
        protected ActionConfigServerItBase bs;

        public ServerItServiceBase()
        {
            // Each instance gets its own publication facade, created before any configuration is
            // set.
            DataPublication = new Rennetix.ServerItExchange.Scheduler.Service.DataPublicationFacade();
        }

        /// <summary>
        /// Throws until SetConfig has been called, so SetConfig must come before InjectData.
        /// </summary>
        public ActionConfigServerItBase Config
        {
            get
            {
                if (bs == null)
                {
                    throw new InvalidOperationException("Config has not been initialized. Call SetConfig with the appropriate ActionConfigServerItBase before calling this property.");
                }

                return bs;
            }
        }

        /// <summary>
        /// Returning this allows chaining such as SetConfig(cfg).InjectData(); passing null makes
        /// Config throw again.
        /// </summary>
        public virtual ServerItServiceBase SetConfig(ActionConfigServerItBase cfg)
        {
            bs = cfg;

            return this;
        }

        public abstract void InjectData();

        internal Rennetix.ServerItExchange.Scheduler.Service.DataPublicationFacade DataPublication { get; private set; }

        /// <summary>
        /// Records are handed over unfiltered, and the facade's result is returned as is.
        /// </summary>
        protected bool SendDataToServerIt(List<Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef> records, ActionConfigServiceServerItBase actionConfig)
        {
            return this.DataPublication.Publish(records, actionConfig);
        }

        /// <summary>
        /// The client is created once and reused until ReleaseDCSItf; connection failures are
        /// logged and yield null instead of throwing.
        /// </summary>
        protected IConcWCFService GetDCSItf(string siteId)
        {
            IConcWCFService dmservice = null;

            // While a client is cached, the siteId of later calls is not used; the cached client
            // keeps the address it was built with.
            if (this.m_dcsClient == null)
            {
                this.m_dcsClient = new ConcWCFClientTCP(siteId);
            }

            if (this.m_dcsClient != null)
            {
                try
                {
                    // The as cast leaves dmservice null when InitService returns something that is
                    // not an IConcWCFService.
                    dmservice = this.m_dcsClient.InitService() as IConcWCFService;
                }
                catch (ConcCommException ex)
                {
                    // Communication failures are caught first and logged with the full exception;
                    // any other exception logs only its message.
                    m_log.Error(string.Format("DCS is not available at address {0}", siteId), ex);
                }
                catch (System.Exception ex)
                {
                    m_log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to GetDCSItf(). siteId:{1}, Exception: {0}", ex.Message, siteId);
                }
            }

            // A null return leaves the client cached, because ReleaseDCSItf does nothing for a
            // null handle; the next GetDCSItf retries with that same client.
            return dmservice;
        }

        /// <summary>
        /// Disposes the client only when a service handle was obtained, so the next GetDCSItf
        /// builds a fresh client.
        /// </summary>
        protected void ReleaseDCSItf(IConcWCFService dcsItf)
        {
            if (dcsItf != null)
            {
                // The service is released before its client is disposed, and clearing the field
                // forces GetDCSItf to build a new client.
                ConcWCFClientBase.ReleaseService(dcsItf);
                this.m_dcsClient.Dispose();
                this.m_dcsClient = null;
            }
        }

        protected ICmdResult ReadDeviceWithParam(IConcWCFService dcsService, string deviceId, Type serviceType, object param)
        {
            // Uses the forced read with the caller's parameter; Type.ToString yields the full type
            // name, which serves as the service name.
            return this.ReadService(dcsService, deviceId, serviceType.ToString(), dcs => dcs.ReadServiceForced(deviceId, serviceType.ToString(), param));
        }

        /// <summary>
        /// A null or 1 load number uses a plain history parameter; any other load number sends a
        /// load-specific parameter.
        /// </summary>
        protected ICmdResult ReadDeviceFromTimeStamp(IConcWCFService dcsService, string deviceId, Type serviceType, DateTime? from, int? loadNumber = null)
        {
            ICmdResult result = null;

            // Starts as the boxed start time, so with a null start and load number null or 1 it
            // stays null.
            object histoParam = from;

            // With loadNumber null the label ends in a space, for example "Ns.Svc ".
            string label = string.Format("{0} {1}", serviceType, loadNumber);
            // With no start time and load number null or 1, the raw null start date is passed to
            // the service unchanged.
            if (loadNumber is null or 1)
            {
                if (from != null)
                {
                    var histoParam1 = new CHistoryParam();
                    // Starting one minute after the previous sample keeps the last
                    // already-published sample from being read again.
                    histoParam1.StartDateTime = from.Value.AddMinutes(1);
                    histoParam1.EndDateTime = DateTime.Now;
                    histoParam = histoParam1;
                }
            }
            else
            {
                var histoParam1 = new CHistoryLoadParam();
                // A missing start date becomes DateTime.MinValue, which requests the whole range;
                // with load number 2 and a start of 10:00, the read starts at 10:01.
                histoParam1.StartDateTime = from != null ? from.Value.AddMinutes(1) : DateTime.MinValue;
                histoParam1.EndDateTime = DateTime.Now;
                // Safe because this branch is reached only when loadNumber is neither null nor 1.
                histoParam1.LoadNumber = loadNumber.Value;
                histoParam = histoParam1;
            }
            // histoParam is null here only when there was no start time in the first branch; the
            // log then shows an empty start date.
            string startDateTimeString = (histoParam != null) ? (histoParam as CHistoryParam).StartDateTime.ToString() : string.Empty;
            s_loggerDcsReadService.DebugFormat("ReadDeviceFromTimeStamp {0} StartDate {1}", label, startDateTimeString);

            // The label is passed so the timing line shows the load number.
            result = ReadService(dcsService, deviceId, serviceType.ToString(), dcs => dcs.ReadServiceForced(deviceId, serviceType.ToString(), histoParam), label);

            // A null result or a value that is not a history falls to the error branch, so a
            // successful read of the wrong type is also logged as an error.
            var history = result?.Value as IHistory;
            if (history != null)
            {
                s_loggerDcsReadService.DebugFormat("ReadDeviceFromTimeStamp {0} StartDate {1} Count {2} First {3} Last {4} ", 
                    label, startDateTimeString, 
                    history.History.Count, 
                     history.History.FirstOrDefault().MaybeValue(item => item.HistoryDateTime.Value), 
                     history.History.LastOrDefault().MaybeValue(item => item.HistoryDateTime.Value));
            }
            else
            {
                // ErrorInfo is null-guarded because the private ReadService returns null on a null
                // service or an exception.
                s_loggerDcsReadService.ErrorFormat("ReadDeviceFromTimeStamp Unable to read the service {0}. Error : {1} ", label, result?.ErrorInfo);
            }

            return result;
        }

        protected ICmdResult ReadDeviceFromTimeStamp(IConcWCFService dcsService, string deviceId, Type serviceType, DateTime? from, string identifier)
        {
            var result = default(ICmdResult);

            object histoParam = null;
            string startDateTimeString = string.Empty;

            string label = string.Format("{0} {1}", serviceType, identifier);
            // Without an identifier nothing is read and null is returned.
            if (!String.IsNullOrEmpty(identifier))
            {
                var myHystoParam = new CHistoryParamIdentifier(identifier);
                // Unlike the load-number overload, the start time is used as given, without the
                // one-minute offset; a null start becomes DateTime.MinValue.
                myHystoParam.StartDateTime = ((from != null) && (from != null)) ? from.Value : DateTime.MinValue;
                myHystoParam.EndDateTime = DateTime.Now;
                histoParam = myHystoParam;
            }

            if (histoParam != null)
            {
                startDateTimeString = (histoParam as CHistoryParam).StartDateTime.ToString();
                s_loggerDcsReadService.DebugFormat("ReadDeviceFromTimeStamp {0} StartDate {1}", label, startDateTimeString);

                // Reached only with a non-empty identifier, so the returned result is null
                // whenever no identifier was given.
                result = ReadService(dcsService, deviceId, serviceType.ToString(), dcs => dcs.ReadServiceForced(deviceId, serviceType.ToString(), histoParam), label);
            }
            if (result != null)
            {
                // A value that is not a history is not logged here; only ReadService's own line
                // records the call.
                var history = result.Value as IHistory;

                if (history != null)
                {
                    s_loggerDcsReadService.DebugFormat("ReadDeviceFromTimeStamp {0} StartDate {1} Count {2} First {3} Last {4} ", 
                        label, startDateTimeString, 
                        history.History.Count, 
                        history.History.FirstOrDefault().MaybeValue(item => item.HistoryDateTime.Value), 
                        history.History.LastOrDefault().MaybeValue(item => item.HistoryDateTime.Value));
                }
            }

            return result;
        }

        protected ICmdResult ReadService(IConcWCFService dcsService, string deviceId, Type serviceType, int? loadNumber = null)
        {
            var result = default(ICmdResult);

            string label = string.Format("{0} {1}", serviceType, loadNumber);

            // Load number 1 is read the same way as no load number, without a load parameter.
            if (loadNumber is null or 1)
            {
                // Plain read with no parameter and no label, so the timing line shows only the
                // type name.
                result = ReadService(dcsService, deviceId, serviceType.ToString(), dcs => dcs.ReadService(deviceId, serviceType.ToString(), null));
            }
            else
            {
                var param = new Rennetix.Services.CLoadNumberParam();
                param.LoadNumber = loadNumber.Value;

                // The label is passed only in this branch, so the log tells the load numbers
                // apart.
                result = ReadService(dcsService, deviceId, serviceType.ToString(), dcs => dcs.ReadService(deviceId, serviceType.ToString(), param), label);
            }
            return result;
        }

        protected ICmdResult ReadService(IConcWCFService dcsService, string deviceId, string serviceName, int? loadNumber = null)
        {
            var result = default(ICmdResult);

            string label = string.Format("{0} {1}", serviceName, loadNumber);
            // Unlike the Type overload, any load number, including 1, is sent as a load parameter
            // here.
            if (!loadNumber.HasValue)
            {
                // No label is passed, so the timing line uses serviceName.
                result = this.ReadService(dcsService, deviceId, serviceName, dcs => dcs.ReadService(deviceId, serviceName, null));
            }
            else
            {
                var param = new Rennetix.Services.CLoadNumberParam();
                param.LoadNumber = loadNumber.Value;
                result = ReadService(dcsService, deviceId, serviceName, dcs => dcs.ReadService(deviceId, serviceName, param), label);
            }
            return result;
        }

        /// <summary>
        /// Every read goes through this method: it times the call, logs success at Info and failure
        /// at Error, and never throws; on a null service or an exception it returns null.
        /// </summary>
        private ICmdResult ReadService(IConcWCFService dcsService, string deviceId, string serviceTypeName, Func<IConcWCFService, ICmdResult> readFunction, string serviceLabel = null)
        {
            // Stays 0 when dcsService is null; otherwise Watch sets it even if the read throws.
            var timeSpan = default(long);

            var result = default(ICmdResult);

            // Taken before the call, so the logged time marks when the read started.
            var timeStamp = DateTime.Now;
            // Built lazily so the elapsed time filled in by Watch is included when the line is
            // logged.
            var loggingData = new Func<string>(() => string.Format("{0}|{1}|{2,-40}|{3,-10}", timeStamp, deviceId, serviceLabel ?? serviceTypeName, timeSpan));

            // With a null service nothing is read or logged and null is returned.
            if (dcsService != null)
            {
                try
                {
                    result = Watch(ref timeSpan, () => readFunction.Invoke(dcsService));

                    // A null result and an unsuccessful one both go to the error branch; ToString
                    // gives an empty detail for null and the error code and info otherwise.
                    if ((result != null) && result.Success)
                    {
                        if (s_loggerDcsReadService.IsInfoEnabled)
                        {
                            s_loggerDcsReadService.Info(string.Format("{0}|{1,-10}|", loggingData(), result.Value));
                        }
                    }
                    else
                    {
                        s_loggerDcsReadService.ErrorFormat("{0}|{1,-10}|{2}", loggingData(), string.Empty, ToString(result));
                    }
                }
                catch (System.Exception ex)
                {
                    // result is not assigned when the call throws, so null is returned after the
                    // message is logged.
                    s_loggerDcsReadService.ErrorFormat("{0}|{1,-10}|{2}", loggingData(), string.Empty, ex.Message);
                }
            }
            return (result);
        }

        /// <summary>
        /// The elapsed time is recorded in finally, so it is set even when the call throws.
        /// </summary>
        private static T Watch<T>(ref long timeSpan, Func<T> functionToWatch)
        {
            // Started just before the call so the measure covers only the read.
            var watcher = Stopwatch.StartNew();
            var result = default(T);
            try
            {
                result = functionToWatch.Invoke();
            }
            finally
            {
                watcher.Stop();
                // Whole milliseconds are kept; a read under one millisecond logs 0.
                timeSpan = watcher.ElapsedMilliseconds;
            }

            return result;
        }

        private static string ToString(ICmdResult cmdResult)
        {
            var result = string.Empty;

            if (cmdResult != null)
            {
                // Fixed field widths keep the error columns aligned in the log.
                result = string.Format("ErrorCode={0,-10}::ErrorInfo={1,-20}", cmdResult.ErrorCode, cmdResult.ErrorInfo);
            }

            return result;
        }
    }
}
