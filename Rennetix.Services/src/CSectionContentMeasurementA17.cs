using System.Linq.Expressions;
using Ixvetia.Framework.Extension;
using Ixvetia.Validation;
using Rennetix.Services.Setup;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// A class that implements the Measurement setup for A17 product
    /// 
    /// As used in service layer configuration file.
    /// </summary>
    [DataContract]
    public class CSectionContentMeasurementA17 : CSectionContentMeasurement
    {
        #region Construction

        /// <summary>
        /// This adds no members and no rules, so its behaviour and validation are those of
        /// CSectionContentMeasurement.
        /// </summary>
        public CSectionContentMeasurementA17()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
        #endregion
    }
}
