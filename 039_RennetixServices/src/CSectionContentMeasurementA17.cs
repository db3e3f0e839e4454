/*
 * Serializable measurement section subtype that adds no members and only forwards validation setup
 * to the base.
 */
using System.Runtime.Serialization;
using Ixvetia.Validation;
using System.Resources;


namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentMeasurementA17 : CSectionContentMeasurement
    {
        public CSectionContentMeasurementA17()
        {
        }
        public override void InitializeValidation()
        {
            base.InitializeValidation();

        }
    }
}
