/*
 * Swell variant of the voltage event, with every member and default inherited from
 * CVoltageSagSwellEvent.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CVoltageSwellEvent : CVoltageSagSwellEvent
    {
        #region constucteur

        public CVoltageSwellEvent()
            : base()
        {

        }
        #endregion
    }
}
