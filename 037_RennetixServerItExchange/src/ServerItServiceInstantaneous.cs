using log4net;
using log4net.Core;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Protocol;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using Rennetix.Services.Alarm;
using System.Collections.Generic;
using System.ServiceModel;
using Fenvovio.ServerIT.Services.InputFacade;
using static Rennetix.ScheduleWCFSidesItf.ActionConfigServiceScheduled;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Uses the instantaneous action configuration; any other config type makes the run do nothing.
    /// </summary>
    public class ServerItServiceInstantaneous : ServerItServiceBase
    {
        /// <summary>
        /// 'new' hides the base Logger, so this class logs under its own type name.
        /// </summary>
        public new static ILog Logger { get; } = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public override void InjectData()
        {
            ActionConfigServiceServerItInstantaneous action = Config as ActionConfigServiceServerItInstantaneous;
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
                            dataToSend.Add(dataRecord);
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
            }
        }
    }
}
