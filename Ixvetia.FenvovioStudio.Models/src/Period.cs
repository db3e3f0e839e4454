/*
 * Models a period as a named BaseModel holding its months and its time slot schedules. The copy
 * constructor creates new lists but puts the same Month and SlotsSchedule objects in them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.FenvovioStudio.Models;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Period : BaseModel
    {
        #region Constructor
        public Period()
            : base()
        {
            Months = new List<Month>();
            SlotsSchedule = new List<SlotsSchedule>();
        }
        // Copy Constructor 
        public Period(Period model)
            : base(model)
        {
            // Shallow: the lists are new, but each Month and SlotsSchedule in them is the same
            // object as in the source, so editing one item affects both.
            Months = new List<Month>(model.Months);
            SlotsSchedule = new List<SlotsSchedule>(model.SlotsSchedule);
        }

        #endregion

        #region Properties

        [DataMember]
        public List<Month> Months { get; set; }
        [DataMember]
        public List<SlotsSchedule> SlotsSchedule { get; set; }

        #endregion

        public override object Copy()
        {
            return new Period(this);
        }
    }
}
