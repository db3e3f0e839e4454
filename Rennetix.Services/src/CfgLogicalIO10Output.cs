/*
 * Describes one configurable logical output as a data contract. It holds the chosen mode, output
 * type, output mode, pulse length and name, plus lists of allowed choices for output type, output
 * mode and logical mode. The constructor fills the lists through three protected virtual methods,
 * so a subclass's override of any of them also runs from this constructor. InitializeValidation
 * adds only a 1-to-32 character rule for Name.
 */
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgLogicalIO10Output : CfgInputOutputBase
    {
        #region Private Variables

        private string InputTypeStr = "InputType_";
        private string ModeStr = "LogicalIOMode_";


        #endregion Private Variables

        /// <summary>
        /// These virtual calls run during construction. In a subclass, the override runs before the
        /// subclass constructor body and reads the subclass's own fields, which C# initializes
        /// before this constructor is called.
        /// </summary>
        public CfgLogicalIO10Output()
        {
            AssignAvailableOutputType();
            AssignAvailableOutputMode();
            AssignAvailableLogicalMode();
        }


        [DataMember]
        public LogicalIOFunction Mode { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableOutPutType { get; set; }

        [DataMember]
        public OutputType IOType { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableOutPutMode { get; set; }

        [DataMember]
        public LogicalOutputMode OutputMode { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableLogicalIOMode { get; set; }

        [DataMember]
        public double PulseLength { get; set; }

        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Each call creates a new manager and discards earlier rules. PulseLength and the enum
        /// settings get no rules here.
        /// </summary>
        public override void InitializeValidation()
        {
            // Validation rule Initialization.
            ValidationManager = new ValidationManager();

            ValidationManager.SetRuleFor<string>(() => Name, new LengthOfStringValidator(1, 32), "EciAnaLogicalInputNameLengthValidation", new List<string>(){
             1.ToString(),
             32.ToString(),
            });
           
        }

        protected virtual void AssignAvailableOutputType()
        {
            AvailableOutPutType = new List<EnumValue>();

            // Output types reuse the "InputType_" prefix, giving the keys "InputType_NO" and
            // "InputType_NC".
            AvailableOutPutType.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = this.InputTypeStr + OutputType.NO.ToString(),

            });
            AvailableOutPutType.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = this.InputTypeStr + OutputType.NC.ToString(),

            });
        }

        /// <summary>
        /// Output modes also use the "InputType_" prefix, so their keys are "InputType_State" and
        /// "InputType_Pulse".
        /// </summary>
        protected virtual void AssignAvailableOutputMode()
        {
            AvailableOutPutMode = new List<EnumValue>();

            AvailableOutPutMode.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = this.InputTypeStr + LogicalOutputMode.State.ToString(),

            });
            AvailableOutPutMode.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = this.InputTypeStr + LogicalOutputMode.Pulse.ToString(),

            });

           
        }

        /// <summary>
        /// Offers None at Value 0 and OutputAlarmReport at Value 6, so Value does not match list
        /// position.
        /// </summary>
        protected virtual void AssignAvailableLogicalMode()
        {
            AvailableLogicalIOMode = new List<EnumValue>();

            AvailableLogicalIOMode.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = this.ModeStr + LogicalIOFunction.None.ToString(),

            });
            AvailableLogicalIOMode.Add(new EnumValue()
            {
                Value = 6,
                EnumStringId = this.ModeStr + LogicalIOFunction.OutputAlarmReport.ToString(),

            });
        }

       

       
    }
}
