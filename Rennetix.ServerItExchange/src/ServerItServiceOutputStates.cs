/*
 * Reads a device's output states from the DCS and sends one boolean record per configuration
 * element, taken from the element's 1-based Index into the returned state list. InjectData
 * collects records while the DCS interface is open, releases it in a finally block, and sends only
 * when at least one record exists. ExtractIndexes always builds a record. It first fills
 * destination, reference, time, quality and reason from the command result, then overrides time,
 * quality and value once the state can be read.
 */
using log4net;
using log4net.Core;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using Rennetix.Services.States;
using System;
using System.Collections.Generic;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    public class ServerItServiceOutputStates : ServerItServiceBase
    {
        private static ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceOutputStates));

        public override void InjectData()
        {
            ActionConfigServiceServerItBase action = Config as ActionConfigServiceServerItBase;
            IConcWCFService concentratorDCSItf = null;
            
            if (action != null)
            {
                List<DataRecordByRef> dataToSend = new List<DataRecordByRef>();
                try
                {
                    concentratorDCSItf = GetDCSItf(action.DcsIpAddress);

                    // retrieve all data to send in treatBehavior field
                    foreach (IServerItConfElt serverItConfElt in action.ConfEltList)
                    {
                        DataRecordByRef dataRecord = GetData(concentratorDCSItf, action.DeviceId, serverItConfElt);
                        if (dataRecord != null)
                        {
                            dataToSend.Add(dataRecord);
                        }
                        else
                        {
                            s_logger.WarnFormat("No device state on item: {0}", serverItConfElt.Param.ToString());
                        }
                    }
                }
                finally
                {
                    ReleaseDCSItf(concentratorDCSItf);
                }

                // send datarecord to server it
                if (dataToSend.Count != 0)
                {
                    SendDataToServerIt(dataToSend, action);
                }
                else
                {
                    s_logger.WarnFormat("No device state to send To ServerIT",  new object[]{});
                }
            }
        }

        private DataRecordByRef GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item)
        {
            ICmdResult result = ReadService(dcsService, deviceID, item.ServiceType);
            return ExtractIndexes(result, item, deviceID);
        }

        /// <summary>
        /// With 3 states and Index 2, the record takes States[1].CurrentState with Good quality and
        /// the device's LastUpdateDate. Index 0 or 4 leaves BoolValue unset and marks the record
        /// Bad.
        /// </summary>
        private DataRecordByRef ExtractIndexes(ICmdResult result, IServerItConfElt item, string deviceID)
        {
            DataRecordByRef record = new DataRecordByRef();
            var outputStatesService = result?.Value as IOutputStates;
            bool success = result.MaybeValue(res => res.Success);

            // Falls back to the local current time when the result is not usable, so every record
            // carries a date.
            record.LocalDateTime = Toolbox.IsValueOk(result) ? result.Value.LastUpdateDate : System.DateTime.Now;

            record.Destination = (byte)(int)item.TreatBehavior;
            record.Reference = item.ServerITReference;
            // Initial quality taken from the result alone; the branches below override it once the
            // state list has been checked.
            record.Quality = Toolbox.GetQuality(result);
            record.Reason = Toolbox.BuildDataRecordReason(result);

            if (outputStatesService != null && outputStatesService.States != null && Toolbox.IsValueOk(result))
            {
                if (outputStatesService.States.Count >= item.Index && item.Index > 0)
                {                    
                    IOutputState outputState = outputStatesService.States[item.Index - 1];
                    record.LocalDateTime = outputStatesService.LastUpdateDate; // use the time given by the device
                    record.Quality = (byte)DataRecordQuality.Good;
                    record.BoolValue = outputState.CurrentState;
                    s_logger.WarnFormat("State {0} for device {1} is at {2}", item.Index.ToString(), deviceID, (record.BoolValue).ToString());
                }
                else
                {
                    // The result was usable but the index is out of range, so the record is Bad
                    // even if GetQuality rated the result good.
                    record.Quality = (byte)DataRecordQuality.Bad;
                    s_logger.ErrorFormat("This StateID {0} doesn't manage by this device. Service={1}, DeviceID={2}", item.Index.ToString(), item.ServiceTypeName, deviceID);
                }
            }
            else
            {
                // The success flag computed above is logged here, since result can be null at
                // this point.
                s_logger.ErrorFormat("statesList is empty. DCS Result success:{0},Device communication problem or this StateID {1} isn't managed by this device. Service={2}, DeviceID={3}", success, item.Index.ToString(), item.ServiceTypeName, deviceID);
            }
            return record;
        }
    }
}
