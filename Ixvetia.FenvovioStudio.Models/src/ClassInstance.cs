namespace Ixvetia.FenvovioStudio.Models
{
    using System.Linq;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a class instance.
    /// </summary>
    [DataContract]
    [KnownType(typeof(VariableMappingClassInstance))]
    public class ClassInstance : BaseModel
    {
        #region Fields
        private List<PropertyInstance> properties;
        #endregion

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public ClassInstance()
        {
            Properties = new List<PropertyInstance>();
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="model">The model to be copied.</param>
        public ClassInstance(ClassInstance model)
            : base(model)
        {
            // Copy returns object, so OfType casts each result back and drops any result that is
            // not a PropertyInstance.
            Properties = model.Properties.Select(item => item.Copy()).OfType<PropertyInstance>().ToList();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the list of property instances.
        /// </summary>
        [DataMember]
        public List<PropertyInstance> Properties
        {
            get { return properties; }
            internal set { properties = value; }
        }
        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            return new ClassInstance(this);
        }

        /// <summary>
        /// DataContractSerializer skips constructors, so this hook restores an empty list when the
        /// data had no Properties.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (Properties == null)
            {
                Properties = new List<PropertyInstance>();

            }
        }
        #endregion
    }
}
