/*
 * Holds an attribute's current text value and unit, plus its history entries and the role ids
 * attached to it. Every constructor except the copy constructor with a null argument leaves both
 * lists non-null. The deserialization hook restores the role list when the data lacks it. Copy
 * deep-copies the history entries through AttributeHistory.Copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class AttributeValue 
    {
        #region Constructor
        public AttributeValue()
            : this(string.Empty, string.Empty)
        {
            // These assignments repeat what the chained two-argument constructor already did, so
            // both lists start empty.
            IdRoles  = new ObservableCollection<string>();
            Histories = new List<AttributeHistory>();
        }

        // Copy Constructor 
        public AttributeValue(AttributeValue model)
        {
            // With a null model, no member is set, so Value, IdUnit, Histories and IdRoles all
            // stay null.
            if (model != null)
            {
                Value = model.Value;
                IdUnit = model.IdUnit;
                // Each history entry is copied, so changing an entry in the copy leaves the
                // source's history unchanged.
                Histories = new List<AttributeHistory>(model.Histories.Select(item => item.Copy() as AttributeHistory));
                IdRoles = new ObservableCollection<string>(model.IdRoles);
            }
        }

        public AttributeValue(string value)
            : this(value, string.Empty)
        {
        }
       
        public AttributeValue(string value, string idUnit)
        {
            Value = value; 
            IdUnit = idUnit;
            Histories = new List<AttributeHistory>();
            IdRoles = new ObservableCollection<string>();
        }

        #endregion

        #region Properties 
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string IdUnit { get; set; }

        [DataMember]
        public List<AttributeHistory> Histories { get; set; }

        [DataMember]
        public ObservableCollection<string> IdRoles { get; set; }

        #endregion

        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // Data contract deserialization does not run constructors, so a payload without
            // IdRoles would leave it null. Only IdRoles is restored here; Histories stays as
            // deserialized.
            if (IdRoles == null)
            {
                IdRoles = new ObservableCollection<string>();
            }
        }

        public object Copy()
        {
            return new AttributeValue(this); 
        }
    }
}
