/*
 * Serializable measurement section content that takes every option list and validation rule from
 * CSectionContentMeasurementWithFUV and adds nothing of its own.
 */
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentMeasurementA80 : CSectionContentMeasurementWithFUV
    {
        public CSectionContentMeasurementA80()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

    }
}
