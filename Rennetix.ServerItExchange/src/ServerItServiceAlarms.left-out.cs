/*
 * Collects alarm data for a device from the concentrator and pushes it to ServerIT. InjectData
 * takes the action config and opens the concentrator interface at the config's DCS address. It
 * asks GetData for one record per configured element, releases the interface, then sends all
 * gathered records in one call. The outcome is stored in the config's HasBeenSentSuccessfuly flag,
 * which the next run hands back to GetData.
 */
using log4net;
using log4net.Core;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using Rennetix.Services.Alarm;
using Rennetix.Services.Input;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    public abstract class ServerItServiceAlarms : ServerItServiceBase
    {
        public override void InjectData()
        {
            // Any other kind of config makes InjectData do nothing, not even log.
            ActionConfigServiceServerItBase action = Config as ActionConfigServiceServerItBase;
            IConcWCFService concentratorDCSItf = null;

            if (action != null)
            {
                List<DataRecordByRef> dataToSend = new List<DataRecordByRef>();
                try
                {
                    // If this call or any GetData call throws, the finally block still releases
                    // the interface, and the exception then leaves InjectData with nothing sent.
                    concentratorDCSItf = GetDCSItf(action.DcsIpAddress);

                    // retrieve all data to send in treatBehavior field
                    foreach (IServerItConfElt serverItConfElt in action.ConfEltList)
                    {
                        // The previous run's send outcome goes in with each element; a null result
                        // means the element has nothing new and is only logged.
                        var datas = GetData(concentratorDCSItf, action.DeviceId, serverItConfElt, action.HasBeenSentSuccessfuly);
                        if (datas != null)
                            dataToSend.Add(datas);
                        else
                        {
                            if (serverItConfElt.Param != null)
                            {
                                s_logger.WarnFormat("No changes for the device alarms on item: {0} for device id: {1}", serverItConfElt.Param.ToString(), action.DeviceId);
                            }
                            else
                            {
                                s_logger.WarnFormat("No changes for the device alarms for device id: {0}", action.DeviceId);
                            }
                        }
                    }
                }
                finally
                {
                    // Release happens before sending, so the concentrator interface is not held
                    // during the ServerIT call; concentratorDCSItf is still null here if GetDCSItf
                    // threw.
                    ReleaseDCSItf(concentratorDCSItf);
                }

                // send datarecord to server it
                if (dataToSend.Count != 0)
                {
                    try
                    {
                        s_logger.InfoFormat("Try to send alarm value to ServerIT for {0}. ActionType: {1}", dataToSend.ToString(),action.ActionType);
                        // The flag records whether this batch reached ServerIT; when nothing was
                        // gathered the flag keeps its earlier value.
                        action.HasBeenSentSuccessfuly = SendDataToServerIt(dataToSend, action);
                    }
                    catch (System.Exception ex)
                    {
                        // A throwing send counts as a failed send, so the next run's GetData sees
                        // false.
                        action.HasBeenSentSuccessfuly = false;
                        s_logger.ErrorFormat("Exception in the SendDataToServerIt for device: {0}. Exception: {1}", action.DeviceId, ex.Message);
                    }
                }
                else
                {
                    s_logger.WarnFormat("No new alarms info to send To ServerIT for Device id: {0}. ActionType: {1}", action.DeviceId, action.ActionType);
                }
            }
        }
    }
}
