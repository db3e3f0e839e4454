/*
 * Declares CRCMEventAlarm, a data-contract subtype of CRCMEvent that adds no members.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.Services.Quality;

namespace Rennetix.Services
{
    [DataContractAttribute()]
    public class CRCMEventAlarm : CRCMEvent
    {
    }
}
