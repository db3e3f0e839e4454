/*
 * Adds no members; it only joins CEventCurves with IEN50160EventCurves.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services.Service
{
    [DataContract]
    public class CRCMEventCurves : CEventCurves, IEN50160EventCurves
    {
       

    }
}
