using System.ServiceModel;

namespace Rennetix.ConcentratorWCFSvc
{
    /// <summary>
    /// A service reached through WCF; clients hold their channel under this type to release it.
    /// </summary>
    [ServiceContract]
    public interface IWCFService
    {
    }
}
