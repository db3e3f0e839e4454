/*
 * Analog input settings for one device variant, adding a custom unit and a curve-fitting choice
 * with three integer coefficients. The constructor fills the list of offered curve types.
 * InitializeValidation later adds a length rule and range rules on top of the base rules.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;
    using Ixvetia.Validation;

    [DataContract]
    public class CfgAnalogIO20Input : CfgAnalogInput
    {
        /// <summary>
        /// Instance field initializers run before the constructor body. That is why this prefix is
        /// already set when the constructor builds the curve-type list.
        /// </summary>
        private string CurveTypeStr = "AnalogicalCurveType_";

        public CfgAnalogIO20Input()
        {
            AssignAvailableAnalogicalCurveType();
        }

        [DataMember]
        public string CustomUnit { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableCurveType { get; set; }

        [DataMember]
        public AnalogicalCurveFittingType CurveType { get; set; }

        [DataMember]
        public int AQuadratic { get; set; }

        [DataMember]
        public int BQuadratic { get; set; }

        [DataMember]
        public int CQuadratic { get; set; }

        /// <summary>
        /// After the base rules are added, the unit must be 1 to 32 characters long, so an empty
        /// unit fails. Each coefficient must lie between -9999999 and 9999999, and all three
        /// coefficients share one message key.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
            ValidationManager.SetRuleFor(() => CustomUnit, new LengthOfStringValidator(1, 32), "EciAnaLogicalInputNameLengthValidation", new List<string>() { 1.ToString(), 32.ToString() });
            ValidationManager.SetRuleFor(() => AQuadratic, new RangeValidator<int>(-9999999, 9999999), "AnalogicalValueError", new List<string>() { (-9999999).ToString(), 9999999.ToString() });
            ValidationManager.SetRuleFor(() => BQuadratic, new RangeValidator<int>(-9999999, 9999999), "AnalogicalValueError", new List<string>() { (-9999999).ToString(), 9999999.ToString() });
            ValidationManager.SetRuleFor(() => CQuadratic, new RangeValidator<int>(-9999999, 9999999), "AnalogicalValueError", new List<string>() { (-9999999).ToString(), 9999999.ToString() });
        }
        /// <summary>
        /// Builds three entries: NoInterpolation, LinearRegression and QuadraticRegression.
        /// LinearRegression, for example, gets the string id
        /// "AnalogicalCurveType_LinearRegression". Any list already in AvailableCurveType is
        /// replaced.
        /// </summary>
        private void AssignAvailableAnalogicalCurveType()
        {
            AvailableCurveType = new List<EnumValue>();
            AvailableCurveType.Add(new EnumValue() { Value = (int)AnalogicalCurveFittingType.NoInterpolation, EnumStringId = CurveTypeStr + AnalogicalCurveFittingType.NoInterpolation.ToString() });
            AvailableCurveType.Add(new EnumValue() { Value = (int)AnalogicalCurveFittingType.LinearRegression, EnumStringId = CurveTypeStr + AnalogicalCurveFittingType.LinearRegression.ToString() });
            AvailableCurveType.Add(new EnumValue() { Value = (int)AnalogicalCurveFittingType.QuadraticRegression, EnumStringId = CurveTypeStr + AnalogicalCurveFittingType.QuadraticRegression.ToString() });
        }
    }

     
}
