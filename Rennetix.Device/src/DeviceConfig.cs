/*
 * Describes one device for DataContract and XML serialization: its name, its type name (serialized
 * as "Type"), and the protocol and driver configurations it uses.
 */
using System;

using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using Rennetix.Protocol;
using Rennetix.Driver;

namespace Rennetix.Device
{
    [DataContract]
    [Serializable]
    public class DeviceConfig
    {
        [DataMember(Name = "Name")]
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Type")]
        [XmlElement(ElementName = "Type")]
        public string TypeName { get; set; }
        
        [DataMember(Name = "ProtoConfig")]
        [XmlElement(ElementName = "ProtoConfig")]
        public ProtoCfg ProtoConfig { get; set; }

        [DataMember(Name = "DriverConfig")]
        [XmlElement(ElementName = "DriverConfig")]
        public DriverCfg DriverConfig { get; set; }

        #region ToString
        /// <summary>
        /// Both DriverConfig and ProtoConfig must be set, since a null one makes this throw
        /// NullReferenceException.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Name={0}::Type={1}::{2}::{3}", Name, TypeName, this.DriverConfig.ToString(), this.ProtoConfig.ToString());
        }
        #endregion
}
}
