/*
 * Network section content that adds nothing beyond CSectionContentNetworkWithVT; its constructor
 * body is empty.
 */
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA40v2 : CSectionContentNetworkWithVT
    {
        public CSectionContentNetworkA40v2()
        {
        }
    }
}
