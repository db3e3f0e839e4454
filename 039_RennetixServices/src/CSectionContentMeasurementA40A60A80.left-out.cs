/*
 * Measurement configuration sections for several device variants, all derived from
 * CSectionContentMeasurementWithFUV. The two A40 variants each add four serialized power-storage
 * flags. Every variant's InitializeValidation only calls the base, so all variants share the
 * base's rules.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentMeasurementA40v2 : CSectionContentMeasurementWithFUV
    {
        public CSectionContentMeasurementA40v2()
        { }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        /// <summary>
        /// The four flags are independent booleans, false by default. A40v3 declares its own
        /// identical set, so a change to one class does not reach the other.
        /// </summary>
        [DataMember]
        public bool PowerStoragePplus { get; set; }
        [DataMember]
        public bool PowerStoragePminus { get; set; }
        [DataMember]
        public bool PowerStorageQplus { get; set; }
        [DataMember]
        public bool PowerStorageQminus { get; set; }
    }
    [DataContract]
    public class CSectionContentMeasurementA40v3 : CSectionContentMeasurementWithFUV
    {
        public CSectionContentMeasurementA40v3()
        { }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        [DataMember]
        public bool PowerStoragePplus { get; set; }
        [DataMember]
        public bool PowerStoragePminus { get; set; }
        [DataMember]
        public bool PowerStorageQplus { get; set; }
        [DataMember]
        public bool PowerStorageQminus { get; set; }
    }
    [DataContract]
    public class CSectionContentMeasurementA60 : CSectionContentMeasurementWithFUV
    {
        public CSectionContentMeasurementA60()
        { }
        /// <summary>
        /// Overrides only to call the base, so no extra rule applies to this variant; any new rule
        /// would go after the base call.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }
    [DataContract]
    public class CSectionContentMeasurementA80 : CSectionContentMeasurementWithFUV
    {
        public CSectionContentMeasurementA80()
        { }
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }
}
