/*
 * Configures one logical input as a serializable data contract built on CfgInputOutputBase: its
 * name, logical mode, contact type, pulse-meter weight and unit, on/off time, a second name, and
 * two plain integers. The constructor fills three option lists of EnumValue entries (pulse units,
 * contact types, modes) and registers Name in the property dependency dictionary inherited from
 * the base class. Range and length rules exist only after InitializeValidation runs, which creates
 * a new ValidationManager and binds four rules to this object's properties. The enums declared
 * alongside supply the integer values that those lists and properties use.
 */
using System.Collections.Generic;
using Ixvetia.Validation;
using System.Linq.Expressions;
using Rennetix;
using System.Runtime.Serialization;


namespace Rennetix.Services
{	
	/// <summary>
	/// Values are explicit and not contiguous: 3 to 5 are unused, and PulseMeter is 6.
	/// </summary>
	public enum LogicalIOMode
	{
        BinStateAndPulseMeter = 0,
        TopSynchro = 1,
        TripBreaker = 2,
        PulseMeter = 6,
    }
	
	/// <summary>
	/// Values run from 0 to 24 without gaps. The eight base units and CustomUnit come first, then
	/// the same eight units with a k prefix and then with an M prefix, in the same order: Wh is 0,
	/// kWh is 9 and MWh is 17. None is last, at 24.
	/// </summary>
	public enum PulseUnit
	{
        Wh = 0,
        varh = 1,
        VAh = 2,
        m3 = 3,
        Nm3 = 4,
        J = 5,
        Imp = 6,
        L
        = 7,
        CustomUnit = 8,
        kWh = 9,
        kvarh = 10,
        kVAh = 11,
        km3 = 12,
        kNm3 = 13,
        kJ = 14,
        kImp = 15,
        kL = 16,
        MWh = 17,
        Mvarh = 18,
        MVAh = 19,
        Mm3 = 20,
        MNm3 = 21,
        MJ = 22,
        MImp = 23,
        None = 24,
    }
	
	[DataContract]
    public class CfgLogicalInput : CfgInputOutputBase
	{
		ValidationManager validationManager;
		IList<EnumValue> cfgAvailablePulseUnit;
		IList<EnumValue> cfgAvailableInputType;
		IList<EnumValue> cfgAvailableLogicalIOMode;
		string cfgName;
		LogicalIOMode cfgMode;
		InputType cfgIOType;
		double cfgPulseMeterWeight;
		PulseUnit cfgPulseMeterUnit;
		double cfgTimeOnOff;
		string cfgMultiFluidName;
		int cfgNature;
		int cfgUsage;
        string PulseUnitstr = "PulseUnit_";
        string InputTypeStr = "InputType_";
        string ModeStr = "LogicalIOMode_";
		
		public CfgLogicalInput()
		{
			AssignAvailablePulseUnit();
			AssignAvailableInputType();
			AssignAvailableLogicalMode();
            // Adds an entry to the inherited dictionary, keyed by the literal property name
            // "Name".
            PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem());
		}
		/// <summary>
		/// This class keeps its own field. InitializeValidation sets the manager through this
		/// property and then adds rules through the field; both refer to the same object because
		/// the setter writes that field.
		/// </summary>
		public ValidationManager ValidationManager
		{
		  get{return validationManager;}
		  set{validationManager = value;}
		}
        [DataMember]
        public IList<EnumValue> AvailablePulseUnit
		{
		  get{return cfgAvailablePulseUnit;}
		  set{cfgAvailablePulseUnit = value;}
		}
        [DataMember]
        public IList<EnumValue> AvailableInputType
		{
		  get{return cfgAvailableInputType;}
		  set{cfgAvailableInputType = value;}
		}
        [DataMember]
        public IList<EnumValue> AvailableLogicalIOMode
		{
		  get{return cfgAvailableLogicalIOMode;}
		  set{cfgAvailableLogicalIOMode = value;}
		}
        [AttrJBusVersionDependent]
        [DataMember]
		public string Name 
		{
			get { return cfgName; }
			set {cfgName = value;}
		}
        /// <summary>
        /// Each call discards the earlier manager and its rules, then registers four rules. Each
        /// rule pairs the property named by the lambda with a validator, a message id, and the
        /// bound values as strings for use in that message.
        /// </summary>
        public override void InitializeValidation()
        {
            ValidationManager = new ValidationManager(); 
            // Name and MultiFluidName share the same length bounds, 1 and 32, and the same message
            // id.
            validationManager.SetRuleFor<string>(() => Name, new LengthOfStringValidator(1, 32), "EciAnaLogicalInputNameLengthValidation", new List<string>() { 1.ToString(), 32.ToString() });
            validationManager.SetRuleFor<string>(() => MultiFluidName, new LengthOfStringValidator(1, 32), "EciAnaLogicalInputNameLengthValidation", new List<string>() { 1.ToString(), 32.ToString() });
            // A freshly constructed object holds 0 in both doubles. That is the lower bound for
            // PulseMeterWeight, but TimeOnOff's lower bound of 0.03 sits above that default.
            validationManager.SetRuleFor<double>(() => PulseMeterWeight, new RangeValidator<double>(0, 9999), "PulseMeterWeightValueError", new List<string>(){0.ToString(),9999.ToString()});
            // The bounds are converted to text with the current culture, so 0.03 may appear as
            // 0,03 where a comma is the decimal separator.
            validationManager.SetRuleFor<double>(() => TimeOnOff, new RangeValidator<double>(0.03d, 9999d), "TimeOnOffValueValueError", new List<string>() { 0.03.ToString(), 9999.ToString() });
        }
        
		/// <summary>
		/// Each entry's Value equals the integer of the PulseUnit member named in its id, so
		/// casting Value back to PulseUnit returns that member; for example, 9 pairs with
		/// PulseUnit_kWh.
		/// </summary>
		void AssignAvailablePulseUnit()
		{
            AvailablePulseUnit = new List<EnumValue>();
            AvailablePulseUnit.Add(new EnumValue() { Value = 0, EnumStringId = PulseUnitstr + PulseUnit.Wh.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 1, EnumStringId = PulseUnitstr + PulseUnit.varh.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 2, EnumStringId = PulseUnitstr + PulseUnit.VAh.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 3, EnumStringId = PulseUnitstr + PulseUnit.m3.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 4, EnumStringId = PulseUnitstr + PulseUnit.Nm3.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 5, EnumStringId = PulseUnitstr + PulseUnit.J.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 6, EnumStringId = PulseUnitstr + PulseUnit.Imp.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 7, EnumStringId = PulseUnitstr + PulseUnit.L.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 8, EnumStringId = PulseUnitstr + PulseUnit.CustomUnit.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 9, EnumStringId = PulseUnitstr + PulseUnit.kWh.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 10, EnumStringId = PulseUnitstr + PulseUnit.kvarh.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 11, EnumStringId = PulseUnitstr + PulseUnit.kVAh.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 12, EnumStringId = PulseUnitstr + PulseUnit.km3.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 13, EnumStringId = PulseUnitstr + PulseUnit.kNm3.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 14, EnumStringId = PulseUnitstr + PulseUnit.kJ.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 15, EnumStringId = PulseUnitstr + PulseUnit.kImp.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 16, EnumStringId = PulseUnitstr + PulseUnit.kL.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 17, EnumStringId = PulseUnitstr + PulseUnit.MWh.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 18, EnumStringId = PulseUnitstr + PulseUnit.Mvarh.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 19, EnumStringId = PulseUnitstr + PulseUnit.MVAh.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 20, EnumStringId = PulseUnitstr + PulseUnit.Mm3.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 21, EnumStringId = PulseUnitstr + PulseUnit.MNm3.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 22, EnumStringId = PulseUnitstr + PulseUnit.MJ.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 23, EnumStringId = PulseUnitstr + PulseUnit.MImp.ToString()});
            AvailablePulseUnit.Add(new EnumValue() { Value = 24, EnumStringId = PulseUnitstr + PulseUnit.None.ToString()});
		}
		/// <summary>
		/// Offers the same two choices as the switch input: NO as 0 and NC as 1.
		/// </summary>
		void AssignAvailableInputType()
		{
            AvailableInputType = new List<EnumValue>();
            AvailableInputType.Add(new EnumValue() { Value = 0, EnumStringId = InputTypeStr + InputType.NO.ToString() });
            AvailableInputType.Add(new EnumValue() { Value = 1, EnumStringId = InputTypeStr + InputType.NC.ToString() });
		}
		/// <summary>
		/// Entries are added in the order 0, 6, 1, 2, so PulseMeter appears second even though its
		/// Value is the largest. Anything that reads this list in order sees that sequence, not
		/// numeric order.
		/// </summary>
		void AssignAvailableLogicalMode()
		{
            AvailableLogicalIOMode = new List<EnumValue>();
            AvailableLogicalIOMode.Add(new EnumValue() { Value = 0, EnumStringId = ModeStr + LogicalIOMode.BinStateAndPulseMeter.ToString() });
            AvailableLogicalIOMode.Add(new EnumValue() { Value = 6, EnumStringId = ModeStr + LogicalIOMode.PulseMeter.ToString() });
            AvailableLogicalIOMode.Add(new EnumValue() { Value = 1, EnumStringId = ModeStr + LogicalIOMode.TopSynchro.ToString() });
            AvailableLogicalIOMode.Add(new EnumValue() { Value = 2, EnumStringId = ModeStr + LogicalIOMode.TripBreaker.ToString() });
		}
        /// <summary>
        /// Holds the mode as the enum type, and an integer such as 3 casts to LogicalIOMode without
        /// error even though no member has that value.
        /// </summary>
        [DataMember]
        public LogicalIOMode Mode
        {
            get { return cfgMode; }
            set { cfgMode = value; }
        }
        [DataMember]
		public InputType IOType
		{
			get { return cfgIOType; }
			set {cfgIOType = value;}
		}
        /// <summary>
        /// The 0 to 9999 range is checked only by the rule from InitializeValidation; the setter
        /// accepts any double.
        /// </summary>
        [DataMember]
		public double PulseMeterWeight
		{
			get { return cfgPulseMeterWeight; }
			set {cfgPulseMeterWeight = value;}
		}
        [DataMember]
		public PulseUnit PulseMeterUnit
		{
			get { return cfgPulseMeterUnit; }
			set {cfgPulseMeterUnit = value;}
		}
        /// <summary>
        /// As with the weight, the setter stores any value, and the 0.03 to 9999 range applies only
        /// through the validation manager.
        /// </summary>
        [DataMember]
		public double TimeOnOff
		{
			get { return cfgTimeOnOff; }
			set {cfgTimeOnOff = value;}
		}   
        [AttrJBusVersionDependent]
        [DataMember]
        public string MultiFluidName
        {
            get { return cfgMultiFluidName; }
            set { cfgMultiFluidName = value; }
        }
        /// <summary>
        /// Nature and Usage are plain integers with no option list or rule in this class.
        /// </summary>
        [DataMember]
        public int Nature
        {
            get { return cfgNature; }
            set { cfgNature = value; }
        }
        [DataMember]
        public int Usage
        {
            get { return cfgUsage; }
            set { cfgUsage = value; }
        }
	}
}
