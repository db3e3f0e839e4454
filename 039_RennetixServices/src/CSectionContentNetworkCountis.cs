/*
 * Network section type that adds only the DataContract attribute to CSectionContentNetwork.
 */
namespace Rennetix.Services
{
    using System.Runtime.Serialization;

    [DataContract]
    public class CSectionContentNetworkCountis : CSectionContentNetwork
    {
    }
}
