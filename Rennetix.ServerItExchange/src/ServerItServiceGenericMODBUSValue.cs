/*
 * Reads generic Modbus values for one device, calling GetData once per configuration element while
 * the DCS interface is open and dropping null results. The interface is released in a finally
 * block, and the collected records are sent to ServerIT in one call. The send runs even when no
 * record was collected, and its result is not kept.
 */
using log4net;
using log4net.Core;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using Rennetix.Services.Input;
using System.Collections.Generic;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    public partial class ServerItServiceGenericMODBUSValue : ServerItServiceBase
    {
        private static ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceGenericMODBUSValue));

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
                        // Config.DeviceId and action.DeviceId give the same value, because action
                        // is Config cast to its concrete type.
                        DataRecordByRef dataRecord = GetData(concentratorDCSItf, Config.DeviceId, serverItConfElt);
                        if (dataRecord != null)
                            dataToSend.Add(dataRecord);
                    }
                }
                finally
                {
                    ReleaseDCSItf(concentratorDCSItf);
                }

                // send datarecord to server it
                SendDataToServerIt(dataToSend, action);
            }
        }
    }
}
