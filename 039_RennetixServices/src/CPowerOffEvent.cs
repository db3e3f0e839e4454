/*
 * Power-off event with no data of its own beyond CEvent's nullable Duration.
 */
using System.Runtime.Serialization;


namespace Rennetix.Services
{
    [DataContract]
    public class CPowerOffEvent : CEvent
    {
        #region Constructeurs
        public CPowerOffEvent()
        {

        }
        #endregion

    }
}
