/*
 * Serializable event-curve value that adds no members to its base class and the EN50160 curve
 * interface.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEN50160EventCurves : CEventCurves
                                     , IEN50160EventCurves
    {
        public CEN50160EventCurves()
        { }
    }
}
