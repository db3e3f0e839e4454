/*
 * Data contract subtype that adds nothing to the output alarm section.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentOutputAlarmsA60 : CSectionContentOutputAlarms
    {
        public CSectionContentOutputAlarmsA60()
        {
        }
    }
}
