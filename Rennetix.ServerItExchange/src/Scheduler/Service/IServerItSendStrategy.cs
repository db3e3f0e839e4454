/*
 * Turns a command result for one configuration element into a DataRecordByRef, given whether it
 * was already sent; SetConfig returns a strategy instance.
 */
using Rennetix.ServerItExchange;
using Rennetix.Services;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange.Scheduler.Service
{
    public interface IServerItSendStrategy 
    {
        DataRecordByRef FormatDataAndSendToServerIt(ICmdResult result, IServerItConfElt serverItConfElt, bool hasBeenSentSuccessfuly);
        IServerItSendStrategy SetConfig(ActionConfigServerItBase cfg);
    }
}
