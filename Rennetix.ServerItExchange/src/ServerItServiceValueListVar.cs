using Rennetix.ConcentratorWCFSvc;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ServerItServiceValueListVar
    //===============================================================================================================
    /// <summary>
    /// Gives back a list of value for a service.
    /// </summary>
    public class ServerItServiceValueListVar : ServerItServiceBase
    {
        private static log4net.ILog s_logger = log4net.LogManager.GetLogger(typeof(ServerItServiceOutputStates));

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
                    foreach (IServerItConfElt item in cfg.ConfEltList)
                    {
                        DataRecordByRef StateValue = GetData(dcsService, cfg.DeviceId, item);
                        if (StateValue != null)
                        {
                            listStateValue.Add(StateValue);
                        }
                        else
                        {
                            s_logger.WarnFormat("No device state on item: {0}", item.Param.ToString());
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
            // This class reads by ServiceType, unlike the other services, which read by
            // ServiceTypeName.
            ICmdResult result = ReadService(dcsService, deviceID, item.ServiceType);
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

            //Cast the dcs result in IValueList 
            //This interface hold a list of state
            IValueList stateValueList = result?.Value as IValueList;
            var success = result?.Success ?? false;

            // The timestamp comes from the device only when Toolbox.IsValueOk accepts the result;
            // otherwise the current time is used.
            record.LocalDateTime = Toolbox.IsValueOk(result) ? result.Value.LastUpdateDate : DateTime.Now;
            record.Destination = (byte)item.TreatBehavior;
            record.Reference = item.ServerITReference;
            // The quality is first set from the overall result and is lowered to 0 below when the
            // value cannot be extracted.
            record.Quality = Toolbox.GetQuality(result); //Set to default value the quality of the data
            record.Reason = Toolbox.BuildDataRecordReason(result);

            if (stateValueList != null && stateValueList.ValueList != null && Toolbox.IsValueOk(result)) // A value found
            {
                // item.Index is 1-based; 0, a negative value or a value past Count takes the else
                // branch.
                if (stateValueList.ValueList.Count >= item.Index && item.Index > 0)
                {
                    //Extract this element from the list.
                    var val = stateValueList.ValueList[item.Index - 1];
                    // Out of range alarm, try to parse data
                    if (double.TryParse(val.Value, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out double dVal))
                    {
                        record.AnalogValue = dVal * item.UnitMultiplier;
                    }
                    else
                    {
                        // The bool fallback parses the list entry val.
                        if (Boolean.TryParse(val.Value, out Boolean boolVal))
                        {
                            record.BoolValue = boolVal;
                        }
                        else
                        {
                            s_logger.ErrorFormat("Unable to parse the value::Variable={0}::Service={1}::Value={2}", item.ServerITReference, item.ServiceTypeName, val.Value);
                            record.Quality = (byte)DataRecordQuality.Bad;
                        }
                    }
                }
                else // Index to extract is not managed by the service
                {
                    record.Quality = (byte)DataRecordQuality.Bad;
                    s_logger.ErrorFormat("This StateID {0} doesn't manage by this device. Service={1}, DeviceID={2}", item.Index.ToString(), item.ServiceTypeName, deviceID);
                }
            }
            else
            {
                // success is false here when result is null.
                s_logger.ErrorFormat("statesList is empty. DCS Result success:{0},Device communication problem or this StateID {1} isn't managed by this device. Service={2}, DeviceID={3}", success, item.Index.ToString(), item.ServiceTypeName, deviceID);
            }

            // A record is returned in every case, so the caller's null branch never fires for this
            // service.
            return record;
        }

        //===============================================================================================================
        //                          BuildDataRecordByRef
        //===============================================================================================================
        /// <summary>
        /// Test method.
        /// </summary>
        /// <returns></returns>
        private DataRecordByRef BuildDataRecordByRef(ServerItConfEltBasic item, CMeter val, bool succes, DateTime localDateTime)
        {
            return new DataRecordByRef();
        }
    }
}
