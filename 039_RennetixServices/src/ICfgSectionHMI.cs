/*
 * Holds the settings of an HMI configuration section as a data contract: name, display language,
 * contrast, backlight intensity and timeout, default menu and default screen. It also builds the
 * lists of choices offered for the language and the default screen. Each choice is an EnumValue
 * that pairs an enum member's integer with a string identifier, made of a fixed prefix plus the
 * member's name. Setting DefaultMenu rebuilds AvailableDefaultScreenTypes through
 * UpdateForMenuChange, which picks one of five fixed screen lists. The constructor fills
 * AvailableLanguages, InitializeValidation registers length and range rules, and the Value,
 * ToFormattedString and DefaultUnit overrides all yield empty strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{

    /// <summary>
    /// The content of HMI section.
    /// </summary>
    [DataContract]
    public class CSectionContentHMIECI : CCfgSectionContentBase, ICfgSectionContentHMI
    {
        /// <summary>
        /// Constant for HMI Default Screen enum value string identifier.
        /// </summary>
        public const string HMI_SCREEN_STR = "HMIDefaultScreen_";

        /// <summary>
        /// Constant for Display language enum value string identifier.
        /// </summary>
        public const string DISPLAY_LANGUAGE_STR = "DisplayLanguage_";

        /// <summary>
        /// Backing field for DefaultMenu. It holds the enum's default value until the setter first
        /// runs, and the constructor does not touch it, so AvailableDefaultScreenTypes stays null
        /// on a new instance until DefaultMenu is assigned.
        /// </summary>
        private HMIDefaultMenu menu;

        /// <summary>
        /// Fills AvailableLanguages so that a new instance offers its language choices at once.
        /// DataContractSerializer does not run constructors when it creates an object, so on
        /// deserialization AvailableLanguages is restored from the serialized data instead, since
        /// it is a data member.
        /// </summary>
        public CSectionContentHMIECI()
        {
            // The only call to AssignAvailableLanguages in this class.
            AssignAvailableLanguages();
        }

        /// <summary>
        /// Gets or sets the available default menu.
        /// </summary>
        /// <value>The available default menu.</value>
        [DataMember]
        public IList<EnumValue> AvailableDefaultMenuType { get; set; }

        /// <summary>
        /// Gets or sets the available default screen types.
        /// </summary>
        /// <value>The available default screen types.</value>
        public IList<EnumValue> AvailableDefaultScreenTypes { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>The language.</value>
        [DataMember]
        public DisplayLanguage Language { get; set; }

        /// <summary>
        /// Gets or sets the contrast.
        /// </summary>
        /// <value>The contrast.</value>
        [DataMember]
        public int Contrast { get; set; }

        /// <summary>
        /// Gets or sets the back ligth intensity.
        /// </summary>
        /// <value>The back ligth intensity.</value>
        [DataMember]
        public int BackLigthIntensity { get; set; }

        /// <summary>
        /// Gets or sets the backlight time out.
        /// </summary>
        /// <value>The backlight time out.</value>
        [DataMember]
        public int BackLightTimeOut { get; set; }

        /// <summary>
        /// Gets or sets the default menu.
        /// </summary>
        /// <value>The default menu.</value>
        [DataMember]
        public HMIDefaultMenu DefaultMenu
        {
            // Reading the menu returns the stored field and does not rebuild the screen list.
            get { return menu; }
            set
            {
                menu = value;
                // Every assignment, even of the same menu, replaces AvailableDefaultScreenTypes
                // with a freshly built list. That property is not a data member, and
                // DataContractSerializer sets DefaultMenu through this setter, so this call is how
                // the screen list is rebuilt after deserialization. DefaultScreen is not touched
                // here.
                UpdateForMenuChange(value);
            }
        }

        /// <summary>
        /// Gets or sets the default screen.
        /// </summary>
        /// <value>The default screen.</value>
        [DataMember]
        public HMIDefaultScreen DefaultScreen { get; set; }

        /// <summary>
        /// Gets or sets the available languages.
        /// </summary>
        /// <value>The available languages.</value>
        [DataMember]
        public IList<EnumValue> AvailableLanguages { get; set; }

        /// <summary>
        /// Updates for menu change.
        /// </summary>
        /// <param name="value">The value.</param>
        private void UpdateForMenuChange(HMIDefaultMenu value)
        {
            // Maps each of five known menus to its own fixed screen list. For example, PulseMeters
            // yields 35 entries and System yields 3.
            switch (value)
            {
                case HMIDefaultMenu.PulseMeters:
                    // Each branch assigns a brand-new list, so a reference to the previous list
                    // held elsewhere no longer reflects the current choices.
                    AvailableDefaultScreenTypes = GetScreenAccordingToPulseMeters();
                    break;
                case HMIDefaultMenu.LogicalState:
                    AvailableDefaultScreenTypes = GetScreenAccordingToLogicalState();
                    break;
                case HMIDefaultMenu.AnalogValues:
                    AvailableDefaultScreenTypes = GetScreenAccordingToAnalogValue();
                    break;
                case HMIDefaultMenu.Alarms:
                    AvailableDefaultScreenTypes = GetScreenAccordingToAlarms();
                    break;
                case HMIDefaultMenu.System:
                    AvailableDefaultScreenTypes = GetScreenAccordingToSystem();
                    break;
                // Any other value, such as an integer cast to HMIDefaultMenu that matches none of
                // the five cases, gets an empty list rather than null. After the setter has run,
                // the property is therefore never null.
                default:
                    AvailableDefaultScreenTypes = new List<EnumValue>();
                    break;
            }
        }

        /// <summary>
        /// Gets the screen according to pulse meters.
        /// </summary>
        /// <returns>a list of EnumValue.</returns>
        private IList<EnumValue> GetScreenAccordingToPulseMeters()
        {
            // Builds 35 entries: five screens for each of inputs 1 to 7. They run in input order
            // and, within each input, in the order TotalPartial, DayWeek, MonthYear, LastCustom,
            // Cost. Each EnumStringId is the prefix plus the member name: Input1Cost gives
            // "HMIDefaultScreen_Input1Cost", while Value carries that member's integer. Renaming
            // an HMIDefaultScreen member therefore changes its string identifier.
            IList<EnumValue> screenLinkedToLogicalstate = new List<EnumValue>();
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input1TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1TotalPartial.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input1DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1DayWeek.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input1MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1MonthYear.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input1LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1LastCustom.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input1Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1Cost.ToString() });

            // The same five screens repeat for input 2 and for each later input up to 7.
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input2TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2TotalPartial.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input2DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2DayWeek.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input2MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2MonthYear.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input2LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2LastCustom.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input2Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2Cost.ToString() });

            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input3TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3TotalPartial.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input3DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3DayWeek.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input3MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3MonthYear.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input3LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3LastCustom.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input3Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3Cost.ToString() });

            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input4TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4TotalPartial.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input4DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4DayWeek.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input4MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4MonthYear.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input4LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4LastCustom.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input4Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4Cost.ToString() });

            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input5TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5TotalPartial.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input5DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5DayWeek.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input5MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5MonthYear.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input5LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5LastCustom.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input5Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5Cost.ToString() });

            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input6TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6TotalPartial.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input6DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6DayWeek.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input6MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6MonthYear.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input6LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6LastCustom.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input6Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6Cost.ToString() });

            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input7TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7TotalPartial.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input7DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7DayWeek.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input7MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7MonthYear.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input7LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7LastCustom.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input7Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7Cost.ToString() });

            return screenLinkedToLogicalstate;
        }

        /// <summary>
        /// Gets the screen according to logical state.
        /// </summary>
        /// <returns>a list of EnumValue.</returns>
        private IList<EnumValue> GetScreenAccordingToLogicalState()
        {
            // Builds nine entries: the all-inputs screen first, then inputs 1 to 7, then output 1.
            // These member names use a lowercase "logicalState" suffix, and that spelling carries
            // into the identifier, as in "HMIDefaultScreen_Input3logicalState".
            IList<EnumValue> screenLinkedToLogicalstate = new List<EnumValue>();
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.AllInputsLogicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.AllInputsLogicalState.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input1logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1logicalState.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input2logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2logicalState.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input3logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3logicalState.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input4logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4logicalState.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input5logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5logicalState.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input6logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6logicalState.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input7logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7logicalState.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Output1logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Output1logicalState.ToString() });
            return screenLinkedToLogicalstate;
        }

        /// <summary>
        /// Gets the screen according to analog value.
        /// </summary>
        /// <returns>a list of EnumValue.</returns>
        private IList<EnumValue> GetScreenAccordingToAnalogValue()
        {
            // Only inputs 1 and 2 have analog-value screens, so this list has two entries.
            IList<EnumValue> screenLinkedToLogicalstate = new List<EnumValue>();
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input1AnalogValues, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1AnalogValues.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Input2AnalogValues, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2AnalogValues.ToString() });
            return screenLinkedToLogicalstate;
        }

        /// <summary>
        /// Gets the screen according to alarms.
        /// </summary>
        /// <returns>a list of EnumValue.</returns>
        private IList<EnumValue> GetScreenAccordingToAlarms()
        {
            // Builds ten entries, two for each of events 1 to 5. Within each event, the
            // severity/status screen comes before the date/time screen.
            IList<EnumValue> screenLinkedToLogicalstate = new List<EnumValue>();
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Event1SeverityStatus, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event1SeverityStatus.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Event1DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event1DateTime.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Event2SeverityStatus, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event2SeverityStatus.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Event2DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event2DateTime.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Event3SeverityStatus, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event3SeverityStatus.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Event3DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event3DateTime.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Event4SeverityStatus, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event4SeverityStatus.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Event4DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event4DateTime.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Event5SeverityStatus, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event5SeverityStatus.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Event5DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event5DateTime.ToString() });
            return screenLinkedToLogicalstate;
        }

        /// <summary>
        /// Gets the screen according to system.
        /// </summary>
        /// <returns>a list of EnumValue.</returns>
        private IList<EnumValue> GetScreenAccordingToSystem()
        {
            // Three system screens, in the order DateTime, LastTopSynchroDateTime, Information.
            IList<EnumValue> screenLinkedToLogicalstate = new List<EnumValue>();
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.DateTime.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.LastTopSynchroDateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.LastTopSynchroDateTime.ToString() });
            screenLinkedToLogicalstate.Add(new EnumValue() { Value = (int)HMIDefaultScreen.Information, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Information.ToString() });
            return screenLinkedToLogicalstate;
        }

        /// <summary>
        /// Offers the two display languages, English then French. Each identifier is
        /// DISPLAY_LANGUAGE_STR plus the member name, for example "DisplayLanguage_French", and
        /// Value holds the DisplayLanguage integer.
        /// </summary>
        private void AssignAvailableLanguages()
        {
            // A new list is created on each call, so earlier contents are dropped rather than
            // duplicated.
            AvailableLanguages = new List<EnumValue>();

            AvailableLanguages.Add(new EnumValue() { Value = (int)DisplayLanguage.English, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.English.ToString() });
            AvailableLanguages.Add(new EnumValue() { Value = (int)DisplayLanguage.French, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.French.ToString() });
        }

        /// <summary>
        /// Initializes validation.
        /// </summary>
        public override void InitializeValidation()
        {
            // Base rules are registered first, then the four rules below for this section's own
            // settings.
            base.InitializeValidation();
            // Name is checked by LengthOfStringValidator with bounds 1 and 10. The last argument
            // repeats those bounds as strings next to the message key, so a change to the bounds
            // must be made in both places.
            ValidationManager.SetRuleFor(() => Name,
                                         new LengthOfStringValidator(1, 10),
                                         "ECIHMINameLengthValidation", new List<string>() { 1.ToString(), 10.ToString() });
            // Contrast uses the bounds 1 and 9, again repeated as strings in the argument list.
            ValidationManager.SetRuleFor(() => Contrast,
                                         new RangeValidator<int>(1, 9),
                                         "ECIHMIContrastRangeValidation", new List<string>() { 1.ToString(), 9.ToString() });
            // BackLigthIntensity shares Contrast's bounds of 1 and 9 but has its own message key.
            ValidationManager.SetRuleFor(() => BackLigthIntensity,
                                         new RangeValidator<int>(1, 9),
                                         "ECIHMIBackLigthIntensityRangeValidation", new List<string>() { 1.ToString(), 9.ToString() });
            // BackLightTimeOut uses the wider bounds 1 and 60. None of these four rules covers
            // Language, DefaultMenu or DefaultScreen.
            ValidationManager.SetRuleFor(() => BackLightTimeOut,
                                         new RangeValidator<int>(1, 60),
                                         "ECIHMIBackLightTimeOutRangeValidation", new List<string>() { 1.ToString(), 60.ToString() });
        }

        /// <summary>
        /// Reports this section's value as a string; here it is always empty.
        /// </summary>
        public override string Value
        {
            get
            {
                var s = string.Empty;
                // string.ToString with a format provider returns the string itself, so the
                // invariant culture does not change the empty result.
                return s.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores both format and provider and returns Value, so the result is an empty string for
        /// any arguments, null included.
        /// </summary>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// This section has no unit of measure.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                // Returns an empty string rather than null.
                return string.Empty;
            }
        }
    }
}
