/*
 * Settings for one output: name, source, type and delay, with validation rules on delay and name.
 * Its text value is the Name itself.
 */
using Rennetix.Services.Setup;
using Ixvetia.Validation;
using System;
using System.Collections.Generic;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CSectionContentOutputECI : CCfgSectionContentBase, Rennetix.Services.Setup.ICfgSectionContentOutput
    {
        /// <summary>
        /// Backing field for Source; the property reads and writes it with no checks.
        /// </summary>
        OutputSource source;
        public CSectionContentOutputECI()
        {
        }
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public OutputSource Source
        {
            get
            {
                return source;
            }
            set { source = value; }
        }
        [System.Runtime.Serialization.DataMemberAttribute]
        public OutputType Type { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Delay { get; set; }

        public override void InitializeValidation()
        {
            // The base setup runs first, then the output rules are added: Delay within 0 to 999
            // and Name length 1 to 10.
            base.InitializeValidation();

            this.ValidationManager.SetRuleFor(() => Delay, new RangeValidator<int>(0, 999), "EciOutputDelayRangeValidation", new List<String>() { 0.ToString(), 999.ToString() });
            this.ValidationManager.SetRuleFor(() => Name, new LengthOfStringValidator(1, 10), "EciOutputNameLengthValidation", new List<String>() { 1.ToString(), 10.ToString() });

        }


        public override string Value
        {
            // Returns Name as it is, null included. ToFormattedString ignores its format and
            // provider and returns the same.
            get { return Name; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }
}
