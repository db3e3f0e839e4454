/*
 * Data-contract record for one measuring point, holding a type string, an index, a name, a
 * localization, optional numeric codes and an availability flag; every member is an auto-property
 * with no validation.
 */
using System;

namespace Rennetix.Services.Service.Cfg
{
    [System.Runtime.Serialization.DataContract]
    public class CMeasuringPoint
    {
        public CMeasuringPoint()
        { }

        [System.Runtime.Serialization.DataMember]
        public string Type
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public int Index
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public string Name
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public string Localization
        {
            get;
            set;
        }

        /// <summary>
        /// Fluid has no EmitDefaultValue setting, so a null value is still written out, unlike Use,
        /// Unit and UnitScale.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int? Fluid
        {
            get;
            set;
        }

        /// <summary>
        /// With EmitDefaultValue false, a null value is left out of the serialized output, and
        /// IsRequired false lets input without it read back as null.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired=false,EmitDefaultValue=false)]
        public int? Use
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember(IsRequired=false,EmitDefaultValue=false)]
        public int? Unit
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember(IsRequired=false,EmitDefaultValue=false)]
        public double? UnitScale
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public bool IsAvailable
        {
            get;
            set;
        }
    }
}
