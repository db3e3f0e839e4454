using System.Collections.Generic;
using System.ServiceModel;
using Extensions;
using Rennetix.Base.Model;
using Rennetix.ConfigBothSidesItf.BrowseElt;
using Rennetix.ConfigBothSidesItf.CfgElt;

namespace Rennetix.ConfigBothSidesItf
{
    /// <summary>
    /// Contract of the Config service. Requests and results travel with NetDataContract, which
    /// writes each object's CLR type, so the request subclasses, the site/device models and the
    /// driver/protocol configurations inside a device cross without being listed as known types.
    /// </summary>
    [ServiceContract]
    public interface IConfig
    {
        [OperationContract]
        [NetDataContract]
        bool AddCfgElt(CfgEltBase elt);

        [OperationContract]
        [NetDataContract]
        List<ModelBase> BrowseElt(BrowseEltBase elt);
    }
}
