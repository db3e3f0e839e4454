namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Ixvetia.Validation;

    /// <summary>
    /// Alarm B30 Config File Object Class
    /// </summary>
    [DataContract]
    public class CAlarmB30 : CCfgSectionContentChildBase
    {
        /// <summary>
        /// prefix in string id for acknowledgement method
        /// </summary>
        protected const string AcknowledgementMethodString = "Acknowledgment_";
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CAlarmB30"/> class.
        /// </summary>
        public CAlarmB30()
        {
            // This virtual call runs a derived override before the derived constructor body. An
            // override must therefore not rely on fields set in the derived constructor.
            this.AssignAvailableAcknowledgementMethod();
            // "Name" is registered as a dependency key, matching the Name property marked as
            // version dependent.
            this.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem());
        }

        /// <summary>
        /// Gets or sets the status of the alarm (enable or disable the alarm)
        /// </summary>
        /// <value>
        /// The status of the alarm.
        /// </value>
        [DataMember]
        public YesNoStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the alarm criticality level.
        /// </summary>
        /// <value>
        /// The alarm criticality level.
        /// </value>
        [DataMember]
        public B30Criticality Criticality { get; set; }

        /// <summary>
        /// Gets or sets the alarm acknowledgement method: None/Modbus/LogicalInput
        /// </summary>
        /// <value>
        /// The alarm acknowledgement method.
        /// </value>
        [DataMember]
        public Acknowledgment AcknowledgementMethod { get; set; }

        /// <summary>
        /// Gets or sets the available acknowledgement method.
        /// </summary>
        /// <value>
        /// The available acknowledgement method.
        /// </value>
        [DataMember]
        public IList<EnumValue> AvailableAcknowledgementMethod { get; set; }

        /// <summary>
        /// Gets or sets the input acknowledgement index (for Acknowledgement Method = LogicalInput).
        /// </summary>
        /// <value>
        /// The input acknowledgement index.
        /// </value>
        [DataMember]
        public Inputs InputAcknowledgement { get; set; }

        /// <summary>
        /// Gets or sets the output report index.
        /// </summary>
        /// <value>
        /// The output report index.
        /// </value>
        [DataMember]
        public Outputs OutputReport { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of input for a device
        /// </summary>
        [DataMember]
        public int NoOfDeviceInput { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of output for a device
        /// </summary>
        [DataMember]
        public int NoOfDeviceOutput { get; set; }
        
        /// <summary>
        /// Gets or sets the alarm name (available only for jBUS->12.8).
        /// </summary>
        /// <value>
        /// The name of the alarm.
        /// </value>
        [DataMember]
        [AttrJBusVersionDependent]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the available input list (used by the combination alarm type).
        /// </summary>
        /// <value>
        /// The available input list.
        /// </value>
        [DataMember]
        public IList<EnumValue> AvailableInputList { get; set; }

        /// <summary>
        /// Gets or sets the available output list  (used by the combination alarm type).
        /// </summary>
        /// <value>
        /// The available output list.
        /// </value>
        [DataMember]
        public IList<EnumValue> AvailableOutputList { get; set; }
        
        /// <summary>
        /// Assign(fill) the values of the list of available acknowledgement method (enumeration).
        /// </summary>
        protected virtual void AssignAvailableAcknowledgementMethod()
        {
            this.AvailableAcknowledgementMethod = new List<EnumValue>();
            // Values 0, 1 and 2 pair with string ids formed as prefix plus enum name, e.g.
            // "Acknowledgment_None". Reordering the enum names changes which id a value shows.
            this.AvailableAcknowledgementMethod.Add(new EnumValue { Value = 0, EnumStringId = AcknowledgementMethodString + Acknowledgment.None.ToString() });
            this.AvailableAcknowledgementMethod.Add(new EnumValue { Value = 1, EnumStringId = AcknowledgementMethodString + Acknowledgment.ModbusOnly.ToString() });
            this.AvailableAcknowledgementMethod.Add(new EnumValue { Value = 2, EnumStringId = AcknowledgementMethodString + Acknowledgment.LogicalInput.ToString() });
        }

        /// <summary>
        /// Initializes the validation manager.
        /// </summary>
        public override void InitializeValidation()
        {
            // Base rules are registered first, and the Name rule is added on top of them.
            base.InitializeValidation();
            // Name must be 1 to 32 characters. The list supplies those bounds as message
            // arguments.
            this.ValidationManager.SetRuleFor(()=> this.Name, new LengthOfStringValidator(1, 32), "EciAnaLogicalInputNameLengthValidation", new List<string> { 1.ToString(), 32.ToString() });
        }
    }
}
