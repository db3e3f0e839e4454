/*
 * Extends the alarm settings with analog data: service and instance identity, data access, high
 * and low thresholds, hysteresis, delays and option module services. It inherits the three-choice
 * acknowledgement list and the Name dependency from the CAlarmB30 constructor.
 * InitializeValidation first runs the base chain, which creates a new manager and adds the Name
 * rule. It then adds range rules to that same manager.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class CAnalogAlarmB30 : CAlarmB30
    {
        public CAnalogAlarmB30()
        {
            Ixvetia.Validation.ValidationManager validationManager = new Ixvetia.Validation.ValidationManager();
        }

        [DataMember]
        public string ServiceID { get; set; }

        [DataMember]
        public int InstanceIndex { get; set; }

        [DataMember]
        public int InstanceType { get; set; }

        [DataMember]
        public VariableDataAccess VariableDataAccess { get; set; }

        /// <summary>
        /// No rule in this class bounds the thresholds or requires High to exceed Low.
        /// </summary>
        [DataMember]
        public Int64 HighThreshold { get; set; }

        [DataMember]
        public Int64 LowThreshold { get; set; }

        [DataMember]
        public double Hysteresis { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }

        [DataMember]
        public IList<string> OptionModuleServices { get; set; }

        #region Validation 
        public override void InitializeValidation()
        {
            // Must come first, because the base call replaces the manager. Rules added to a
            // manager read before this call would be dropped with it.
            base.InitializeValidation();
            Ixvetia.Validation.ValidationManager validationManager = this.ValidationManager;
            
            #region InfoCht rules
            // The bounds 0 and 100 are given twice: as validator limits and as the texts "0" and
            // "100" passed with the message key. Both must change together.
            validationManager.SetRuleFor<double>(() => this.Hysteresis,
                                                 new Ixvetia.Validation.RangeValidator<double>(0, 100),
                                                 "DirisDeviceAlarmHysteresisRangeValidation",
                                                 new List<string>() { 0.ToString(), 100.ToString() });

            // The upper bound is 20 * 1000 = 20000, and the same product becomes the message
            // parameter "20000".
            validationManager.SetRuleFor<double>(() => this.StartupDelay,
                                                 new Ixvetia.Validation.RangeValidator<double>(0, 20 * 1000),
                                                 "DirisDeviceAlarmStartupDelayRangeValidation",
                                                 new List<string>() { 0.ToString(), (20*1000).ToString() });

            validationManager.SetRuleFor<double>(() => this.DropoutDelay,
                                                 new Ixvetia.Validation.RangeValidator<double>(0, 20 * 1000),
                                                 "DirisDeviceAlarmDropoutDelayRangeValidation",
                                                 new List<string>() { 0.ToString(), (20 * 1000).ToString() });
            #endregion
        }
        #endregion
    }
}
