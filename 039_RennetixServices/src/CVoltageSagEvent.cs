/*
 * Sag variant of the voltage event; all its data and defaults come from CVoltageSagSwellEvent.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CVoltageSagEvent : CVoltageSagSwellEvent
    {
        #region construteur
        public CVoltageSagEvent()
            : base()
        {

        }
        #endregion

    }
}
