using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Define the resource template.
    /// </summary>
    [DataContract]
    public class ResourceTemplate {
        /// <summary>
        /// Type of the template
        /// </summary>
        [DataMember]
        public TemplateType TypeOfTemplate { get; set; }
        /// <summary>
        /// Rendering format of the template
        /// </summary>
        [DataMember]
        public TemplateRenderingFormat RenderingFormat { get; set; }
        /// <summary>
        /// Language of the template
        /// </summary>
        [DataMember]
        public string Language { get; set; }
        /// <summary>
        /// Code of the template
        /// </summary>
        [DataMember]
        public string TemplateCode { get; set; }

        /// <summary>
        /// Construct a new object <see cref="ResourceTemplate"/>.
        /// </summary>
        public ResourceTemplate() {
            // By default a resource is a plain-text email subject in the fr-FR culture name with
            // empty template code.
            TypeOfTemplate = TemplateType.EmailSubject;
            RenderingFormat = TemplateRenderingFormat.Text;
            Language = "fr-FR";
            // TemplateCode starts as an empty string rather than null.
            TemplateCode = string.Empty;
        }
    }
}
