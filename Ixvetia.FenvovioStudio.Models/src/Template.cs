using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Define the template.
    /// </summary>
    [DataContract]
    public class Template {
        /// <summary>
        /// Flag if the template is system property or not
        /// </summary>
        [DataMember]
        public bool IsSystem { get; set; }
        /// <summary>
        /// Flag to determines if the template is the default template
        /// </summary>
        [DataMember]
        public bool IsDefaultTemplate { get; set; }
        /// <summary>
        /// Name of the template
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// List of the resource templates
        /// </summary>
        [DataMember]
        public List<ResourceTemplate> ResourceTemplate { get; set; }

        /// <summary>
        /// Construct a new object <see cref="Template"/>.
        /// </summary>
        public Template() {
            // IsDefaultTemplate keeps the bool default false, and Name stays null until it is set.
            IsSystem = false;
            // The list is created here so that resources can be added straight after construction.
            ResourceTemplate = new List<ResourceTemplate>();
        }

        /// <summary>
        /// Construct a new object <see cref="Template"/>.
        /// </summary>
        /// <param name="model">model</param>
        public Template(Template model) {
            // The flags and Name are assigned here. ResourceTemplate gets a new list holding the
            // same items as the model's list.
            IsSystem = model.IsSystem;
            IsDefaultTemplate = model.IsDefaultTemplate;
            Name = model.Name;
            ResourceTemplate = model.ResourceTemplate != null ? new List<ResourceTemplate>(model.ResourceTemplate) : new List<ResourceTemplate>();
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object.</returns>
        public object Copy() {
            // Copy returns object, so callers cast the result back to Template.
            return new Template(this);
        }
    }
}
