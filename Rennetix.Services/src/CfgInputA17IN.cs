/*
 * Describes one configurable input: its type, label, active state and alarm time, plus the choice
 * lists each is picked from. The constructor fills the fixed type and active-state lists. The
 * label list depends on the type and is rebuilt whenever InputType is set, choosing between an
 * info list and an alarm list. AvailableInputLabel stays null until InputType is first set, and
 * ValidationManager stays null until InitializeValidation runs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgInputA17IN
    {
        /// <summary>
        /// This backing field lets the InputType setter also refresh the label choices.
        /// </summary>
        private InputCfg inputType;
        protected const string InputCfgStr = "InputCfg_";
        protected const string InputLabelStr = "InputLabel_";
        protected const string ActiveStateStr = "ActiveState_";

        public CfgInputA17IN()
        {
            ValidationManager validationManager = new ValidationManager();

            AssignAvailableInputActiveState();
            AssignAvailableInputType();
        }

        [DataMember]
        public InputCfg InputType
        {
            get { return inputType; }
            set
            {
                inputType = value;

                // Runs after the field is stored, and setting the same type again still builds a
                // new label list. No Order is set on the members, so the data contract reads them
                // alphabetically. InputType is therefore read after AvailableInputLabel, and the
                // list rebuilt here replaces the one that was read.
                UpdateForInputTypeChange(value);
            }
        }

        [DataMember]
        public InputLabel InputLabel
        {
            get;
            set;
        }

        [DataMember]
        public ActiveState InputActiveState
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableInputType
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableInputLabel
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableInputActiveState
        {
            get;
            set;
        }

        [DataMember]
        public double AlarmSpecifiedTime
        {
            get;
            set;
        }

        /// <summary>
        /// Values 0 to 3 are NotUsed, Pulse, Info and Alarm; the chosen value decides which label
        /// list is built.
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
            // Builds a new list of four states with values 0 to 3; for example, value 2 gets the
            // key ActiveState_RisingEdge.
            AvailableInputActiveState = new List<EnumValue>();
            AvailableInputActiveState.Add(new EnumValue { Value = 0, EnumStringId = ActiveStateStr + ActiveState.Open.ToString() });
            AvailableInputActiveState.Add(new EnumValue { Value = 1, EnumStringId = ActiveStateStr + ActiveState.Close.ToString() });
            AvailableInputActiveState.Add(new EnumValue { Value = 2, EnumStringId = ActiveStateStr + ActiveState.RisingEdge.ToString() });
            AvailableInputActiveState.Add(new EnumValue { Value = 3, EnumStringId = ActiveStateStr + ActiveState.FailingEdge.ToString() });
        }

        private void UpdateForInputTypeChange(InputCfg value)
        {
            // NotUsed, Pulse and Info all get the same info labels, and only Alarm gets the alarm
            // labels. Any value outside these four, such as a cast integer 7, leaves an empty list
            // rather than null.
            switch (value)
            {
                case InputCfg.NotUsed:
                    AvailableInputLabel = GetInputLabelAccordingToInputTypeInfo();
                    break;
                case InputCfg.Pulse:
                    AvailableInputLabel = GetInputLabelAccordingToInputTypeInfo();
                    break;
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

        private IList<EnumValue> GetInputLabelAccordingToInputTypeAlarm()
        {
            // Alarm labels take values 4 to 6, after the info labels' 0 to 3, so every label value
            // is distinct across both lists.
            IList<EnumValue> availableInputLabel = new List<EnumValue>();
            availableInputLabel.Add(new EnumValue { Value = 4, EnumStringId = InputLabelStr + InputLabel.BreakerTrip.ToString() });
            availableInputLabel.Add(new EnumValue { Value = 5, EnumStringId = InputLabelStr + InputLabel.MoltenFuse.ToString() });
            availableInputLabel.Add(new EnumValue { Value = 6, EnumStringId = InputLabelStr + InputLabel.GenericAlarm.ToString() });

            return availableInputLabel;
        }

        private IList<EnumValue> GetInputLabelAccordingToInputTypeInfo()
        {
            // Returns a new list each time, so anyone holding the previous AvailableInputLabel
            // keeps the old object.
            IList<EnumValue> availableInputLabel = new List<EnumValue>();
            availableInputLabel.Add(new EnumValue { Value = 0, EnumStringId = InputLabelStr + InputLabel.BreakerOff.ToString() });
            availableInputLabel.Add(new EnumValue { Value = 1, EnumStringId = InputLabelStr + InputLabel.SystemReady.ToString() });
            availableInputLabel.Add(new EnumValue { Value = 2, EnumStringId = InputLabelStr + InputLabel.SystemOff.ToString() });
            availableInputLabel.Add(new EnumValue { Value = 3, EnumStringId = InputLabelStr + InputLabel.ContacterOff.ToString() });

            return availableInputLabel;
        }

        public ValidationManager ValidationManager { get; set; }

        /// <summary>
        /// Creates a new manager, which replaces any rules added before. AlarmSpecifiedTime is
        /// accepted from 1 to 99.9 inclusive, and the bound text given to the message is 1 and 99.9.
        /// </summary>
        public void InitializeValidation()
        {
            ValidationManager = new ValidationManager();

            // 99.9.ToString() uses the current culture, so the bound text reads 99,9 where the
            // decimal separator is a comma.
            ValidationManager.SetRuleFor(() => AlarmSpecifiedTime, new RangeValidator<double>(1, 99.9), "DirisDeviceAlarmSpecifiedTimeRangeValidation", new List<string>() { 1.ToString(), 99.9.ToString() });
        }
    }
}
