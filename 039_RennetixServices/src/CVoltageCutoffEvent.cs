/*
 * Voltage cutoff event that adds nothing to CEvent beyond its nullable Duration.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CVoltageCutoffEvent : CEvent
    {
        #region Constructeur
        public CVoltageCutoffEvent()
        {

        }
        #endregion
    }
}
