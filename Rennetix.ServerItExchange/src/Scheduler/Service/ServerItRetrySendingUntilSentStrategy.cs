/*
 * Send strategy for alarm elements that emits a record only on state transitions or to repair a
 * previous failure. A failed read, or an alarm absent from the value, produces a single
 * bad-quality record and then nothing until good data returns. A present alarm is sent when the
 * change detector reports a change or when the last exchange failed. LastDataHadGoodQuality on the
 * element carries this state from one call to the next.
 */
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
    public class ServerItRetrySendingUntilSentStrategy
        : AbstractServerItSendStrategy
    {
        private static ILog s_logger = LogManager.GetLogger(typeof(ServerItRetrySendingUntilSentStrategy));

        public ServerItRetrySendingUntilSentStrategy(IServerItChangeDetectionStrategy changeDetectionStrategy)
            : base(changeDetectionStrategy)
        {
        }

        override public DataRecordByRef FormatDataAndSendToServerIt(ICmdResult result, IServerItConfElt serverItConfElt, bool hasBeenSentSuccessfuly)
        {
            DataRecordByRef dataRecord = null;

            var serverItElt = serverItConfElt as IServerItConfEltAlarms;
            if (!ValueHasBeenReadSuccessfuly(result))
            {
                // Only the good-to-bad transition is reported; repeated failed reads return null,
                // so the same bad record is not built again.
                if (serverItElt.LastDataHadGoodQuality == true)
                {
                    Logger.DebugFormat("DCS value not read successfuly for {0}. We sent the last value to ServerIt with a bad quality. ActionType: {1}",
                        serverItConfElt.ServerITReference, Config.ActionType);
                    dataRecord = CreateBadQualityData(serverItConfElt, result);
                    serverItElt.LastDataHadGoodQuality = false;
                }
                else
                {
                    Logger.DebugFormat("Nothing relevant to send to ServerIT for: {0}. ActionType: {1}",
                                         serverItConfElt.ServerITReference, Config.ActionType);
                }
            }
            else
            {
                // Exist is checked first because HasChanged overwrites the stored alarm state; an
                // absent alarm takes the else branch and leaves that state to be reset there.
                if (ChangeDetection.Exist(serverItConfElt, result.Value))
                {
                    if (ChangeDetection.HasChanged(serverItConfElt, result.Value))
                    {
                        dataRecord = BuildGoodDataRecordByRef(serverItConfElt, result);
                    }
                    else
                    {
                        // This is equivalent to "not sent or last data bad", so an unchanged value
                        // is resent after a failed transmission or right after a bad-quality
                        // period.
                        if (!hasBeenSentSuccessfuly
                            || (hasBeenSentSuccessfuly 
                                && !serverItElt.LastDataHadGoodQuality))
                        {
                            Logger.DebugFormat("{1} {0} not changed but we need to send this {1} info because of previous problem of communication. ActionType: {2}",
                                serverItConfElt.ServerITReference, serverItConfElt.FriendlyName, Config.ActionType);
                            dataRecord = BuildGoodDataRecordByRef(serverItConfElt, result);
                        }
                        else
                        {
                            Logger.DebugFormat("Nothing relevant to send to ServerIT for: {0}. ActionType: {1}",
                                     serverItConfElt.ServerITReference, Config.ActionType);
                        }
                    }
                    serverItElt.LastDataHadGoodQuality = true;
                }
                else
                {
                    // For a missing alarm, the stored state is cleared before CreateBadQualityData
                    // runs, so the bad record carries false rather than the last active state. As
                    // with a failed read, it is sent only once.
                    if (serverItElt.LastDataHadGoodQuality)
                    {
                        serverItElt.IsAlarmActive = false;
                        serverItElt.LastDataHadGoodQuality = false;
                        dataRecord = CreateBadQualityData(serverItConfElt, result);
                    }
                    else
                    {
						Logger.DebugFormat("Nothing relevant to send to ServerIT for: {0}. ActionType: {1}",
												 serverItConfElt.ServerITReference, Config.ActionType);
					}
                }
            }            
            return dataRecord;
        }

        protected override ILog GetLogger()
        {
            return LogManager.GetLogger(typeof (ServerItRetrySendingUntilSentStrategy));
        }
    }
}
