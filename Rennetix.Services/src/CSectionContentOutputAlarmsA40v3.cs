/*
 * Data contract subtype that reuses the output alarm section as it stands.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentOutputAlarmsA40v3 : CSectionContentOutputAlarms
    {
        public CSectionContentOutputAlarmsA40v3()
        {
        }
    }
}
