/*
 * Describes one digital input's settings as a data contract, together with the option lists a user
 * picks from for its type, label and active state. The constructor fills the type and active-state
 * lists. The label list is not built there and stays null until InputType is assigned. The
 * InputType setter then chooses between the info labels and the alarm labels. InitializeValidation
 * separately adds a range rule on AlarmSpecifiedTime.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgInputA17IN
    {

        #region Protected Members

        /// <summary>
        /// Each prefix is joined with an enum member name to form a string id, e.g. InputLabel_
        /// plus BreakerTrip gives InputLabel_BreakerTrip.
        /// </summary>
        protected const string InputCfgStr = "InputCfg_";
        protected const string InputLabelStr = "InputLabel_";
        protected const string ActiveStateStr = "ActiveState_";

        #endregion

        #region Private Members
        /// <summary>
        /// Backing field for InputType, so the setter can refresh AvailableInputLabel after storing
        /// the value.
        /// </summary>
        InputCfg inputType;
        #endregion

        #region Constructor

        public CfgInputA17IN()
        {
            ValidationManager validationManager = new ValidationManager();
            AssignAvailableInputActiveState();
            AssignAvailableInputType();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Replaces the list on each call. The Values 0 to 3 follow the order in which the entries
        /// are added here.
        /// </summary>
        public void AssignAvailableInputType()
        {
            AvailableInputType = new List<EnumValue>();
            AvailableInputType.Add(new EnumValue { Value = 0, EnumStringId = InputCfgStr + InputCfg.NotUsed.ToString() });
            AvailableInputType.Add(new EnumValue { Value = 1, EnumStringId = InputCfgStr + InputCfg.Pulse.ToString() });
            AvailableInputType.Add(new EnumValue { Value = 2, EnumStringId = InputCfgStr + InputCfg.Info.ToString() });
            AvailableInputType.Add(new EnumValue { Value = 3, EnumStringId = InputCfgStr + InputCfg.Alarm.ToString() });
        }
        public void AssignAvailableInputActiveState()
        {
            AvailableInputActiveState = new List<EnumValue>();
            AvailableInputActiveState.Add(new EnumValue { Value = 0, EnumStringId = ActiveStateStr + ActiveState.Open.ToString() });
            AvailableInputActiveState.Add(new EnumValue { Value = 1, EnumStringId = ActiveStateStr + ActiveState.Close.ToString() });
            AvailableInputActiveState.Add(new EnumValue { Value = 2, EnumStringId = ActiveStateStr + ActiveState.RisingEdge.ToString() });
            AvailableInputActiveState.Add(new EnumValue { Value = 3, EnumStringId = ActiveStateStr + ActiveState.FailingEdge.ToString() });
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// NotUsed, Pulse and Info share the info label list, so the choices change only when
        /// moving to or from Alarm. Any other value gives an empty list. InputLabel itself is not
        /// reset, so it may keep a label that is absent from the new list.
        /// </summary>
        private void UpdateForInputTypeChange(InputCfg value)
        {
            switch (value)
            {
                case InputCfg.NotUsed:
                case InputCfg.Pulse:
                case InputCfg.Info:
                    AvailableInputLabel = GetInputLabelAccordingToInputTypeInfo();
                    break;
                case InputCfg.Alarm:
                    AvailableInputLabel = GetInputLabelAccordingToInputTypeAlarm();
                    break;
                default:
                    AvailableInputLabel = new List<EnumValue>();
                    break;
            }
        }
        
        /// <summary>
        /// Alarm labels use Values 4 to 6, which do not overlap the info labels' 0 to 3. A numeric
        /// value therefore names one label whichever list it came from.
        /// </summary>
        private IList<EnumValue> GetInputLabelAccordingToInputTypeAlarm()
        {
            IList<EnumValue> list = new List<EnumValue>();
            list.Add(new EnumValue { Value = 4, EnumStringId = InputLabelStr + InputLabel.BreakerTrip.ToString() });
            list.Add(new EnumValue { Value = 5, EnumStringId = InputLabelStr + InputLabel.MoltenFuse.ToString() });
            list.Add(new EnumValue { Value = 6, EnumStringId = InputLabelStr + InputLabel.GenericAlarm.ToString() });
            
            return list;
        }
        /// <summary>
        /// Builds a fresh list on each call, so separate inputs never share one list instance.
        /// </summary>
        private IList<EnumValue> GetInputLabelAccordingToInputTypeInfo()
        {
            IList<EnumValue> list = new List<EnumValue>();
            list.Add(new EnumValue { Value = 0, EnumStringId = InputLabelStr + InputLabel.BreakerOff.ToString() });
            list.Add(new EnumValue { Value = 1, EnumStringId = InputLabelStr + InputLabel.SystemReady.ToString() });
            list.Add(new EnumValue { Value = 2, EnumStringId = InputLabelStr + InputLabel.SystemOff.ToString() });
            list.Add(new EnumValue { Value = 3, EnumStringId = InputLabelStr + InputLabel.ContacterOff.ToString() });

            return list;
        }
        #endregion

        #region ViewModel Related Properties
        
        /// <summary>
        /// With no explicit Order, the data contract serializer reads members alphabetically.
        /// AvailableInputLabel is therefore read before this setter runs and is then replaced by
        /// the rebuilt list.
        /// </summary>
        [DataMember]
        public InputCfg InputType
        {
            get { return inputType; }
            set
            {
                inputType = value;
                UpdateForInputTypeChange(value);
            }
        }

        [DataMember]
        public InputLabel InputLabel { get; set; }

                
        [DataMember]
        public ActiveState InputActiveState { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableInputType { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableInputLabel { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableInputActiveState { get; set; }

        [DataMember]
        public double AlarmSpecifiedTime { get; set; }
        
        /// <summary>
        /// Not a data member. It is null after construction and after deserialization until
        /// InitializeValidation runs.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        public void InitializeValidation()
        {
            // Each call creates a new manager and discards rules added earlier. The message
            // arguments come from ToString under the current culture, so 99.9 may appear with a
            // comma as the decimal separator.
            ValidationManager = new ValidationManager();
            // The validator accepts 1 to 99.9, matching the bounds shown in the message arguments.
            ValidationManager.SetRuleFor(() => AlarmSpecifiedTime, new RangeValidator<double>(1, 99.9), "DirisDeviceAlarmSpecifiedTimeRangeValidation", new List<string>() { 1.ToString(), 99.9.ToString() });
        }
        #endregion
    }

  
}
