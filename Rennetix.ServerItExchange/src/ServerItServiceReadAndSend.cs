/*
 * Abstract base for services that read one DCS service per config item and pass the raw result to
 * a pluggable send strategy, which formats the data and sends it to ServerIt. SetSendStrategy must
 * be called before SetConfig, because SetConfig hands the config to the strategy first. Both
 * setters return the instance so the calls can be chained. GetData is the per-item step that
 * subclasses call or override.
 */
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ServerItExchange.Scheduler.Service;
using System;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ServerITServiceReadAndSend
    //===============================================================================================================
    /// <summary>
    /// Global manager for ServerIt service.
    /// </summary>
    public abstract class ServerItServiceReadAndSend : ServerItServiceBase
    {
        //===============================================================================================================
        //                          SetConfig
        //===============================================================================================================
        public override ServerItServiceBase SetConfig(ActionConfigServerItBase cfg)
        {
            // Goes through the SendStrategy getter, so calling SetConfig before SetSendStrategy
            // throws InvalidOperationException and the base config is never set.
            SendStrategy.SetConfig(cfg);

            return base.SetConfig(cfg);
        }

        /// <summary>
        /// Replaces any earlier strategy and returns this so that SetConfig can follow in the same
        /// chain.
        /// </summary>
        public ServerItServiceReadAndSend SetSendStrategy(IServerItSendStrategy strategy)
        {
            m_SendStrategy = strategy;
            return this;
        }
        //===============================================================================================================
        //                          SendStrategy
        //===============================================================================================================
        protected IServerItSendStrategy m_SendStrategy;
        protected ActionConfigServerItBase m_Config;
        protected IServerItSendStrategy SendStrategy
        {
            get
            {
                // A missing strategy is reported here, when it is first needed, and not when the
                // object is built.
                if (m_SendStrategy == null)
                    throw new InvalidOperationException("ChangeDetectionStrategy has not been initialized. Call SetChangeDetectionStrategy with the appropriate strategy before calling this property.");
                return m_SendStrategy;
            }
        }

        //===============================================================================================================
        //                          GetData
        //===============================================================================================================

        /// <summary>
        /// Communicate with the DCS and request informations needed to feed the different serverit variables. 
        /// Data are formatted as DataRecordByRef and ready to be sent to ServerIt.
        /// </summary>
        /// <returns></returns>
        protected virtual DataRecordByRef GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item, Boolean hasBeenSentSuccessfuly)
        {
            // Reads the item's service by ServiceTypeName on the device; unlike the index-based
            // readers, no index is passed here.
            ICmdResult result = ReadService(dcsService, deviceID, item.ServiceTypeName);

            // The strategy does both the formatting and the sending. The hasBeenSentSuccessfuly
            // flag is forwarded so the strategy can decide what to resend.
            return SendStrategy.FormatDataAndSendToServerIt(result, item, hasBeenSentSuccessfuly);
        }
    }
}
