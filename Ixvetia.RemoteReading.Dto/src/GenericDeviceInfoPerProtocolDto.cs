using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    /// <summary>
    /// Catalog details of a device for a single protocol.
    /// </summary>
    [DataContract]
    public class GenericDeviceInfoPerProtocolDto : BaseDto
    {
        public GenericDeviceInfoPerProtocolDto()
        { }

        /// <summary>
        /// Device protocol type from DeviceCatalog.xml
        /// ex: MODBUS, SNMPV1 etc.
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// Device protocol class = Adapter class name (not file name) from DeviceCatalog.xml
        /// </summary>
        [DataMember]
        public string Class { get; set; }

        /// <summary>
        /// Device protocol assembly path from DeviceCatalog.xml
        /// </summary>
        [DataMember]
        public string AssemblyPath { get; set; }

        /// <summary>
        /// Device protocol device services definition (path xml file) from DeviceCatalog.xml
        /// ex: ..\Config\LibrarySnmp\UPS\UPSEntreprise\CSnmpV1Control\UPSEntrepriseControl.xml
        /// </summary>
        [DataMember]
        public string ServicesDescriptionFile { get; set; }

        /// <summary>
        /// Available services for this device protocol after instanciation and initialization
        /// </summary>
        [DataMember]
        public List<ServiceDto> Services { get; set; }

        public override string ToString()
        {
            // Services are not printed.
            return string.Format("Type={0}::Class={1}::AssemblyPath={2}::ServicesDescriptionFile={3}",
                Type, Class, AssemblyPath, ServicesDescriptionFile);
        }
    }

}
