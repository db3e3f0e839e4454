/*
 * Network section content that adds nothing to CSectionContentNetwork; its constructor body is
 * empty.
 */
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA20v2 : CSectionContentNetwork
    {
        public CSectionContentNetworkA20v2()
        {
        }
    }
}
