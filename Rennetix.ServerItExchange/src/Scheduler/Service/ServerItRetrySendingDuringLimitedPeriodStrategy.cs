/*
 * Send strategy that reports every failed read as a bad-quality record. Otherwise it sends the
 * value when it changed or when the previous exchange went wrong. It relies on the injected change
 * detector to update the element's alarm state before the good record is built. It also maintains
 * LastDataHadGoodQuality on the element, so the next call knows whether to resend.
 */
using System;
using System.ServiceModel;
using log4net;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.ServerItExchange.Scheduler.Service;
using Rennetix.Services;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange.Scheduler.Service
{
    /// <summary>
    /// Behavior corresponding to :
    ///  - When value refers to an alarm, we send TRUE or FALSE values if available and if succeed
    /// </summary>
    public class ServerItRetrySendingDuringLimitedPeriodStrategy
        : AbstractServerItSendStrategy
    {

        public ServerItRetrySendingDuringLimitedPeriodStrategy(IServerItChangeDetectionStrategy changeDetectionStrategy)
            : base(changeDetectionStrategy)
        {
        }

        override public DataRecordByRef FormatDataAndSendToServerIt(ICmdResult result, IServerItConfElt serverItConfElt, bool hasBeenSentSuccessfuly)
        {
            DataRecordByRef dataRecord = null;
            IServerItConfElt currentData = serverItConfElt;

            // A bad record is produced on every failed read here, not only on the first one after
            // good data.
            if (!ValueHasBeenReadSuccessfuly(result))
            {
                Logger.InfoFormat("DCS value not read successfuly for {0}. We sent the last value to ServerIt with a bad quality. ActionType: {1}",
                    serverItConfElt.ServerITReference, Config.ActionType);
                dataRecord = CreateBadQualityData(serverItConfElt, result);
                currentData.LastDataHadGoodQuality = false;
            }
            else
            {
                if (ChangeDetection.HasChanged(serverItConfElt, result.Value))
                {
                    dataRecord = BuildGoodDataRecordByRef(serverItConfElt, result);
                }
                else
                {
                    // The condition reduces to "not sent or last data bad", so an unchanged value
                    // is resent after a failed transmission or after a bad-quality record.
                    if (!hasBeenSentSuccessfuly
                        || (hasBeenSentSuccessfuly 
                            && !currentData.LastDataHadGoodQuality))
                    {
                        Logger.InfoFormat("{1} {0} not changed but we need to send this {1} info because of previous problem of communication. ActionType: {2}",
                            serverItConfElt.ServerITReference, serverItConfElt.FriendlyName, Config.ActionType);
                        dataRecord = BuildGoodDataRecordByRef(serverItConfElt, result);
                    }
                    else
                    {
                        Logger.InfoFormat("Nothing relevant to send to ServerIT for: {0}. ActionType: {1}",
                         serverItConfElt.ServerITReference, Config.ActionType);
                    }
                }
                // This is set only after the checks above, so those checks saw the quality left by
                // the previous call.
                currentData.LastDataHadGoodQuality = true;
            }            
            return dataRecord;
        }

        protected override ILog GetLogger()
        {
             return LogManager.GetLogger(typeof (ServerItRetrySendingUntilSentStrategy));
        }

        /// <summary>
        /// Returns true when the element's StartTime has never been set, that is, when it equals
        /// DateTime.MinValue.
        /// </summary>
        public bool IsPeriodStart(IServerItConfElt period)
        {
            return (((period as IServerItConfEltPeriodical).StartTime == DateTime.MinValue) ? true : false);
        }
    }
}
