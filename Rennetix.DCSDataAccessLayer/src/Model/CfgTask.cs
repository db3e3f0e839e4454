/*
 * Describes one configuration task by three strings, Type, Mode and Sequence, serialized as
 * elements with those names. It has no XmlRoot, so it appears only nested inside task lists.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
    [DataContract(Name = "CfgTask")]
    public class CfgTask : ICopiable<CfgTask>
    {
        [DataMember(Name = "Type")]
        [XmlElement(ElementName = "Type")]
        public string Type { get; set; }

        [DataMember(Name = "Mode")]
        [XmlElement(ElementName = "Mode")]
        public string Mode { get; set; }

        [DataMember(Name = "Sequence")]
        [XmlElement(ElementName = "Sequence")]
        public string Sequence { get; set; }

        public CfgTask()
        {

        }
        public CfgTask Copy()
        {
            // A shallow clone fully detaches the copy, since all three members are immutable
            // strings.
            return (CfgTask)this.MemberwiseClone();
        }
    }
}
