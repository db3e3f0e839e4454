/*
 * Empty common base for the cause-specific detail types that CAlarmData.SpecificData holds.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public abstract class CSpecificDataLogBase
    {
    }
}
