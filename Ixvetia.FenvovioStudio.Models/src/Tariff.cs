/*
 * Keeps a tariff's translations, with one shared empty instance and a copy that gets its own list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Tariff : BaseModel
    {
        public static Tariff EmptyObject = new Tariff();

        public Tariff()
        {
            Translations = new List<Translation>();
        }
        
        public Tariff(Tariff model) : base(model)
        {
            // The list is new, but its Translation objects are the source's own.
            Translations = new List<Translation>(model.Translations);
        }

        [DataMember]
        public List<Translation> Translations { get; set; }

        public override object Copy()
        {
            return new Tariff(this);
        }
    }
}
