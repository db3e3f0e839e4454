/*
 * Protocol-independent upload and download contract that RemoteServerManager calls.
 */
using System.Collections.Generic;

namespace Ixvetia.EnergyServer.ClientCommunication
{
    interface IRemoteServerClient
    {       
        void PutFiles(IList<string> files);
        string GetFile(string file);
    }
}
