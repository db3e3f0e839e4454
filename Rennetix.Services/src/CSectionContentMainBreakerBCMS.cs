using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Data Contract class CfgSectionContentMainBreaker
    /// </summary>
    [DataContract]
    public class CSectionContentMainBreakerBCMS : CCfgSectionContentBase,ICfgSectionMainBreaker
    {
        #region Costructor
        /// <summary>
        /// Public parameterless constructor for serialization (used by DataContractSerializer).
        /// </summary>
        public CSectionContentMainBreakerBCMS() 
        {
            // MainCTStr is an instance field initializer, which runs before this body, so the
            // prefix is already set when the option ids are built.
            AssignAvailableMainCTOption();
        }
         
        #endregion


        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        [DataMember]
        public BCMSCTOption MainCTOption { get; set; }

        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        [DataMember]
        public bool IsNeutralRequired { get; set; }

        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        [DataMember]
        public bool IsGroundRequired { get; set; }

        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        [DataMember]
        public bool IsCheckCurrentLoss { get; set; }

        /// <summary>
        /// Kept alongside PB1FullLoad and PB2FullLoad; nothing in this class checks it against
        /// them.
        /// </summary>
        [DataMember]
        public int PBCount { get; set; }

        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        [DataMember]
        public int PB1FullLoad { get; set; }

        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        [DataMember]
        public int PB2FullLoad { get; set; }

        /// <summary>
        /// Filled by the constructor, but DataContractSerializer skips constructors, so after
        /// deserialization it holds only what the payload carried.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableMainCTOption { get; set; }
        /// <summary>
        /// Each option's EnumStringId is the prefix plus the enum member name, for example
        /// "BCMSCTOption_OneSetMainOption". Renaming an enum member changes the id to look up.
        /// </summary>
        void AssignAvailableMainCTOption()
        {
            AvailableMainCTOption = new List<EnumValue>();

            AvailableMainCTOption.Add(new EnumValue() { Value = (int)BCMSCTOption.NoSetMainOption, EnumStringId = MainCTStr + (BCMSCTOption.NoSetMainOption).ToString() });
            AvailableMainCTOption.Add(new EnumValue() { Value = (int)BCMSCTOption.OneSetMainOption, EnumStringId = MainCTStr + (BCMSCTOption.OneSetMainOption).ToString() });
            AvailableMainCTOption.Add(new EnumValue() { Value = (int)BCMSCTOption.TwoSetMainOption, EnumStringId = MainCTStr + (BCMSCTOption.TwoSetMainOption).ToString() });

        }

        private string MainCTStr = "BCMSCTOption_";

        /// <summary>
        /// The base rules are set first, then both full-load values get the same inclusive 100 to
        /// 850 range.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // The two bounds are also passed as strings so the message can show them. Keep them
            // equal to the validator limits.
            ValidationManager.SetRuleFor(() => PB1FullLoad, new Ixvetia.Validation.RangeValidator<int>(100, 850), "DirisDeviceFullLoadRangeValidation", new List<string>() { (100).ToString(), (850).ToString() });
            ValidationManager.SetRuleFor(() => PB2FullLoad, new Ixvetia.Validation.RangeValidator<int>(100, 850), "DirisDeviceFullLoadRangeValidation", new List<string>() { (100).ToString(), (850).ToString() });
          
        }

        /// <summary>
        /// Gets the value of CfgSectionContentMainBreaker
        /// </summary>
        public override string Value
        {
            // This section has no single scalar value, so it always reports an empty string.
            get
            {
                string Value = string.Empty;
                return Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }


        /// <summary>
        /// Gets protocol data model content formatted with the given format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="provider">The format provider.</param>
        /// <returns>
        /// The formatted string
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// Gets the default unit of the property.
        /// </summary>
        /// <value>
        /// The default unit.
        /// </value>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

    }
}
