/*
 * WCF web contract that returns the client access policy document as a stream at
 * /clientaccesspolicy.xml.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Ixvetia.DiscoveryService.Policies
{
    [ServiceContract]
    public interface IPolicyRetriever
    {
        [OperationContract, WebGet(UriTemplate = "/clientaccesspolicy.xml")]
        Stream GetSilverlightPolicy();
    }
}
