/*
 * Defines a serializable attribute model: a typed value with categories, origin, kind, validation
 * rule and access level, built on BaseModel's identity and naming. The default constructor fills
 * every member, so a new attribute is usable without null checks. Copy goes through the copy
 * constructor, which duplicates the category list and the AttributeValue rather than sharing them.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Attribute : BaseModel
    {
        #region Constructor
        public Attribute() : base()
        {
            this.Type = AttributeDataType.String;
            this.IdCategories = new ObservableCollection<string>();
            this.Origin = FenvovioStudio.Models.Origin.None;
            this.AttributeType = FenvovioStudio.Models.AttributeType.Static;
            // AttributeValue's default constructor starts the value and unit as empty strings,
            // with empty history and role lists.
            this.Value = new AttributeValue();
            this.ValidationRule = string.Empty;
            this.Modifier = AccessModifier.Public;
        }
        // Copy Constructor 
        public Attribute(Attribute model)
            : base(model)
        {
            this.Type = model.Type;
            // The category list and the value, with its histories and roles, are new objects, so
            // editing the copy leaves the source unchanged. The copy's Id comes new from BaseModel
            // rather than from the model.
            this.IdCategories = new ObservableCollection<string>(model.IdCategories);
            this.Origin = model.Origin;
            this.AttributeType = model.AttributeType;
            this.Value = new AttributeValue(model.Value);
            this.ValidationRule = model.ValidationRule;
            this.Modifier = model.Modifier;
        }

        #endregion

        #region Constants

        public const string VisionIconAttributeId = "Attribute.Vision.Icon";
        public const string VisionDeviceTypeAttributeId = "Attribute.Vision.DeviceType";
        public const string VisionDeviceIdAttributeId = "Attribute.Vision.DeviceId";
        public const string VisionRasIPAddressAttributeId = "Attribute.Vision.RASIPAddress";
        /// <summary>
        /// One shared default instance, created at type initialization, so a change made to it is
        /// seen by every reader.
        /// </summary>
        public static Attribute EmptyObject = new Attribute();
       
        #endregion

        #region Properties

        [DataMember]
        public AttributeDataType Type { get; set; }

        [DataMember]
        public ObservableCollection<string> IdCategories { get; set; }

        [DataMember]
        public Origin Origin { get; set; }
        [DataMember]
        public AttributeType AttributeType { get; set; }

        [DataMember]
        public AttributeValue Value { get; set; }

        [DataMember]
        public string ValidationRule { get; set; }

        [DataMember]
        public AccessModifier Modifier { get; set; }

        #endregion

        public override object Copy()
        {
            return new Attribute(this); 
        }
    }
}
