namespace Rennetix.Services
{
    using Rennetix.Services.Setup;
    using Ixvetia.Validation;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Linq.Expressions;

    /// <summary>
    /// Content section of ECI HMI
    /// </summary>
    [DataContract]
    public class CSectionContentHMI : CCfgSectionContentBase, ICfgSectionContentHMI
    {
        #region constant

        /// <summary>
        /// HMI language id string format for translations
        /// </summary>
        public const string DISPLAY_LANGUAGE_STR = "DisplayLanguage_";

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentHMI"/> class.
        /// </summary>
        /// <exception cref="ValidatorException">Generic validator exception</exception>
        public CSectionContentHMI() : base()
        {
            // The language list is filled at construction, so every new instance has nine entries
            // before any deserialization.
            AssignAvailableLanguages();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets language
        /// </summary>
        [DataMember]
        public DisplayLanguage Language { get; set; }

        /// <summary>
        /// Gets or sets available languages
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableLanguages { get; set; }

        /// <summary>
        /// Gets or sets Back light intensity
        /// </summary>
        [DataMember]
        public int BackLightIntensity { get; set; }

        /// <summary>
        /// Gets or sets Back light timeout
        /// </summary>
        [DataMember]
        public int BackLightTimeOut { get; set; }

        /// <summary>
        /// Gets or sets Screensave timeout
        /// </summary>
        [DataMember]
        public int ScreenSaverTimeOut { get; set; }

        /// <summary>
        /// Gets or sets contrast
        /// </summary>
        [DataMember]
        public Contrast Contrast { get; set; }

        /// <summary>
        /// Gets or sets sensitivity
        /// </summary>
        [DataMember]
        public Sensitivity Sensitivity { get; set; }
      #endregion

        #region methods

        /// <summary>
        /// Gets the value.
        /// </summary>
        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                // The value is always empty; ToString with the invariant culture gives back the
                // same empty string.
                return strValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Return the formatted string.
        /// </summary>
        /// <param name="format">The format of the output.</param>
        /// <param name="provider">An object that controls formatting.</param>
        /// <returns>The formatted item.</returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // This returns the empty Value whatever format and provider are passed.
            return Value;
        }

        /// <summary>
        /// Gets the default unit.
        /// </summary>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Assigns available Languages.
        /// </summary>
        private void AssignAvailableLanguages()
        {
            // A new list is assigned each time, replacing any list held before.
            AvailableLanguages = new List<EnumValue>();
            // Each entry pairs a numeric value with a string id such as "DisplayLanguage_English",
            // built by joining the prefix and the enum name.
            AvailableLanguages.Add(new EnumValue { Value = 0, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.English.ToString() });
            AvailableLanguages.Add(new EnumValue { Value = 1, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.French.ToString() });
            AvailableLanguages.Add(new EnumValue { Value = 2, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.German.ToString() });
            AvailableLanguages.Add(new EnumValue { Value = 3, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Italian.ToString() });
            AvailableLanguages.Add(new EnumValue { Value = 4, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Polish.ToString() });
            AvailableLanguages.Add(new EnumValue { Value = 5, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Spanish.ToString() });
            AvailableLanguages.Add(new EnumValue { Value = 6, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Turkish.ToString() });
            AvailableLanguages.Add(new EnumValue { Value = 7, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Flemish.ToString() });
            // The values 0 to 8 are written out by hand and are not taken from the enum, so they
            // must be kept in step with DisplayLanguage if its members change.
            AvailableLanguages.Add(new EnumValue { Value = 8, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.Chinese.ToString() });
        }

        /// <summary>
        /// Initializes the validation.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // Intensity is accepted from 0 to 75 inclusive.
            ValidationManager.SetRuleFor<int>(() => BackLightIntensity, new RangeValidator<int>(0, 75), "ECIHMIBackLigthIntensityRangeValidation", new List<string> { "0", "75" });
            // The time-out is accepted from 1 to 120; a derived HMI section sets a higher lower
            // bound.
            ValidationManager.SetRuleFor<int>(() => BackLightTimeOut, new RangeValidator<int>(1, 120), "ECIHMIBackLightTimeOutRangeValidation", new List<string> { "1", "120" });
            // The screen saver time-out must lie between 240 and 600.
            ValidationManager.SetRuleFor<int>(() => ScreenSaverTimeOut, new RangeValidator<int>(240, 600), "ECIHMIScreenSaverTimeOutRangeValidation", new List<string> { "240", "600" });
        }
        #endregion
    }
}
