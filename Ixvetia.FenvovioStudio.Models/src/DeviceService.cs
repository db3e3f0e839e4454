namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a device service.
    /// </summary>
    [DataContract]
    public class DeviceService : BaseModel
    {
        #region Fields

        private string nature;
        private string defaultUnit;
        private string category;

        #endregion

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public DeviceService()
        {
            // The parameterless constructor gives empty strings, but the three-argument one stores
            // whatever it is given, including null.
            Name = string.Empty;
            Nature = string.Empty;
            Category = string.Empty;
        }

        /// <summary>
        /// Setup the model.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="name">The name.</param>
        /// <param name="nature">The nature.</param>
        public DeviceService(string category, string name, string nature)
        {
            Category = category;
            Name = name;
            Nature = nature;
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="model">The model to be copied.</param>
        public DeviceService(DeviceService model)
            : base(model)
        {
            // Description comes from the base copy constructor.
            Category = model.Category;
            Name = model.Name;
            Nature = model.Nature;
            DefaultUnit = model.DefaultUnit;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the nature.
        /// </summary>
        [DataMember]
        public string Nature
        {
            get { return nature; }
            set { nature = value; }
        }

        /// <summary>
        /// Gets or sets the default unit.
        /// </summary>
        public string DefaultUnit
        {
            // This property has no DataMember, so it is not serialized and is lost after a round
            // trip.
            get { return defaultUnit; }
            set { defaultUnit = value; }
        }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        public string Category
        {
            // This property has no DataMember either; Category is not written by
            // DataContractSerializer.
            get { return category; }
            set { category = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            return new DeviceService(this);
        }

        #endregion
    }
}
