/*
 * Power-on event carrying only the nullable Duration inherited from CEvent.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CPowerOnEvent : CEvent
    {
        #region constructeur
        public CPowerOnEvent()
        {

        }
        #endregion
    }
}
