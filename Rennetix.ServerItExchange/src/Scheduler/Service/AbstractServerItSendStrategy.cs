/*
 * Shared base for send strategies that turn one device read result into an optional record for
 * ServerIT. Derived classes implement FormatDataAndSendToServerIt and build their records with the
 * two helpers here, which copy the alarm state stored on the configuration element. The
 * good-quality helper asks the injected change detector for the timestamp, while the bad-quality
 * one uses the current time. SetConfig must run before Config is read, since it stores the
 * configuration and also hands it to the detector.
 */
using log4net;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using System;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange.Scheduler.Service
{
    /// <summary>
    /// Base class of strategies detecting and sending value to server.
    /// </summary>
    public abstract class AbstractServerItSendStrategy
        : IServerItSendStrategy
    {
        protected ILog m_Logger;
        protected ActionConfigServerItBase m_Config;
        protected IServerItChangeDetectionStrategy m_ChangeDetectionStrategy;

        /// <summary>
        /// Called by Logger until it returns a non-null logger, which is then cached in m_Logger.
        /// </summary>
        protected abstract ILog GetLogger();

        /// <summary>
        /// Build the data record to send to ServerIT from the Dcs device value.
        /// </summary>
        /// <param name="result">The Dcs result that had been readen.</param>
        /// <param name="serverItConfElt">The configuration element of the value.</param>
        /// <param name="hasBeenSentSuccessfuly">Whether the previous sending succeeded.</param>
        public abstract DataRecordByRef FormatDataAndSendToServerIt(ICmdResult result, IServerItConfElt serverItConfElt, bool hasBeenSentSuccessfuly);

        protected ILog Logger
        {
			get
			{
				if (m_Logger == null)
					m_Logger = GetLogger();
				return m_Logger;
			}
        }

        /// <summary>
        /// Throws until SetConfig has run, so derived code that logs Config.ActionType fails fast
        /// when calls come out of order.
        /// </summary>
        protected ActionConfigServerItBase Config
        {
            get
            {
                if (m_Config == null)
                {
                    throw new InvalidOperationException(
                         "ActionConfig has not been initialized. Call SetConfig with the appropriate ActionConfigServerItBase before calling this property.");
                }
                return m_Config;
            }
        }

        /// <summary>
        /// The shown code sets the strategy only in the constructor, so this throws when the
        /// constructor was given null.
        /// </summary>
        protected IServerItChangeDetectionStrategy ChangeDetection
        {
            get
            {
                if (m_ChangeDetectionStrategy == null)
                {
                    throw new InvalidOperationException(
                         "Change detection strategy has not been initialized. Call SetChangeDetectionStrategy with the appropriate strategy before calling this property.");
                }
                return m_ChangeDetectionStrategy;
            }
        }

        /// <summary>
        /// Initialize the instance.
        /// </summary>
        /// <param name="strategy">The strategy used to detect change.</param>
        public AbstractServerItSendStrategy(IServerItChangeDetectionStrategy strategy)
        {
            m_ChangeDetectionStrategy = strategy;
        }

        /// <summary>
        /// Forwards the configuration to the change detector and returns this instance, so the call
        /// can be chained right after construction.
        /// </summary>
        public IServerItSendStrategy SetConfig(ActionConfigServerItBase cfg)
        {
            m_Config = cfg;
            ChangeDetection.SetConfig(cfg);
            return this;
        }

        /// <summary>
        /// A read is usable only when the result exists, carries a value and reports success; a
        /// null result yields false rather than throwing.
        /// </summary>
        protected bool ValueHasBeenReadSuccessfuly(ICmdResult result)
        {
            return result != null
                   && result.Value != null
                   && result.Success;
        }

        /// <summary>
        /// BoolValue comes from IsAlarmActive, which the alarm change detector updates inside
        /// HasChanged, so callers run HasChanged before building the record.
        /// </summary>
        protected DataRecordByRef BuildGoodDataRecordByRef(IServerItConfElt item, ICmdResult result)
        {
            var alarmsItem = item as IServerItConfEltAlarms;
            var data = new DataRecordByRef();
            data.Destination = (byte)item.TreatBehavior;
            data.Reference = item.ServerITReference;
            data.LocalDateTime = ChangeDetection.ChangeTimeStamp(item, result.Value);
            data.BoolValue = alarmsItem.IsAlarmActive;
            data.Quality = (byte)DataRecordQuality.Good;
            data.Reason = Toolbox.BuildDataRecordReason(result);

            Logger.InfoFormat("Create of Good quality data for the ServerIT reference: {0}", data.Reference);
            return data;
        }

        /// <summary>
        /// Keeps the last known alarm state but stamps the current local time and marks the record
        /// Bad; virtual so a derived strategy can reshape it.
        /// </summary>
        protected virtual DataRecordByRef CreateBadQualityData(IServerItConfElt serverItConfElt, ICmdResult result)
        {
            var alarmsItem = serverItConfElt as IServerItConfEltAlarms;
            var lprTagRec = new DataRecordByRef();
            lprTagRec.Destination = (byte)serverItConfElt.TreatBehavior;
            lprTagRec.Reference = serverItConfElt.ServerITReference;
            lprTagRec.LocalDateTime = DateTime.Now;
            lprTagRec.BoolValue = alarmsItem.IsAlarmActive;
            lprTagRec.Quality = (byte)DataRecordQuality.Bad;
            lprTagRec.Reason = Toolbox.BuildDataRecordReason(result);

            Logger.InfoFormat("Create of Badquality data for the ServerIT reference: {0} with value: {1}",
                lprTagRec.Reference, lprTagRec.BoolValue);
            return lprTagRec;
        }
    }
}
