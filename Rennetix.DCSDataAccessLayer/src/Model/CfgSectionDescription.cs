/*
 * Holds one configuration section entry, a Type and a Name, which DataContractSerializer and
 * XmlSerializer both map to elements with those same names.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
    [DataContract(Name = "CfgSectionDescription")]
    [XmlRoot(ElementName = "CfgSectionDescription")]
    public class CfgSectionDescription : ICopiable<CfgSectionDescription>
    {
        [DataMember(Name = "Type")]
        [XmlElement(ElementName = "Type")]
        public string Type { get; set; }

        [DataMember(Name = "Name")]
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }

        public CfgSectionDescription() { }
        public CfgSectionDescription Copy()
        {
            // MemberwiseClone is enough here because both members are immutable strings, so the
            // copy shares nothing that can change.
            return (CfgSectionDescription)this.MemberwiseClone();
        }
    }
}
