/*
 * Holds the HMI configuration section as a data contract whose DataMember properties carry display
 * language, backlight intensity and timeout, contrast and sensitivity. Construction fills
 * AvailableLanguages from DisplayLanguage, and InitializeValidation adds backlight range rules
 * after the base class registers its own. Value, DefaultUnit and ToFormattedString return empty
 * strings, so the settings are read only through the typed properties.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentHMI : CCfgSectionContentBase, ICfgSectionContentHMI
    {
        /// <summary>
        /// Prefix for each language's EnumStringId; joined with French it gives
        /// "DisplayLanguage_French".
        /// </summary>
        public const string DISPLAY_LANGUAGE_STR = "DisplayLanguage_";

        /// <summary>
        /// A new instance starts with the full language list. DataContractSerializer does not run
        /// constructors when deserializing, so a deserialized instance holds only the list the data
        /// carried.
        /// </summary>
        public CSectionContentHMI()
        {
            AssignAvailableLanguages();
        }

        [DataMember]
        public DisplayLanguage Language { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableLanguages { get; set; }

        [DataMember]
        public int BackLightIntensity { get; set; }

        [DataMember]
        public int BackLightTimeOut { get; set; }
        
        [DataMember]
        public Contrast Contrast { get; set; }

        [DataMember]
        public Sensitivity Sensitivity { get; set; }

        /// <summary>
        /// Always empty, because ToString on an empty string returns it unchanged whatever the
        /// culture. ToFormattedString below ignores its arguments and returns this.
        /// </summary>
        public override string Value
        {
            get
            {
                var s = string.Empty;
                return s.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Replaces any earlier list with all nine DisplayLanguage members in enum order. Each
        /// entry stores the integer and the prefixed name; for example, Polish gives Value 4 and
        /// "DisplayLanguage_Polish". A member added to DisplayLanguage is not offered until a
        /// matching line is added here.
        /// </summary>
        private void AssignAvailableLanguages()
        {
            AvailableLanguages = new List<EnumValue>();

            AvailableLanguages.Add(new EnumValue() { Value = (int)DisplayLanguage.English, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.English.ToString() });
            AvailableLanguages.Add(new EnumValue() { Value = (int)DisplayLanguage.French, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.French.ToString() });
            AvailableLanguages.Add(new EnumValue() { Value = (int)DisplayLanguage.German, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.German.ToString() });
            AvailableLanguages.Add(new EnumValue() { Value = (int)DisplayLanguage.Italian, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Italian.ToString() });
            AvailableLanguages.Add(new EnumValue() { Value = (int)DisplayLanguage.Polish, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Polish.ToString() });
            AvailableLanguages.Add(new EnumValue() { Value = (int)DisplayLanguage.Spanish, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Spanish.ToString() });
            AvailableLanguages.Add(new EnumValue() { Value = (int)DisplayLanguage.Turkish, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Turkish.ToString() });
            AvailableLanguages.Add(new EnumValue() { Value = (int)DisplayLanguage.Flemish, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Flemish.ToString() });
            AvailableLanguages.Add(new EnumValue() { Value = (int)DisplayLanguage.Chinese, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Chinese.ToString() });
        }

        /// <summary>
        /// The base rules are registered first. Only the two backlight integers get range rules
        /// here, each with a message id and its two bounds passed as strings; Language, Contrast
        /// and Sensitivity get no rule.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
            ValidationManager.SetRuleFor(() => BackLightIntensity,
                                         new RangeValidator<int>(0, 75),
                                         "ECIHMIBackLigthIntensityRangeValidation", new List<string>() { 0.ToString(), 75.ToString() });
            ValidationManager.SetRuleFor(() => BackLightTimeOut,
                                         new RangeValidator<int>(1, 120),
                                         "ECIHMIBackLightTimeOutRangeValidation", new List<string>() { 1.ToString(), 120.ToString() });
        }
    }
}
