/*
 * Records one dated entry in an attribute value's history: a start, an optional end, the text
 * value and a replace flag. It is a plain serializable container with a member-by-member copy.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class AttributeHistory
    {
        #region Constructor
        public AttributeHistory()
        {
            // Uses local time, and leaves EndDate null, so a new entry reads as still open with no
            // end.
            StartDate = DateTime.Now;
            EndDate = null;
            Replace = true;
        }

        // Copy Constructor 
        public AttributeHistory(AttributeHistory model)
        {
            StartDate = model.StartDate;
            EndDate = model.EndDate;
            Replace = model.Replace;
            // Value is a string, so copying the reference is enough for an independent copy.
            Value = model.Value;
        }

        #endregion

        #region Properties
        [DataMember]
        public Nullable<DateTime> StartDate { get; set; }
        [DataMember]
        public Nullable<DateTime> EndDate { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public bool Replace { get; set; }

        #endregion

        public object Copy()
        {
            return new AttributeHistory(this);
        }
    }
}
