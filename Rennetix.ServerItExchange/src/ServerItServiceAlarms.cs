/*
 * Polls the DCS for one device's alarms and forwards whatever came back to ServerIT in a single
 * batch, with at most one record per configuration element. InjectData opens the DCS interface and
 * calls the overridable GetData for each element of the action's ConfEltList. It releases the
 * interface in a finally block before any send is attempted. Derived classes in this document
 * replace GetData to change how each element is read. The HasBeenSentSuccessfuly flag on the
 * action config is passed into every GetData call and is rewritten after the send, so one run's
 * send outcome becomes the next run's input.
 */
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ServerItExchange.Scheduler.Service;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ServerItServiceAlarms
    //===============================================================================================================
    public class ServerItServiceAlarms : ServerItServiceReadAndSend
    {
        private static log4net.ILog s_logger = log4net.LogManager.GetLogger(typeof(ServerItServiceAlarms));

        //===============================================================================================================
        //                          InjectData
        //===============================================================================================================
        /// <summary>
        /// Communicate with the DCS and request device alarms. 
        /// Data are formatted as DataRecordByRef and then sended to serverit.
        /// </summary>
        /// <returns></returns>
        public override void InjectData()
        {
            // A Config that is not an ActionConfigServiceServerItBase turns the whole run into a
            // no-op, with nothing logged.
            ActionConfigServiceServerItBase cfg = Config as ActionConfigServiceServerItBase;
            if (cfg != null)
            {
                IConcWCFService dcsService = null;
                var listAlarms = new List<DataRecordByRef>();
                try
                {
                    //Recuperation de l'interface pour acceder au concentrateur
                    dcsService = GetDCSItf(cfg.DcsIpAddress);
                    //recuperation des alarm to be sent to serverit
                    foreach (IServerItConfElt item in cfg.ConfEltList)
                    {
                        // A null return counts as nothing to send for this element; it is only
                        // logged and the loop goes on to the next element.
                        DataRecordByRef alarms = GetData(dcsService, cfg.DeviceId, item, cfg.HasBeenSentSuccessfuly);


                        if (alarms != null)
                        {
                            listAlarms.Add(alarms);
                        }
                        else
                        {
                            if (item.Param != null)
                            {
                                s_logger.WarnFormat("No changes for the device alarms on item: {0} for device id: {1}", item.Param.ToString(), cfg.DeviceId);
                            }
                            else
                            {
                                s_logger.WarnFormat("No changes for the device alarms for device id: {0}", cfg.DeviceId);
                            }
                        }
                    }
                }
                finally
                {
                    //Deconnexion de l'interface du concentrateur
                    ReleaseDCSItf(dcsService);
                }
                // The interface has already been released here, and because the try has no catch,
                // a read exception skips the send and propagates out of InjectData.
                if (listAlarms.Count != 0)
                {
                    try
                    {
                        s_logger.InfoFormat("Try to send alarm value to ServerIT for {0}. ActionType: {1}", listAlarms.ToString(), cfg.ActionType);
                        // A send that throws is caught below and stored as false; when the list is
                        // empty the flag is not touched and keeps its value from the previous run.
                        cfg.HasBeenSentSuccessfuly = SendDataToServerIt(listAlarms, cfg);
                    }
                    catch (Exception e)
                    {
                        cfg.HasBeenSentSuccessfuly = false;
                        s_logger.ErrorFormat("Exception in the SendDataToServerIt for device: {0}. Exception: {1}", cfg.DeviceId, e.Message);
                    }
                }
                else
                {
                    s_logger.WarnFormat("No new alarms info to send To ServerIT for Device id: {0}. ActionType: {1}", cfg.DeviceId, cfg.ActionType);
                }
            }
        }
    }
}
