/*
 * Models a calendar as a named BaseModel that refers to its calendar periods by id. Copying
 * duplicates the id list. After deserialization, a missing list is replaced by an empty one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Calendar : BaseModel
    {
        #region Constructor
        public Calendar()
            : base()
        {
            IdCalendarPeriods = new List<string>();
        }
        // Copy Constructor 
        public Calendar(Calendar calendar)
            : base(calendar)
        {
            // A new list of the same id strings, so adding or removing ids on the copy leaves the
            // source unchanged.
            IdCalendarPeriods = new List<string>(calendar.IdCalendarPeriods);
        }
        #endregion

        #region Properties

        [DataMember]
        public List<string> IdCalendarPeriods { get; set; }

        #endregion

        public override object Copy()
        {
            return new Calendar(this);
        }

        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // Deserialization skips the constructor, so this is what keeps IdCalendarPeriods
            // non-null when the payload lacks it.
            if (IdCalendarPeriods == null)
            {
                IdCalendarPeriods = new List<string>();
            }
        }
    }
}
