/*
 * Data contract type that adds no members to CSectionContentNetwork.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA20v2 : CSectionContentNetwork
    {
    }
}
