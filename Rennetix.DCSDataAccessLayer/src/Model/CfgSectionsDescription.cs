/*
 * Wraps a list of section entries. Because the list has XmlElement rather than XmlArray,
 * XmlSerializer writes each entry as a repeated CfgSection element directly under the root, with
 * no wrapper element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
    [DataContract(Name = "CfgSectionsDescription")]
    [XmlRoot(ElementName = "CfgSectionsDescription")]
    public class CfgSectionsDescription : ICopiable<CfgSectionsDescription>
    {
        [DataMember(Name = "CfgSection")]
        [XmlElement(ElementName = "CfgSection")]
        public List<CfgSectionDescription> CfgSections { get; set; }

        public CfgSectionsDescription()
        {
            CfgSections = new List<CfgSectionDescription>();
        }

        public CfgSectionsDescription Copy()
        {
            CfgSectionsDescription endDefinition = new CfgSectionsDescription();
            // Copies each entry on its own, so the result owns a new list. An empty list gives an
            // empty copy, and a null entry throws inside the lambda.
            endDefinition.CfgSections = this.CfgSections.Select(s => s.Copy()).ToList();

            return endDefinition;
        }
    }
}
