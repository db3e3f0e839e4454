namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a property descriptor.
    /// </summary>
    [DataContract]
    public class PropertyDescriptor : BaseModel
    {
        /// <summary>
        /// The default type of the property.
        /// </summary>
        private const string DefaultType = "System.String";

        /// <summary>
        /// The default default value of the property.
        /// </summary>
        private const string DefaultDefaultValue = "";

        #region Fields

        private string type;
        private string defaultValue;
        private PropertyAttributes attributes;
        private List<Validator> validator;
        private List<PropertyDescriptor> properties;
        private List<Translation> translations;

        #endregion

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public PropertyDescriptor()
        {
            // "System.String" is the type a new descriptor gets unless one is set.
            Type = DefaultType;
            DefaultValue = DefaultDefaultValue;
            Properties = new List<PropertyDescriptor>();
            Translations = new List<Translation>();
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="model">The model to be copied.</param>
        public PropertyDescriptor(PropertyDescriptor model)
            : base(model)
        {
            Type = model.Type;
            DefaultValue = model.DefaultValue;
            // PropertyAttributes is copied as given; whether the copy is independent depends on
            // that type.
            Attributes = model.Attributes;

            // Sub-descriptors and translations go into new lists, but the elements themselves are
            // shared with the source.
            Properties = new List<PropertyDescriptor>(model.Properties);
            Translations = new List<Translation>(model.Translations);
            Validator = model.Validator == null ? null : new List<Validator>(model.Validator);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the type of the property.
        /// </summary>
        [DataMember]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets or sets the default value of the property.
        /// </summary>
        [DataMember]
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        /// <summary>
        /// Gets or sets the properties attributes.
        /// </summary>
        [DataMember]
        public PropertyAttributes Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        /// <summary>
        /// Gets the validator.
        /// </summary>
        [DataMember]
        public List<Validator> Validator
        {
            // The default constructor does not assign Validator, so it is null until
            // deserialization, copying or internal code sets it.
            get { return validator; }
            internal set { validator = value; }
        }

        /// <summary>
        /// Gets or sets the sub object properties.
        /// </summary>
        [DataMember]
        public List<PropertyDescriptor> Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        /// <summary>
        /// Gets or sets the translations.
        /// </summary>
        [DataMember]
        public List<Translation> Translations
        {
            get { return translations; }
            set { translations = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            return new PropertyDescriptor(this);
        }

        #endregion
    }
}
