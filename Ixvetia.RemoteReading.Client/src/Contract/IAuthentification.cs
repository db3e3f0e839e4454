using System.ServiceModel;
using Extensions;
using Ixvetia.RemoteReading.Message;

namespace Ixvetia.RemoteReading.Contract
{
    /// <summary>
    /// Contract of the authentication service: a client connects to get its session and
    /// disconnects to end it. Messages travel with NetDataContract, as the other services'
    /// contracts do, so the derived transfer objects inside them cross without known-type lists.
    /// </summary>
    [ServiceContract]
    public interface IAuthentification
    {
        [OperationContract]
        [NetDataContract]
        ResultConnect Connect(RequestConnect request);

        [OperationContract]
        [NetDataContract]
        ResultDisconnect Disconnect(RequestDisconnect request);
    }
}
