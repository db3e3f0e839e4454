/*
 * Marker event type for power-on, carrying nothing beyond what CEvent holds.
 */
using System.Xml.Serialization;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CPowerOnEvent : CEvent
    {
        public CPowerOnEvent()
        {
        }
    }
}
