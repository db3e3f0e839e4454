/*
 * Data contract type that takes all members and rules unchanged from CSectionContentNetworkWithVT.
 */
using System.Linq.Expressions;
using Ixvetia.Validation;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA40v2 : CSectionContentNetworkWithVT
    {
    }
}
