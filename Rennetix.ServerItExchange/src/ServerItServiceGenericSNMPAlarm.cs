using log4net;
using log4net.Core;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Reads an SNMP alarm service with no parameter and lets the send strategy format the record.
    /// </summary>
    public class ServerItServiceGenericSNMPAlarm : ServerItServiceAlarms
    {
        private static ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceGenericSNMPAlarm));

        protected override DataRecordByRef GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item, bool hasBeenSentSuccessfuly)
        {
            s_logger.DebugFormat("ReadService::Device={0}::Service={1}", deviceID, item.ServiceType);

            // A null parameter is passed on purpose, since this service reads without extra
            // arguments.
            ICmdResult result = ReadDeviceWithParam(dcsService, deviceID, item.ServiceType, null);
            return SendStrategy.FormatDataAndSendToServerIt(result, item, hasBeenSentSuccessfuly);
        }
    }
}
