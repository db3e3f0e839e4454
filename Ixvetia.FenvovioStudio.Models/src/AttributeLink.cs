/*
 * Ties an attribute id to the value used when instantiating it, carried as an AttributeValue with
 * an optional unit. The convenience constructors turn any object into that value's text in a
 * culture-independent way.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class AttributeLink
    {
        #region Constructor
        public AttributeLink()
        {
        }

        // Copy Constructor 

        public AttributeLink(AttributeLink model)
        {
            IdAttribute = model.IdAttribute;
            // A link without an instantiate value keeps it null in the copy; otherwise the value
            // gets its own AttributeValue.
            if (model.InstantiateValue != null)
            {
                InstantiateValue = new AttributeValue(model.InstantiateValue);
            }
        }

        public AttributeLink(string idAttribute, object instantiateValue) : this (idAttribute, instantiateValue, null)
        {            
        }

        public AttributeLink(string idAttribute, object instantiateValue, string idUnit)
        {
            IdAttribute = idAttribute;
            // The invariant culture makes the stored text the same on every machine: 1.5 becomes
            // "1.5", never "1,5". A null instantiateValue becomes an empty string.
            InstantiateValue = new AttributeValue { Value = Convert.ToString(instantiateValue, CultureInfo.InvariantCulture), IdUnit = idUnit };
        }

        #endregion

        #region Properties
        [DataMember]
        public string IdAttribute { get; set; }
        [DataMember]
        public AttributeValue InstantiateValue { get; set; }

        #endregion
    }
}
