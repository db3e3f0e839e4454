namespace Ixvetia.FenvovioStudio.Models
{
    using System.Linq;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a class instances.
    /// </summary>
    [DataContract]
    public class ClassInstances
    {
        #region Fields
        private string idClassDescriptor;
        private string key;
        private List<PropertyInstance> properties;
        private List<ClassInstance> instances;
        #endregion
        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public ClassInstances()
        {
            Instances = new List<ClassInstance>();
            Properties = new List<PropertyInstance>();
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="model">The model to be copied.</param>
        public ClassInstances(ClassInstances model)
        {
            // The class instances list is new, but its ClassInstance entries are shared with the
            // source.
            Instances = new List<ClassInstance>(model.Instances);
            // Property instances are copied one by one; results that are not PropertyInstance are
            // dropped by OfType.
            Properties = model.Properties.Select(item => item.Copy()).OfType<PropertyInstance>().ToList();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the class descriptor ID.
        /// </summary>
        [DataMember]
        public string IdClassDescriptor
        {
            get { return idClassDescriptor; }
            set { idClassDescriptor = value; }
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        [DataMember]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Gets the list of property instances.
        /// </summary>
        [DataMember]
        public List<PropertyInstance> Properties
        {
            get { return properties; }
            internal set { properties = value; }
        }

        /// <summary>
        /// Gets the list of class instances.
        /// </summary>
        [DataMember]
        public List<ClassInstance> Instances
        {
            get { return instances; }
            set { instances = value; }
        }

        #endregion

        /// <summary>
        /// Both lists may be null after deserialization because constructors are not run; this
        /// makes them empty instead.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (Properties == null)
            {
                Properties = new List<PropertyInstance>();

            }
            if (Instances == null)
            {
                Instances = new List<ClassInstance>();

            }
        }
    }
}
