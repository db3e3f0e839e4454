/*
 * Holds one configuration section made only of integer tuning parameters, with L2 and L3 prefixed
 * names, as a serializable data contract derived from CCfgSectionContentBase. Each value sits in a
 * private field behind a pass-through property marked [DataMember], so serialization goes through
 * the properties. The setters enforce no limits; InitializeValidation registers one RangeValidator
 * rule per property with ValidationManager, each tagged with a rule key and its bounds as strings.
 * The section has no single display value: Value, ToFormattedString and DefaultUnit each return an
 * empty string.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Ixvetia.Validation;
using System.Linq.Expressions;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// DataContractSerializer is opt-in, so only members marked [DataMember] take part; the private
    /// fields travel only through their properties, and a new property needs its own [DataMember]
    /// to be serialized.
    /// </summary>
    [DataContract]
    public class CSectionContentAFD : CCfgSectionContentBase
    {
        /// <summary>
        /// Backing fields all start at 0 until set or deserialized, and 0 lies below the lower
        /// bound of several rules (2 for the inhibition buffer numbers, 4 for the variance buffer
        /// numbers and the UL duration, 1 for the buffer number after switch opening), so a freshly
        /// constructed section can fall outside those ranges until these are filled.
        /// </summary>
        private int _L2Algo8DetectionThresholdPoint1;
        private int _L2Algo8CurrentPoint1;
        private int _L2Algo8DetectionThresholdPoint2;
        private int _L2Algo8CurrentPoint2;
        private int _L2Algo128DetectionThresholdPoint1;
        private int _L2Algo128CurrentPoint1;
        private int _L2Algo128DetectionThresholdPoint2;
        private int _L2Algo128CurrentPoint2;
        private int _L2MinValueInhibitionThreshold;
        private int _L2MinValueInhibitionBufferNumber;
        private int _L2MinValueAfterMaxInhibitionThreshold;
        private int _L2MinValueAfterMaxInhibitionBufferNumber;
        private int _L2VarianceAlgorithmMultiplierCoefficient;
        private int _L2VarianceAlgorithmCheckedBufferNumber;
        private int _L2VarianceAlgorithmUpperBufferNumber;
        private int _L2VarianceAlgorithmModeNormalMinThreshold;
        private int _L2VarianceAlgorithmModeULDuration;
        private int _L2VarianceAlgorithmModeULMinThreshold;
        private int _L3NullCurrentLowTreshold;
        private int _L3NullCurrentHighTreshold;
        private int _L3BufferNumberAfterSwitchOpening;
        private int _L3AlgoBufferNumberAfterSwitchClosing;
        private int _L3VarianceBufferNumberAfterSwitchClosing;

         /// <summary>
         /// Every setter stores any int unchanged; the accepted ranges exist only in
         /// InitializeValidation, so a property added to this class needs a matching rule there.
         /// </summary>
         [DataMember]
        public int L2Algo8DetectionThresholdPoint1
        {
            get { return _L2Algo8DetectionThresholdPoint1; }
            set { _L2Algo8DetectionThresholdPoint1 = value; }
        }
         [DataMember]
        public int L2Algo8CurrentPoint1
        {
            get { return _L2Algo8CurrentPoint1; }
            set { _L2Algo8CurrentPoint1 = value; }
        }
         [DataMember]
        public int L2Algo8DetectionThresholdPoint2
        {
            get { return _L2Algo8DetectionThresholdPoint2; }
            set { _L2Algo8DetectionThresholdPoint2 = value; }
        }
         [DataMember]
        public int L2Algo8CurrentPoint2
        {
            get { return _L2Algo8CurrentPoint2; }
            set { _L2Algo8CurrentPoint2 = value; }
        }
         /// <summary>
         /// The Algo128 group mirrors the Algo8 group: two points, each a detection threshold
         /// checked against 0 to 6000 and a current checked against 0 to 18000.
         /// </summary>
         [DataMember]
        public int L2Algo128DetectionThresholdPoint1
        {
            get { return _L2Algo128DetectionThresholdPoint1; }
            set { _L2Algo128DetectionThresholdPoint1 = value; }
        }
         [DataMember]
        public int L2Algo128CurrentPoint1
        {
            get { return _L2Algo128CurrentPoint1; }
            set { _L2Algo128CurrentPoint1 = value; }
        }
         [DataMember]
        public int L2Algo128DetectionThresholdPoint2
        {
            get { return _L2Algo128DetectionThresholdPoint2; }
            set { _L2Algo128DetectionThresholdPoint2 = value; }
        }
         [DataMember]
        public int L2Algo128CurrentPoint2
        {
            get { return _L2Algo128CurrentPoint2; }
            set { _L2Algo128CurrentPoint2 = value; }
        }
         /// <summary>
         /// Each inhibition setting pairs a threshold checked against 0 to 128 with a buffer number
         /// checked against 2 to 256.
         /// </summary>
         [DataMember]
        public int L2MinValueInhibitionThreshold
        {
            get { return _L2MinValueInhibitionThreshold; }
            set { _L2MinValueInhibitionThreshold = value; }
        }
         [DataMember]
        public int L2MinValueInhibitionBufferNumber
        {
            get { return _L2MinValueInhibitionBufferNumber; }
            set { _L2MinValueInhibitionBufferNumber = value; }
        }
         [DataMember]
        public int L2MinValueAfterMaxInhibitionThreshold
        {
            get { return _L2MinValueAfterMaxInhibitionThreshold; }
            set { _L2MinValueAfterMaxInhibitionThreshold = value; }
        }
         [DataMember]
        public int L2MinValueAfterMaxInhibitionBufferNumber
        {
            get { return _L2MinValueAfterMaxInhibitionBufferNumber; }
            set { _L2MinValueAfterMaxInhibitionBufferNumber = value; }
        }
         /// <summary>
         /// The multiplier coefficient shares the 0 to 6000 bounds used for the detection
         /// thresholds.
         /// </summary>
         [DataMember]
        public int L2VarianceAlgorithmMultiplierCoefficient
        {
            get { return _L2VarianceAlgorithmMultiplierCoefficient; }
            set { _L2VarianceAlgorithmMultiplierCoefficient = value ; }
        }
         [DataMember]
        public int L2VarianceAlgorithmCheckedBufferNumber
        {
            get { return _L2VarianceAlgorithmCheckedBufferNumber; }
            set { _L2VarianceAlgorithmCheckedBufferNumber = value; }
        }
         [DataMember]
        public int L2VarianceAlgorithmUpperBufferNumber
        {
            get { return _L2VarianceAlgorithmUpperBufferNumber; }
            set { _L2VarianceAlgorithmUpperBufferNumber = value; }
        }
         [DataMember]
        public int L2VarianceAlgorithmModeNormalMinThreshold
        {
            get { return _L2VarianceAlgorithmModeNormalMinThreshold; }
            set { _L2VarianceAlgorithmModeNormalMinThreshold = value; }
        }
         [DataMember]
        public int L2VarianceAlgorithmModeULDuration
        {
            get { return _L2VarianceAlgorithmModeULDuration; }
            set { _L2VarianceAlgorithmModeULDuration = value; }
        }
         [DataMember]
        public int L2VarianceAlgorithmModeULMinThreshold
        {
            get { return _L2VarianceAlgorithmModeULMinThreshold; }
            set { _L2VarianceAlgorithmModeULMinThreshold = value; }
        }
                /// <summary>
                /// The L3 settings get their rules at the end of InitializeValidation, after all
                /// the L2 rules.
                /// </summary>
                [DataMember]
        public int L3NullCurrentLowTreshold
        {
            get { return _L3NullCurrentLowTreshold; }
            set { _L3NullCurrentLowTreshold = value; }
        }
                 [DataMember]
        public int L3NullCurrentHighTreshold
        {
            get { return _L3NullCurrentHighTreshold; }
            set { _L3NullCurrentHighTreshold = value; }
        }
                 [DataMember]
        public int L3BufferNumberAfterSwitchOpening
        {
            get { return _L3BufferNumberAfterSwitchOpening; }
            set { _L3BufferNumberAfterSwitchOpening = value; }
        }
                 [DataMember]
        public int L3AlgoBufferNumberAfterSwitchClosing
        {
            get { return _L3AlgoBufferNumberAfterSwitchClosing; }
            set { _L3AlgoBufferNumberAfterSwitchClosing = value; }
        }
                [DataMember]
        public int L3VarianceBufferNumberAfterSwitchClosing
        {
            get { return _L3VarianceBufferNumberAfterSwitchClosing; }
            set { _L3VarianceBufferNumberAfterSwitchClosing = value; }
        }

        /// <summary>
        /// Each call pairs a property, given as a lambda on this instance, with a
        /// RangeValidator&lt;int&gt; holding a lower and an upper bound, a rule key string, and the
        /// same two bounds again as strings; the bounds therefore appear twice per rule, and both
        /// copies have to change together.
        /// </summary>
        public override void InitializeValidation()
        {
            // Running the base method first keeps whatever rules the base class sets up; dropping
            // this call would leave only the rules below.
            base.InitializeValidation();
            // Worked example: a detection threshold of 6500 lies above the upper bound 6000 given
            // here, while 6000 itself is the bound.
            ValidationManager.SetRuleFor(() => this.L2Algo8DetectionThresholdPoint1, new RangeValidator<int>(0, 6000), "L2Algo8DetectionThresholdPoint1RangeValidation", new List<string> { (0).ToString(), (6000).ToString() });
            // Current points take bounds three times as wide as the detection thresholds, 0 to
            // 18000 against 0 to 6000.
            ValidationManager.SetRuleFor(() => this.L2Algo8CurrentPoint1, new RangeValidator<int>(0, 18000), "L2Algo8CurrentPoint1RangeValidation", new List<string> { (0).ToString(), (18000).ToString() });
            ValidationManager.SetRuleFor(() => this.L2Algo8DetectionThresholdPoint2, new RangeValidator<int>(0, 6000), "L2Algo8DetectionThresholdPoint2RangeValidation", new List<string> { (0).ToString(), (6000).ToString() });
            ValidationManager.SetRuleFor(() => this.L2Algo8CurrentPoint2, new RangeValidator<int>(0, 18000), "L2Algo8CurrentPoint2RangeValidation", new List<string> { (0).ToString(), (18000).ToString() });
            ValidationManager.SetRuleFor(() => this.L2Algo128DetectionThresholdPoint1, new RangeValidator<int>(0, 6000), "L2Algo128DetectionThresholdPoint1RangeValidation", new List<string> { (0).ToString(), (6000).ToString() });
            ValidationManager.SetRuleFor(() => this.L2Algo128CurrentPoint1, new RangeValidator<int>(0, 18000), "L2Algo128CurrentPoint1RangeValidation", new List<string> { (0).ToString(), (18000).ToString()});
            ValidationManager.SetRuleFor(() => this.L2Algo128DetectionThresholdPoint2, new RangeValidator<int>(0, 6000), "L2Algo128DetectionThresholdPoint2RangeValidation", new List<string> { (0).ToString(), (6000).ToString() });
            ValidationManager.SetRuleFor(() => this.L2Algo128CurrentPoint2, new RangeValidator<int>(0, 18000), "L2Algo128CurrentPoint2RangeValidation", new List<string> { (0).ToString(), (18000).ToString()});
            ValidationManager.SetRuleFor(() => this.L2MinValueInhibitionThreshold, new RangeValidator<int>(0, 128), "L2MinValueInhibitionThresholdRangeValidation", new List<string> { (0).ToString(), (128).ToString() }); 
            // The buffer number starts at 2, not 0, so a value of 0 or 1 lies outside the range.
            ValidationManager.SetRuleFor(() => this.L2MinValueInhibitionBufferNumber, new RangeValidator<int>(2, 256), "L2MinValueInhibitionBufferNumberRangeValidation", new List<string> { (2).ToString(), (256).ToString() });
            ValidationManager.SetRuleFor(() => this.L2MinValueAfterMaxInhibitionThreshold, new RangeValidator<int>(0, 128), "L2MinValueAfterMaxInhibitionThresholdRangeValidation", new List<string> { (0).ToString(), (128).ToString() });
            ValidationManager.SetRuleFor(() => this.L2MinValueAfterMaxInhibitionBufferNumber, new RangeValidator<int>(2, 256), "L2MinValueAfterMaxInhibitionBufferNumberRangeValidation", new List<string> { (2).ToString(), (256).ToString() });
            ValidationManager.SetRuleFor(() => this.L2VarianceAlgorithmMultiplierCoefficient, new RangeValidator<int>(0, 6000),"L2VarianceAlgorithmMultiplierCoefficientRangeValidation", new List<string> { (0).ToString(), (6000).ToString() });
            // The checked and upper buffer numbers share the narrow range 4 to 15.
            ValidationManager.SetRuleFor(() => this.L2VarianceAlgorithmCheckedBufferNumber, new RangeValidator<int>(4, 15), "L2VarianceAlgorithmCheckedBufferNumberRangeValidation", new List<string> { (4).ToString(), (15).ToString() });
            ValidationManager.SetRuleFor(() => this.L2VarianceAlgorithmUpperBufferNumber, new RangeValidator<int>(4, 15), "L2VarianceAlgorithmUpperBufferNumberRangeValidation", new List<string> { (4).ToString(), (15).ToString() });
            // Both variance mode minimum thresholds allow up to 50000, the widest upper bound in
            // this section.
            ValidationManager.SetRuleFor(() => this.L2VarianceAlgorithmModeNormalMinThreshold, new RangeValidator<int>(0, 50000), "L2VarianceAlgorithmModeNormalMinThresholddRangeValidation", new List<string> { (0).ToString(), (50000).ToString() });
            // The UL duration shares the lower bound 4 with the variance buffer numbers but
            // reaches 3000.
            ValidationManager.SetRuleFor(() => this.L2VarianceAlgorithmModeULDuration, new RangeValidator<int>(4, 3000), "L2VarianceAlgorithmModeULDurationRangeValidation", new List<string> { (4).ToString(), (3000).ToString() });
            ValidationManager.SetRuleFor(() => this.L2VarianceAlgorithmModeULMinThreshold, new RangeValidator<int>(0, 50000), "L2VarianceAlgorithmModeULMinThresholdRangeValidation", new List<string> { (0).ToString(), (50000).ToString() });
            // The low and high null current thresholds share the range 0 to 3; each rule checks
            // only its own property.
            ValidationManager.SetRuleFor(() => this.L3NullCurrentLowTreshold, new RangeValidator<int>(0, 3), "L3NullCurrentLowTresholdRangeValidation", new List<string> { (0).ToString(), (3).ToString() });
            ValidationManager.SetRuleFor(() => this.L3NullCurrentHighTreshold, new RangeValidator<int>(0, 3), "L3NullCurrentHighTresholdRangeValidation", new List<string> { (0).ToString(), (3).ToString() });
            // The buffer number after switch opening starts at 1, while both closing buffer
            // numbers below start at 4; all three stop at 255.
            ValidationManager.SetRuleFor(() => this.L3BufferNumberAfterSwitchOpening, new RangeValidator<int>(1, 255), "L3BufferNumberAfterSwitchOpeningRangeValidation", new List<string> { (1).ToString(), (255).ToString() });
            ValidationManager.SetRuleFor(() => this.L3AlgoBufferNumberAfterSwitchClosing, new RangeValidator<int>(4, 255), "L3AlgoBufferNumberAfterSwitchClosingRangeValidation", new List<string> { (4).ToString(), (255).ToString() });
            ValidationManager.SetRuleFor(() => this.L3VarianceBufferNumberAfterSwitchClosing, new RangeValidator<int>(4, 255), "L3VarianceBufferNumberAfterSwitchClosingRangeValidation", new List<string> { (4).ToString(), (255).ToString() });
            }

         /// <summary>
         /// Calling ToString with a format provider on a string returns that same string, so this
         /// property yields an empty string.
         /// </summary>
         public override string Value
        {
            get
            {
                return string.Empty.ToString(CultureInfo.InvariantCulture) ;
            }
        }

        /// <summary>
        /// The format and provider arguments go unused; the result is always Value, which is empty.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            
            return Value;
        }

        /// <summary>
        /// No unit applies to the section as a whole, so the default unit is empty.
        /// </summary>
        public override string DefaultUnit
        {
            get { return String.Empty; }
        }
    }
}
