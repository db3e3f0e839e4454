/*
 * Measurement section subtype with no members of its own; validation setup simply goes to the
 * base.
 */
using Ixvetia.Validation;
using System.Resources;

namespace Rennetix.Services
{
    public class CSectionContentMeasurementA20v3: CSectionContentMeasurement
    {
        public CSectionContentMeasurementA20v3()
        {
        }
        public override void InitializeValidation()
        {
            base.InitializeValidation();
         
        }
    }
}
