/*
 * Each operation passes its request and a new result to Call, and the visitor methods receive that
 * result as param. A connect records the client, with its host address, in the shared client list
 * only when the result already reports success. A disconnect removes entries by session.
 */
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.RemoteReading.Contract;
using Ixvetia.RemoteReading.Message;
using System.ServiceModel;

namespace Ixvetia.RemoteReading.Service
{
    /// <summary>
    /// Connects a client (the security manager gives it its session) and disconnects it.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class AuthentificationService : Service, IAuthentification, IAuthentificationRequestVisitor
    {
        public ResultConnect Connect(RequestConnect request)
        {
            return Call(request, new ResultConnect());
        }

        public ResultDisconnect Disconnect(RequestDisconnect request)
        {
            return Call(request, new ResultDisconnect());
        }

        object IAuthentificationRequestVisitor.VisitRequestConnect(RequestConnect request, object param)
        {
            var result = (ResultConnect)param;
            if (result.Result.Success)
            {
                Clients.Add(new Client(request.Client) { ClientAddress = request.ClientAddress });
                result.Client = request.Client;
            }
            return result;
        }

        object IAuthentificationRequestVisitor.VisitRequestDisconnect(RequestDisconnect request, object param)
        {
            var result = (ResultDisconnect)param;
            // Entries are matched by SessionID alone. The result goes back as received, so an
            // unknown session is not reported as an error here.
            Clients.Remove(client => client.SessionID == request.Client.SessionID);
            return result;
        }
    }
}
