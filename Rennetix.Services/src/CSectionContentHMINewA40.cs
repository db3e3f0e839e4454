namespace Rennetix.Services
{
    using Ixvetia.Validation;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Linq.Expressions;
    using Setup;
    
    /// <summary>
    /// Content section of ECI HMI
    /// </summary>
    [DataContract]
    public class CSectionContentHMINewA40 : CSectionContentHMI
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentHMINewA40"/> class.
        /// </summary>
        /// <exception cref="ValidatorException">Generic validator exception</exception>
        public CSectionContentHMINewA40() : base()
        {
        }


        /// <summary>
        /// Initializes the validation.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // The intensity range is the same as in the base class, here set again after the base
            // call.
            ValidationManager.SetRuleFor<int>(() => BackLightIntensity, new RangeValidator<int>(0, 75), "ECIHMIBackLigthIntensityRangeValidation", new List<string> { "0", "75" });
            // The lower bound becomes 10, where the base rule allowed 1, so values 1 to 9 now fail
            // for this section.
            ValidationManager.SetRuleFor<int>(() => BackLightTimeOut, new RangeValidator<int>(10, 120), "ECIHMIBackLightTimeOutRangeValidation", new List<string> { "10", "120" });
            // This rule repeats the base screen saver range of 240 to 600 unchanged.
            ValidationManager.SetRuleFor<int>(() => ScreenSaverTimeOut, new RangeValidator<int>(240, 600), "ECIHMIScreenSaverTimeOutRangeValidation", new List<string> { "240", "600" });
        }
    }
}
