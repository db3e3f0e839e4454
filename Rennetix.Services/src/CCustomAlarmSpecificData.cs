/*
 * Marks a custom alarm's specific data and adds no fields.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CCustomAlarmSpecificData : CSpecificDataLogBase
    {
        public CCustomAlarmSpecificData()
        { }
    }
}
