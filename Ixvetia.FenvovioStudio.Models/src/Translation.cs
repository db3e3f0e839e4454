/*
 * Adds a culture tag to BaseModel and carries it over in the copy constructor, which needs a
 * non-null model.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Translation : BaseModel
    {
        public Translation()
        {
        }

        public Translation(Translation model) : base(model)
        {
            CultureTag = model.CultureTag;
        }

        [DataMember]
        public string CultureTag { get; set; }

        public override object Copy()
        {
            return new Translation(this);
        }
    }
}
