/*
 * Defines the serializable settings of an alarm: status, criticality, acknowledgement method,
 * input and output bindings and a name. The constructor fills the acknowledgement choices through
 * a virtual method, so subclasses can narrow the list, and registers a dependency entry for Name
 * in the dictionary the base constructor creates. Validation rules are not built at construction.
 * InitializeValidation gets a fresh manager from the base and then adds the Name length rule.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class CAlarmB30 : Rennetix.Services.CCfgSectionContentChildBase
    {
        /// <summary>
        /// Prefix joined with an Acknowledgment member name to form each choice's string id:
        /// "Acknowledgment_" + "ModbusOnly" gives "Acknowledgment_ModbusOnly".
        /// </summary>
        protected const string AcknowledgementMethodString = "Acknowledgment_";

        public CAlarmB30()
        {
            // This is a virtual call, so in a subclass such as CAnalogAlarmEE100 the override runs
            // here, before the subclass constructor body.
            this.AssignAvailableAcknowledgementMethod();
            // The base constructor has already created the dictionary. Add throws if a "Name" key
            // is already present.
            this.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem());
        }

        [DataMember]
        public YesNoStatus Status { get; set; }

        [DataMember]
        public B30Criticality Criticality { get; set; }

        [DataMember]
        public Acknowledgment AcknowledgementMethod { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableAcknowledgementMethod { get; set; }
        
        [DataMember]
        public Inputs InputAcknowledgement { get; set; }

        [DataMember]
        public Outputs OutputReport { get; set; }

        [DataMember]
        public int NoOfDeviceInput { get; set; }

        [DataMember]
        public int NoOfDeviceOutput { get; set; }

        [DataMember]
        [AttrJBusVersionDependent]
        public string Name { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableInputList { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableOutputList { get; set; }

        protected virtual void AssignAvailableAcknowledgementMethod()
        {
            // Replaces any earlier list and then adds three choices. Their Value numbers are
            // written literally, not read from the enum.
            this.AvailableAcknowledgementMethod = new List<EnumValue>();
            this.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = 0, EnumStringId = CAlarmB30.AcknowledgementMethodString + Acknowledgment.None.ToString() });
            this.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = 1, EnumStringId = CAlarmB30.AcknowledgementMethodString + Acknowledgment.ModbusOnly.ToString() });
            this.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = 2, EnumStringId = CAlarmB30.AcknowledgementMethodString + Acknowledgment.LogicalInput.ToString() });
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            Ixvetia.Validation.ValidationManager validationManager = this.ValidationManager;
            
            #region InfoCht rules
            validationManager.SetRuleFor<string>(() => Name,
                                                 new Ixvetia.Validation.LengthOfStringValidator(1, 32),
                                                 "EciAnaLogicalInputNameLengthValidation",
                                                 new List<string>() { 1.ToString(), 32.ToString() });
            #endregion
        }
    }
}
