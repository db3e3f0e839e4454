namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a class descriptor.
    /// </summary>
    [DataContract]
    public class ClassDescriptor : BaseModel
    {
        #region Fields

        private List<PropertyDescriptor> properties;
        #endregion

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public ClassDescriptor()
        {
            // Properties is empty after construction, but stays null after deserialization if the
            // member is missing, since no OnDeserialized hook exists here.
            Properties = new List<PropertyDescriptor>();
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="model">The model to be copied.</param>
        public ClassDescriptor(ClassDescriptor model)
            : base(model)
        {
            Properties = new List<PropertyDescriptor>();

            //deep copy
            model.Properties.ForEach(property => Properties.Add(property.Copy() as PropertyDescriptor));
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the list of property descriptors.
        /// </summary>
        [DataMember]
        public List<PropertyDescriptor> Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            return new ClassDescriptor(this);
        }

        #endregion
    }
}
