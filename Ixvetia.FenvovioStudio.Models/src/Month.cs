/*
 * Holds a month number for a period, with a copy constructor.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Month
    {
        #region Constructor
        public Month()
        {            
        }

        // Copy Constructor 
        public Month(Month model)
        {
            // An int is copied by value; a default Month has 0.
            MonthsNumber = model.MonthsNumber;
        }

        #endregion

        #region Properties

        [DataMember]
        public int MonthsNumber { get; set; }
        #endregion
    }
}
