namespace Ixvetia.FenvovioStudio.Models
{
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Runtime.Serialization;

    #region Classes

    /// <summary>
    /// Class PropertyInstance.
    /// </summary>
    [DataContract]
    public class PropertyInstance
    {
        #region Constructors and Destructors
        /// <summary>
        /// Starts both lists empty so callers can add child properties and history entries without
        /// null checks.
        /// </summary>
        public PropertyInstance()
        {
            Properties = new List<PropertyInstance>();
            PropertiesHistoric = new List<PropertyInstanceHistoric>();
        }

        /// <summary>
        /// Deep-copies the child property tree, but the history list holds the same entry objects
        /// as the source.
        /// </summary>
        public PropertyInstance(PropertyInstance model)
        {
            IdPropertyDescriptor = model.IdPropertyDescriptor;
            Value = model.Value;
            // Each child is copied recursively through Copy, so editing the copy's tree leaves the
            // source tree unchanged.
            Properties = model.Properties.Select(item => item.Copy()).OfType<PropertyInstance>().ToList();
            // Only the list is new. Editing an entry's Value or dates also changes it in the
            // source.
            PropertiesHistoric = new List<PropertyInstanceHistoric>(model.PropertiesHistoric);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the identifier property descriptor.
        /// </summary>
        [DataMember]
        public string IdPropertyDescriptor { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>The properties.</value>
        [DataMember]
        public List<PropertyInstance> Properties { get; set; }

        /// <summary>
        /// Gets or sets the properties history.
        /// </summary>
        /// <value>The properties history.</value>
        [DataMember]
        public List<PropertyInstanceHistoric> PropertiesHistoric { get; set; }
        #endregion
        #region Methods

        /// <summary>
        ///     Copiers cet instance
        /// </summary>
        /// <returns>An object where the type can cast in herited model</returns>
        public object Copy()
        {
            return new PropertyInstance(this);
        }

        #endregion
    }
    /// <summary>
    /// Class PropertyInstanceHistoric.
    /// </summary>
    [DataContract]
    public class PropertyInstanceHistoric
    {
        #region Constructors and Destructors
        /// <summary>
        /// The default entry covers exactly one local calendar day, from midnight today to midnight
        /// tomorrow.
        /// </summary>
        public PropertyInstanceHistoric()
        {
            Value = string.Empty;
            // Drops the time of day. For example, 14:35 on the 3rd gives a StartDate of 00:00 on
            // the 3rd.
            StartDate = new global::System.DateTime(global::System.DateTime.Now.Year, global::System.DateTime.Now.Month, global::System.DateTime.Now.Day, 0, 0, 0);
            // EndDate is StartDate plus one day, which is midnight of the next day.
            EndDate = StartDate.AddDays(1);
        }

        public PropertyInstanceHistoric(PropertyInstanceHistoric model)
        {

            Value = model.Value;
            StartDate = model.StartDate;
            EndDate = model.EndDate;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value .</value>
        [DataMember]
        public string Value { get; set; }
        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>The StartDate .</value>
        [DataMember]
        public global::System.DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>The EndDate .</value>
        [DataMember]
        public global::System.DateTime EndDate { get; set; }


        #endregion
    }
    #endregion
}
