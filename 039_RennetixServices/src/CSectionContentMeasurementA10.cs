/*
 * Measurement section subtype that only forwards validation setup to the base and inherits
 * everything else.
 */
using Ixvetia.Validation;
using System.Resources;


namespace Rennetix.Services
{
    public class CSectionContentMeasurementA10 : CSectionContentMeasurement
    {
        public CSectionContentMeasurementA10()
        {
        }
        public override void InitializeValidation()
        {
            base.InitializeValidation();
         
        }
    }

}
