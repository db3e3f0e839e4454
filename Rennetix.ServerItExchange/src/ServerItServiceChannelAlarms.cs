/*
 * Reads one channel's alarms by passing the element's Index to the DCS as the channel number. The
 * result and the previous send outcome then go to SendStrategy, whose returned record, or null,
 * feeds the inherited InjectData loop.
 */
using log4net;
using log4net.Core;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    public class ServerItServiceChannelAlarms : ServerItServiceAlarms
    {
        private static ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceChannelAlarms));

        protected override DataRecordByRef GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item, bool hasBeenSentSuccessfuly)
        {
            CChannelNumber param = new CChannelNumber();

            param.ChannelNumber = (int)item.Index;

            ICmdResult result = ReadDeviceWithParam(dcsService, deviceID, item.ServiceType, param);
            return SendStrategy.FormatDataAndSendToServerIt(result, item, hasBeenSentSuccessfuly);
        }
    }
}
