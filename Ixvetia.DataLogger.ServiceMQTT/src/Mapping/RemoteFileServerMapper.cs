/*
 * Copies Model.RemoteServer settings onto the energy server RemoteServer, into a new instance or
 * over an existing one; a null source yields null.
 */
using Ixvetia.EnergyServer.CEP.Core;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.EnergyServer.Model;
using System.Linq;

namespace Ixvetia.DataLogger.ServiceMQTT.Mapping
{
    internal class RemoteFileServerMapper : IMapToNew<Model.RemoteServer, RemoteServer>, 
                                            IMapToExisting<Model.RemoteServer, RemoteServer>
    {
        public RemoteServer Map(Model.RemoteServer source)
        {
            RemoteServer result = null;

            if (source != null)
            {
                result = new RemoteServer();

                Map(source, result);
            }

            return result;
        }

        public void Map(Model.RemoteServer source, RemoteServer target)
        {
            target.IsActive = source.IsActive;

            target.Credentials = source.Credentials;
            target.EndPoint = source.EndPoint;
            // Only the first folder's name is written; if the target has no folder, FirstOrDefault
            // gives null and this line throws.
            target.Folders.FirstOrDefault().Name = source.Folder;
            target.SecureCommunication = source.SecureCommunication;
            target.ServerType = source.ServerType;
            // A null UsePassive maps to false.
            target.UsePassive = source?.UsePassive ?? false;
            target.TransfertLogFile = source?.TransfertLogFile ?? false;
        }
    }
}
