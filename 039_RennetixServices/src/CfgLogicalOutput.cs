/*
 * Configures one logical output as a serializable data contract on CfgInputOutputBase, holding a
 * name and a contact type chosen from a two-entry list built in the constructor.
 * InitializeValidation creates the ValidationManager inherited from the base class and adds a
 * length rule on Name with bounds 1 and 32.
 */
using System.Collections.Generic;
using Ixvetia.Validation;
using System.Linq.Expressions;
using Rennetix;
using System.Runtime.Serialization;

namespace Rennetix.Services
{	
	[DataContract]
	public class CfgLogicalOutput : CfgInputOutputBase
	{
		IList<EnumValue> cfgAvailableInputType;
		InputType cfgIOType;
		string cfgName;
        string InputTypeStr = "InputType_";
		
		public CfgLogicalOutput()
		{
			AssignAvailableInputType();
            // Registers Name in the inherited dependency dictionary, in the same way the logical
            // input does.
            PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem());
		}
        [DataMember]
        public IList<EnumValue> AvailableInputType
		{
		  get{return cfgAvailableInputType;}
		  set{cfgAvailableInputType = value;}
		}
        [DataMember]
        public InputType IOType
        {
            get { return cfgIOType; }
            set { cfgIOType = value; }
        }
        [DataMember]
        [AttrJBusVersionDependent]
        public string Name 
		{
			get { return cfgName; }
			set {cfgName = value;}
		}
        public override void  InitializeValidation()
        {
            ValidationManager = new ValidationManager();
            // This rule reuses the logical input's message id and bounds for the output's name.
            ValidationManager.SetRuleFor<string>(() => Name,new LengthOfStringValidator(1,32),"EciAnaLogicalInputNameLengthValidation", new List<string>() { 1.ToString(), 32.ToString() });
        }
		
		void AssignAvailableInputType()
		{
            AvailableInputType = new List<EnumValue>();
            AvailableInputType.Add(new EnumValue() { Value = 0, EnumStringId = InputTypeStr + InputType.NO.ToString() });
            AvailableInputType.Add(new EnumValue() { Value = 1, EnumStringId = InputTypeStr + InputType.NC.ToString() });
		}
	}
}
