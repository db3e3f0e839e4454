/*
 * Configuration section content describing one output by name, source, type and delay.
 * InitializeValidation registers a range rule on Delay and a length rule on Name with the base
 * validation manager, and the section's display Value is the output name.
 */
using System.Runtime.Serialization;
using System;
using Ixvetia.Validation;  
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentOutputECI : CCfgSectionContentBase, ICfgSectionContentOutput
    {
        public CSectionContentOutputECI()
        {

        }

        [DataMember]
        public string Name { get; set; }
        private OutputSource source;
        [DataMember]
        public OutputSource Source { get { return source; } set { source = value; } }

        [DataMember]
        public OutputType Type { get; set; }

        [DataMember]
        public int Delay { get; set; }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // Delay is checked against 0 and 999, and the same bounds are passed as strings to
            // fill the named message.
            ValidationManager.SetRuleFor<int>(() => Delay, new RangeValidator<int>(0, 999), "EciOutputDelayRangeValidation", 0.ToString(), 999.ToString());
            ValidationManager.SetRuleFor<string>(() => Name, new LengthOfStringValidator(1, 10), "EciOutputNameLengthValidation", 1.ToString(), 10.ToString());
        }

        public override string Value
        {
            get
            {
                // Returns Name unchanged, so it is null until a name is set.
                return Name;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
    }
}
