/*
 * Declares a data-contract subclass of CRCMEvent that adds no members.
 */
using System.Runtime.Serialization;
namespace Rennetix.Services
{
    [DataContract]
    public class CRCMEventTest : CRCMEvent
    {
        public CRCMEventTest()
            :base()
        { }

        

    }



}
