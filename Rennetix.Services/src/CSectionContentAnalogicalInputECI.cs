/*
 * Holds one analogical input's settings as a data-contract object and attaches validation on
 * demand. InitializeValidation builds a fresh ValidationManager with a length rule on Name and a
 * range rule on IntegrationTime, so callers must run it before using that manager.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Framework.Extension;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentAnalogicalInputECI
    {
        public CSectionContentAnalogicalInputECI()
        {
            var test = new ValidationManager();
        }
        public void InitializeValidation()
        {
            // A new manager is created on every call, so rules set on a previous instance are not
            // carried over to this one.
            ValidationManager = new ValidationManager();
            // Name must be 1 to 10 characters long; the bounds are also passed as the strings "1"
            // and "10" next to the message key.
            ValidationManager.SetRuleFor(() => Name, new LengthOfStringValidator(1, 10), "EciAnaLogicalInputNameLengthValidation", new List<string>() { 1.ToString(), 10.ToString() });
            // IntegrationTime must lie in the range 1 to 60, with "1" and "60" passed as strings
            // in the same way.
            ValidationManager.SetRuleFor(() => IntegrationTime, new RangeValidator<int>(1, 60), "EciAnaLogicalInputIntegrationTimeValidation", new List<string>() { 1.ToString(), 60.ToString() });
        }        
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string AbsoluteValue { get; set; }
        [DataMember]
        public AnalogicalMode Mode { get; set; }
        [DataMember]
        public AnalogicalUnit Unit { get; set; }
        [DataMember]
        public int IntegrationTime { get; set; }
        [DataMember]
        public AnalogicalSynchroType SynchroType { get; set; }
        [DataMember]
        public List<CAnalogicalInputPointECI> XYPoints { get; set; }
        /// <summary>
        /// Not a DataMember, so it is left out of serialization; the constructor does not set it,
        /// so it stays null until InitializeValidation runs.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }
    }
}
