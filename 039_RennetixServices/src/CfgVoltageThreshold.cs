/*
 * Holds voltage, frequency and unbalance thresholds with their hysteresis values for
 * serialization, and InitializeValidation registers one range rule per property on a new
 * ValidationManager. Each rule pairs a property, a RangeValidator with its bounds, a message key
 * and the bounds as strings. Until InitializeValidation runs, ValidationManager is null and no
 * checks apply, and every numeric field starts at zero.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.Validation;
    using Ixvetia.Common.Misc.Extensions;

    [DataContract]
    public class CfgVoltageThreshold
    {
        #region Local variables

        /// <summary>
        /// Not a data member, so it is null after deserialization until InitializeValidation runs
        /// again.
        /// </summary>
        private ValidationManager m_VM;
        private int m_OverVoltageThreshold;
        private int m_UnderVoltageThreshold;
        private int m_OverVoltageHystresis;
        private int m_UnderVoltageHystersis;
        private double m_OverFrequencyThreshold;
        private double m_UnderFrequencyThreshold;
        private double m_OverFrequencyHystersis;
        private double m_UnderFrequencyHystersis;
        private int m_UnbalancedVoltageThreshold;
        private int m_UnbalancedVoltageHystersis;
        #endregion

        #region Ctors
        public CfgVoltageThreshold()
        {
        }
        #endregion        

        /// <summary>
        /// Returns null until InitializeValidation or the setter assigns a manager.
        /// </summary>
        public ValidationManager ValidationManager
        {
            get
            {
                return m_VM;
            }
            set
            {
                m_VM = value;
            }
        }

        /// <summary>
        /// Each call discards the previous manager and its rules and builds a new manager with ten
        /// rules, one per property. Each rule looks at a single property, so no rule here ties a
        /// hysteresis to its threshold; for example, OverVoltageThreshold 102 with
        /// OverVoltageHystresis 129 passes both of their rules.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();

            // The over-voltage threshold bounds are 102 and 130, and the hysteresis rule below
            // uses 101 and 129, one lower at each end.
            ValidationManager.SetRuleFor<int>(() => OverVoltageThreshold, new RangeValidator<int>(102, 130)
                                                                , "ATySOverVoltageThresholdRangeValidation"
                                                                , new List<string>() { 102.ToString(), 130.ToString() });
            // The under-voltage threshold bounds are 60 and 98, and its hysteresis uses 61 and 99,
            // one higher at each end.
            ValidationManager.SetRuleFor<int>(() => UnderVoltageThreshold, new RangeValidator<int>(60, 98)
                                                                 , "ATySUnderVoltageThresholdRangeValidation"
                                                                 , new List<string>() { 60.ToString(), 98.ToString() });

            ValidationManager.SetRuleFor<int>(() => OverVoltageHystresis, new RangeValidator<int>(101, 129)
                                                               , "ATySOverVoltageHystresisRangeValidation"
                                                               , new List<string>() { 101.ToString(), 129.ToString() });
            ValidationManager.SetRuleFor<int>(() => UnderVoltageHystersis, new RangeValidator<int>(61, 99)
                                                                , "ATySUnderVoltageHystersisRangeValidation"
                                                                , new List<string>() { 61.ToString(), 99.ToString() });


            // The integer literals convert implicitly to double bounds, and the stored values are
            // doubles, so fractional settings such as 102.5 reach the validator unrounded.
            ValidationManager.SetRuleFor<double>(() => OverFrequencyThreshold, new RangeValidator<double>(102, 130)
                                                                 , "ATySOverFrequencyThresholdRangeValidation"
                                                                 , new List<string>() { 102.ToString(), 130.ToString() });
            ValidationManager.SetRuleFor<double>(() => UnderFrequencyThreshold, new RangeValidator<double>(60, 98)
                                                                 , "ATySUnderFrequencyThresholdRangeValidation"
                                                                 , new List<string>() { 60.ToString(), 98.ToString() });

            ValidationManager.SetRuleFor<double>(() => OverFrequencyHystersis, new RangeValidator<double>(101, 129)
                                                               , "ATySOverFrequencyHystersisRangeValidation"
                                                               , new List<string>() { 101.ToString(), 129.ToString() });
            ValidationManager.SetRuleFor<double>(() => UnderFrequencyHystersis, new RangeValidator<double>(61, 99)
                                                                , "ATySUnderFrequencyHystersisRangeValidation"
                                                                , new List<string>() { 61.ToString(), 99.ToString() });

            // The unbalanced-voltage threshold bounds are 0 and 30, and its hysteresis uses 0 and
            // 29; a new instance's zero fields equal the lower bound of both.
            ValidationManager.SetRuleFor<int>(() => UnbalancedVoltageThreshold, new RangeValidator<int>(0, 30)
                                                                 , "ATySUnbalancedVoltageThresholdRangeValidation"
                                                                 , new List<string>() { 0.ToString(), 30.ToString() });

            ValidationManager.SetRuleFor<int>(() => UnbalancedVoltageHystersis, new RangeValidator<int>(0, 29)
                                                                 , "ATySUnbalancedVoltageHystersisRangeValidation"
                                                                 , new List<string>() { 0.ToString(), 29.ToString() });
        }


        #region Properties

        /// <summary>
        /// Starts at 0, which lies below the lower bound of 102 set in InitializeValidation, until
        /// a value is assigned.
        /// </summary>
        [DataMember]
        public int OverVoltageThreshold
        {
            get { return m_OverVoltageThreshold; }
            set { m_OverVoltageThreshold = value; }
        }

        [DataMember]
        public int UnderVoltageThreshold
        {
            get { return m_UnderVoltageThreshold; }
            set { m_UnderVoltageThreshold = value; }
        }

        [DataMember]
        public int OverVoltageHystresis
        {
            get { return m_OverVoltageHystresis; }
            set { m_OverVoltageHystresis = value; }
        }
        [DataMember]
        public int UnderVoltageHystersis
        {
            get { return m_UnderVoltageHystersis; }
            set { m_UnderVoltageHystersis = value; }
        }


        /// <summary>
        /// The setters take any value; the range is checked only through the rules registered on
        /// ValidationManager.
        /// </summary>
        [DataMember]
        public double OverFrequencyThreshold
        {
            get { return m_OverFrequencyThreshold; }
            set { m_OverFrequencyThreshold = value; }
        }

        [DataMember]
        public double UnderFrequencyThreshold
        {
            get { return m_UnderFrequencyThreshold; }
            set { m_UnderFrequencyThreshold = value; }
        }

        [DataMember]
        public double OverFrequencyHystersis
        {
            get { return m_OverFrequencyHystersis; }
            set { m_OverFrequencyHystersis = value; }
        }
        [DataMember]
        public double UnderFrequencyHystersis
        {
            get { return m_UnderFrequencyHystersis; }
            set { m_UnderFrequencyHystersis = value; }
        }

        [DataMember]
        public int UnbalancedVoltageThreshold
        {
            get { return m_UnbalancedVoltageThreshold; }
            set { m_UnbalancedVoltageThreshold = value; }
        }
        /// <summary>
        /// Its upper bound of 29 is one below the threshold's upper bound of 30.
        /// </summary>
        [DataMember]
        public int UnbalancedVoltageHystersis
        {
            get { return m_UnbalancedVoltageHystersis; }
            set { m_UnbalancedVoltageHystersis = value; }
        }

        #endregion
    }
}
