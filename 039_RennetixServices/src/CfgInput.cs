/*
 * Describes one switch input's configuration as a serializable data contract: the chosen function,
 * the contact state, whether it is external or available, and its index. Construction fills two
 * option lists of EnumValue entries, each pairing an integer Value with a string id built from a
 * prefix and an enum member name, and callers can offer these as choices for InputFunction and
 * InputState. Validation is kept apart from construction: ValidationManager stays null until
 * InitializeValidation runs or a caller assigns one.
 */
using System.Collections.Generic;
using Ixvetia.Validation;
using System.Linq.Expressions;
using Rennetix;
using System.Runtime.Serialization;



namespace Rennetix.Services
{	
	
	/// <summary>
	/// Only NO (0) and NC (1) have explicit values; the remaining members count on from there, so
	/// CONTACT_INPUT is 2 and Voltage is 11. Only NO and NC are offered in the option lists built
	/// in this document.
	/// </summary>
	public enum InputType
	{
		NO = 0,
		NC = 1,
		CONTACT_INPUT,
		Closed,
		INPUT_WITH_CONTACT_NC,
		INPUT_WITH_CONTACT_NO,
		NormallyClosed,
		NormallyOpen,
		Open,
		PULSE_INPUT,
		Potential_Free,
		Voltage,
	}
	
	/// <summary>
	/// Under the data contract only members marked DataMember are serialized, so ValidationManager
	/// and the prefix strings are left out while both option lists travel with the selected values.
	/// </summary>
	[DataContract]
	public class CfgInput
	{	
		ValidationManager validationManager;
		IList<EnumValue> cfgAvailableInputFunctions;
		IList<EnumValue> cfgAvailableInputStates;
		SwitchInputFunction cfgInputFunction;
		InputType cfgInputState;
		bool cfgIsExternal;
		bool cfgIsAvailable;
		int cfgIndexNumber;
        /// <summary>
        /// These prefixes are joined to an enum member name to form each EnumStringId; for example,
        /// InputType_ plus NO gives InputType_NO.
        /// </summary>
        string SwitchInputFunctionstr = "SwitchInputFunction_";
        string InputTypeStr = "InputType_";
		
		/// <summary>
		/// Both lists are built here, so a newly constructed instance has them filled before any
		/// property is read, while the selected function and state keep their enum zero values.
		/// </summary>
		public CfgInput()
		{ 
			AssignAvailableInputFunctions();
			AssignAvailableInputStates();
		}
		public ValidationManager ValidationManager
		{
		  get{return validationManager;}
		  set{validationManager = value;}
		}
        [DataMember]
        public IList<EnumValue> AvailableInputFunctions
		{
		  get{return cfgAvailableInputFunctions;}
		  set{cfgAvailableInputFunctions = value;}
		}
        [DataMember]
        public IList<EnumValue> AvailableInputStates
		{
		  get{return cfgAvailableInputStates;}
		  set{cfgAvailableInputStates = value;}
		}
        /// <summary>
        /// Replaces any existing manager with a new one that has no rules registered; derived types
        /// override this method to add their own rules.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
        }
		/// <summary>
		/// Builds a fresh list on each call and discards any list assigned earlier, including one
		/// set through the property. Entries are ordered by member name rather than by Value:
		/// Alarm1 (10) comes first and None (0) is tenth, and the 23 entries use each Value from 0
		/// to 22 exactly once.
		/// </summary>
		public void AssignAvailableInputFunctions()
		{
            AvailableInputFunctions = new List<EnumValue>();
            AvailableInputFunctions.Add(new EnumValue() { Value = 10, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Alarm1.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 11, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Alarm2.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 5, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.ExternalOrderOffLoad.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 4, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.ExternalOrderOnLoad.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 12, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Fault1.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 13, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Fault2.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 1, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Inhibition.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 18, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.LoadShedding.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 14, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.MSR.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 0, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.None.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 15, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.OA1.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 16, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.OA2.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 7, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.PRI.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 17, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.RST.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 6, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.RTC.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 8, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Source1Available.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 9, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Source2Available.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 3, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TestOffLoad.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 2, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TestOnLoad.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 19, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TimeRange1Validate.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 20, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TimeRange2Validate.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 21, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TimeRange3Validate.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = 22, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TimeRange4Validate.ToString() });
		}
		/// <summary>
		/// Offers just two states: Value 0 with id InputType_NO and Value 1 with id InputType_NC,
		/// matching the integer values of those InputType members.
		/// </summary>
		void AssignAvailableInputStates()
		{
            AvailableInputStates = new List<EnumValue>();
            AvailableInputStates.Add(new EnumValue() { Value = 0, EnumStringId = InputTypeStr + InputType.NO.ToString() });
            AvailableInputStates.Add(new EnumValue() { Value = 1, EnumStringId = InputTypeStr + InputType.NC.ToString() });
		}
        [DataMember]
        public SwitchInputFunction InputFunction
        {
            get { return cfgInputFunction; }
            set { cfgInputFunction = value; }
        }
        /// <summary>
        /// Stored as the full InputType enum, so the property is not limited to NO and NC even
        /// though the option list offers only those two.
        /// </summary>
        [DataMember]
        public InputType InputState
        {
            get { return cfgInputState; }
            set { cfgInputState = value; }
        }
        [DataMember]
        public bool IsExternal
        {
            get { return cfgIsExternal; }
            set { cfgIsExternal = value; }
        }
        [DataMember]
        public bool IsAvailable
        {
            get { return cfgIsAvailable; }
            set { cfgIsAvailable = value; }
        }
        /// <summary>
        /// A plain integer with no range rule in this class; it defaults to 0.
        /// </summary>
        [DataMember]
        public int IndexNumber
        {
            get { return cfgIndexNumber; }
            set { cfgIndexNumber = value; }
        }
	}
}
