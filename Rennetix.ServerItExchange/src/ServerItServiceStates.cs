using Rennetix.ConcentratorWCFSvc;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ServerItExchange.Scheduler.Service;
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ServerITServiceStates
    //===============================================================================================================
    /// <summary>
    /// Gère la remontée des informations de modification d'états sur Output ou Modbus  vers la ServerIt
    /// </summary>
    public class ServerItServiceStates : ServerItServiceBase
    {
        private static log4net.ILog s_logger = log4net.LogManager.GetLogger(typeof(ServerItServiceStates));

        //===============================================================================================================
        //                          InjectData
        //===============================================================================================================
        /// <summary>
        /// Communicate with the DCS and request informations needed to feed the different serverit variables. 
        /// Data are formatted as DataRecordByRef and then sended to serverit.
        /// </summary>
        /// <returns></returns>
        public override void InjectData()
        {
            ActionConfigServiceServerItBase cfg = Config as ActionConfigServiceServerItBase;
            if (cfg != null)
            {
                IConcWCFService dcsService = null;
                var listStateValue = new List<DataRecordByRef>();
                try
                {
                    //Recuperation de l'interface pour acceder au concentrateur
                    dcsService = GetDCSItf(cfg.DcsIpAddress);
                    //recuperation des outputs states
                    foreach (IServerItConfElt item in cfg.ConfEltList.ToList())
                    {
                        DataRecordByRef StateValue = GetData(dcsService, cfg.DeviceId, item);
                        if (StateValue != null)
                        {
                            listStateValue.Add(StateValue);
                        }
                        else
                        {
                            // A null record means the state was missing or not available; that
                            // item is skipped instead of being sent with a bad quality.
                            s_logger.WarnFormat("No device state on item: {0}", item?.ServiceTypeName);
                        }
                    }
                }
                finally
                {
                    //Deconnexion de l'interface du concentrateur
                    ReleaseDCSItf(dcsService);
                }
                if (listStateValue.Count != 0)
                {
                    SendDataToServerIt(listStateValue, cfg);
                }
                else
                {
                    s_logger.WarnFormat("No device state to send To ServerIT");
                }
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
        private DataRecordByRef GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item)
        {
            // The item index is passed to the read as well, narrowing the request to one state.
            ICmdResult result = ReadService(dcsService, deviceID, item.ServiceTypeName, (int)item.Index);

            return ExtractIndexes(result, item, deviceID);
        }

        //===============================================================================================================
        //                          ExtractIndexes
        //===============================================================================================================
        /// <summary>
        /// Build DataRecordByRef by extracting the value to be sent to ServerIt.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private DataRecordByRef ExtractIndexes(ICmdResult result, IServerItConfElt item, string deviceID)
        {
            DataRecordByRef record = new DataRecordByRef();

            var success = result?.Success;
            string stateId = item?.Param?.ToString();

            record.LocalDateTime = Toolbox.IsValueOk(result) ? result.Value.LastUpdateDate : DateTime.Now;
            record.Destination = (byte)item.TreatBehavior;
            record.Reference = item.ServerITReference;
            record.Quality = Toolbox.GetQuality(result); //Set to default value the quality of the data
            record.Reason = Toolbox.BuildDataRecordReason(result);

            if (Toolbox.IsValueOk(result)) // A value found
            {
                // The result may be an IStates or an IValueList; the IStates branch is tried
                // first.
                var dcsResult = result?.Value as IStates;
                //Extract the visible state name from service name
                var stateIndex = item.ServiceTypeName.Right("IInputState");
                if (dcsResult?.States != null)
                {
                    // Matches either the suffix from the service name or the configured Param.
                    var state = dcsResult.States.FirstOrDefault(s => s.StateID == stateIndex || s.StateID == stateId);
                    if (state != null && state.Available)
                    {
                        //Extract device last update date
                        record.LocalDateTime = dcsResult.LastUpdateDate;
                        //Set quality
                        record.Quality = (byte)DataRecordQuality.Good;
                        // Extract value
                        // 0 -> off
                        // 1 -> on
                        record.BoolValue = (state.StateActivity == 1) ? true : false;
                        s_logger.WarnFormat("State {0} for device {1} is at {2}", item.ServiceTypeName, deviceID, record.BoolValue.ToString());
                    }
                    else
                    {
                        // An unavailable or missing state yields null, so nothing is sent for it.
                        record = null;
                    }
                }
                else
                {
                    var valueResult = result?.Value as IValueList;
                    // The value list form looks up a service named after the same suffix; for
                    // example, suffix "2" gives "IInputFct2".
                    string inputServiceName = string.Format("IInputFct{0}", stateIndex);
                    // ValueList itself is not null-checked, so a null list throws here.
                    var service = valueResult?.ValueList.FirstOrDefault(value => value.ServiceName == inputServiceName);
                    if (service != null)
                    {
                        //Extract device last update date
                        record.LocalDateTime = service.LastUpdateDate;
                        //Set quality
                        record.Quality = (byte)DataRecordQuality.Good;
                        // Extract value
                        // 0 -> off
                        // 1 -> on
                        record.BoolValue = (service.Value == "1") ? true : false;
                    }
                    else
                    {
                        record.Quality = (byte)DataRecordQuality.Bad;
                        s_logger.ErrorFormat("This State {0} doesn't manage by this device. Service={1}, DeviceID={2}", inputServiceName, item.ServiceTypeName, deviceID);
                    }
                }

            }
            else
            {
                // The success flag is empty here when result is null.
                s_logger.ErrorFormat("statesList is empty. DCS Result success:{0},Device communication problem or this StateID {1} isn't managed by this device. Service={2}, DeviceID={3}", success, stateId, item.ServiceTypeName, deviceID);
            }

            return record; // return null if not found
        }

        //===============================================================================================================
        //                          BuildDataRecordByRef
        //===============================================================================================================
        /// <summary>
        /// Build DataRecord structure.
        /// </summary>
        /// <param name="item">Config item</param>
        /// <param name="val">Extracted value</param>
        /// <param name="succes">Operation success</param>
        /// <param name="localDateTime">Operation local date time</param>
        private DataRecordByRef BuildDataRecordByRef(ServerItConfEltBasic item, CMeter val, bool succes, DateTime localDateTime)
        {
            return new DataRecordByRef();
        }
    }
}
