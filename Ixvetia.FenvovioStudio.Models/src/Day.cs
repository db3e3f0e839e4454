/*
 * Holds a day number for a schedule slot, with a copy constructor.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Day
    {
        #region Constructor
        public Day()
        {           
        }

        // Copy Constructor 
        public Day(Day model)
        {
            // An int is copied by value; a default Day has 0.
            DaysNumber = model.DaysNumber;
        }

        #endregion

        #region Properties

        [DataMember]
        public int DaysNumber { get; set; }
        #endregion
    }
}
