/*
 * Holds the settings of one HMI configuration section as a data-contract object: name, display
 * language, contrast, backlight intensity and timeout, default menu and default screen. Assigning
 * DefaultMenu rebuilds the list of default screens offered for that menu, so the screen choices
 * follow the last menu set, while the language choices are filled once in the constructor. Each
 * offered choice is an EnumValue that pairs an enum member's integer with a string id made from a
 * fixed prefix and the member's name. InitializeValidation registers length and range rules on the
 * name and the three numeric settings, and the display members report an empty value and an empty
 * unit.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq.Expressions;
using System.Globalization;
using Ixvetia.Validation;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Only the members marked DataMember take part in the data contract;
    /// AvailableDefaultScreenTypes is not marked, so it is never written out and is derived from
    /// DefaultMenu instead.
    /// </summary>
    [DataContract]
    public class CSectionContentHMIECI : CCfgSectionContentBase, ICfgSectionContentHMI
    {
        #region Private members

        /// <summary>
        /// Backing field for DefaultMenu, so that the setter can store the value and then run
        /// UpdateForMenuChange.
        /// </summary>
        private HMIDefaultMenu menu;

        #endregion // Private members

        #region Constants
        /// <summary>
        /// Joined with an HMIDefaultScreen member name to form each screen choice's EnumStringId,
        /// e.g. "HMIDefaultScreen_" + "Input1Cost" gives "HMIDefaultScreen_Input1Cost".
        /// </summary>
        public const string HMI_SCREEN_STR = "HMIDefaultScreen_";
        /// <summary>
        /// Joined with a DisplayLanguage member name in the same way, e.g.
        /// "DisplayLanguage_English".
        /// </summary>
        public const string DISPLAY_LANGUAGE_STR = "DisplayLanguage_";
        #endregion

        #region Constructor
        /// <summary>
        /// Only the language list is filled here; AvailableDefaultScreenTypes stays null until
        /// DefaultMenu is assigned for the first time.
        /// </summary>
        public CSectionContentHMIECI()
        {
            AssignAvailableLanguages();
        }

        #endregion // Constructor

        #region Public Properties

        [DataMember]
        public IList<EnumValue> AvailableDefaultMenuType
        {
            get;
            set;
        }

        /// <summary>
        /// Screen choices for the current DefaultMenu, replaced by a freshly built list on every
        /// menu assignment, so changes made to an earlier list are lost. It is rebuilt whenever the
        /// DefaultMenu setter runs, including when a serializer assigns that data member.
        /// </summary>
        public IList<EnumValue> AvailableDefaultScreenTypes
        {
            get;
            set;
        }

        /// <summary>
        /// InitializeValidation checks its length against the bounds 1 and 10.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Nothing in this class checks that the chosen language appears in AvailableLanguages.
        /// </summary>
        [DataMember]
        public DisplayLanguage Language { get; set; }

        /// <summary>
        /// InitializeValidation checks it against the range 1 to 9.
        /// </summary>
        [DataMember]
        public int Contrast { get; set; }

        /// <summary>
        /// InitializeValidation checks it against the range 1 to 9, under the message id
        /// "ECIHMIBackLigthIntensityRangeValidation".
        /// </summary>
        [DataMember]
        public int BackLigthIntensity { get; set; }

        /// <summary>
        /// InitializeValidation checks it against the range 1 to 60, the widest of the numeric
        /// rules.
        /// </summary>
        [DataMember]
        public int BackLightTimeOut { get; set; }

        /// <summary>
        /// The setter stores the menu first and then rebuilds AvailableDefaultScreenTypes.
        /// DefaultScreen is left as it was, so after a menu change it may name a screen that the
        /// new list does not offer.
        /// </summary>
        [DataMember]
        public HMIDefaultMenu DefaultMenu
        {
            get { return menu; }
            set
            {
                menu = value;
                UpdateForMenuChange(value);
            }
        }

        /// <summary>
        /// Not compared with AvailableDefaultScreenTypes anywhere in this class.
        /// </summary>
        [DataMember]
        public HMIDefaultScreen DefaultScreen { get; set; }

        /// <summary>
        /// Because it is a data member, a list read back by a serializer replaces the constructor's
        /// two-entry list.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableLanguages { get; set; }
        #endregion // Public Properties

        #region Private Methods

        /// <summary>
        /// Maps each of the five known menus to its builder. Any other value, including an integer
        /// cast to HMIDefaultMenu that names no member, falls to the default case and yields an
        /// empty list rather than null.
        /// </summary>
        private void UpdateForMenuChange(HMIDefaultMenu value)
        {
            // Each branch assigns a new list object; none of them edits the previous list in
            // place.
            switch (value)
            {
                case HMIDefaultMenu.PulseMeters:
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

                default:
                    AvailableDefaultScreenTypes = new List<EnumValue>();
                    break;
            }

        }
        /// <summary>
        /// Builds 35 choices: five screens for each of inputs 1 to 7, grouped by input in the order
        /// total/partial, day/week, month/year, last custom, cost. For example, the third entry has
        /// Value (int)HMIDefaultScreen.Input1MonthYear and EnumStringId
        /// "HMIDefaultScreen_Input1MonthYear".
        /// </summary>
        private IList<EnumValue> GetScreenAccordingToPulseMeters()
        {
            IList<EnumValue> lst = new List<EnumValue>();
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input1TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1TotalPartial.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input1DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1DayWeek.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input1MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1MonthYear.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input1LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1LastCustom.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input1Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1Cost.ToString() });

            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input2TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2TotalPartial.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input2DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2DayWeek.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input2MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2MonthYear.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input2LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2LastCustom.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input2Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2Cost.ToString() });

            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input3TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3TotalPartial.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input3DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3DayWeek.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input3MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3MonthYear.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input3LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3LastCustom.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input3Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3Cost.ToString() });

            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input4TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4TotalPartial.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input4DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4DayWeek.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input4MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4MonthYear.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input4LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4LastCustom.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input4Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4Cost.ToString() });

            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input5TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5TotalPartial.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input5DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5DayWeek.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input5MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5MonthYear.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input5LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5LastCustom.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input5Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5Cost.ToString() });

            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input6TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6TotalPartial.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input6DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6DayWeek.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input6MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6MonthYear.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input6LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6LastCustom.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input6Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6Cost.ToString() });

            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input7TotalPartial, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7TotalPartial.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input7DayWeek, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7DayWeek.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input7MonthYear, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7MonthYear.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input7LastCustom, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7LastCustom.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input7Cost, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7Cost.ToString() });


            return lst;
        }
        /// <summary>
        /// Builds nine choices: first one screen for all inputs together, then inputs 1 to 7 one by
        /// one, and finally output 1. The lower-case "logicalState" in these member names carries
        /// straight into their string ids.
        /// </summary>
        private IList<EnumValue> GetScreenAccordingToLogicalState()
        {
            IList<EnumValue> lst = new List<EnumValue>();
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.AllInputsLogicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.AllInputsLogicalState.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input1logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1logicalState.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input2logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2logicalState.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input3logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input3logicalState.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input4logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input4logicalState.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input5logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input5logicalState.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input6logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input6logicalState.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input7logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input7logicalState.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Output1logicalState, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Output1logicalState.ToString() });

            return lst;
        }
        /// <summary>
        /// Builds two choices only, one for input 1 and one for input 2.
        /// </summary>
        private IList<EnumValue> GetScreenAccordingToAnalogValue()
        {
            IList<EnumValue> lst = new List<EnumValue>();
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input1AnalogValues, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input1AnalogValues.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Input2AnalogValues, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Input2AnalogValues.ToString() });

            return lst;
        }

        /// <summary>
        /// Builds ten choices: a severity/status screen followed by a date/time screen for each of
        /// events 1 to 5.
        /// </summary>
        private IList<EnumValue> GetScreenAccordingToAlarms()
        {
            IList<EnumValue> lst = new List<EnumValue>();
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Event1SeverityStatus, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event1SeverityStatus.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Event1DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event1DateTime.ToString() });

            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Event2SeverityStatus, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event2SeverityStatus.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Event2DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event2DateTime.ToString() });

            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Event3SeverityStatus, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event3SeverityStatus.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Event3DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event3DateTime.ToString() });

            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Event4SeverityStatus, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event4SeverityStatus.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Event4DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event4DateTime.ToString() });

            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Event5SeverityStatus, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event5SeverityStatus.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Event5DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Event5DateTime.ToString() });
            return lst;
        }
        /// <summary>
        /// Builds three choices, in this order: DateTime, LastTopSynchroDateTime and Information.
        /// </summary>
        private IList<EnumValue> GetScreenAccordingToSystem()
        {
            IList<EnumValue> lst = new List<EnumValue>();
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.DateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.DateTime.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.LastTopSynchroDateTime, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.LastTopSynchroDateTime.ToString() });
            lst.Add(new EnumValue { Value = (int)HMIDefaultScreen.Information, EnumStringId = HMI_SCREEN_STR + HMIDefaultScreen.Information.ToString() });
            return lst;
        }


        /// <summary>
        /// Replaces AvailableLanguages with a new list of exactly two entries, English first and
        /// then French. French, for example, gets Value (int)DisplayLanguage.French and
        /// EnumStringId "DisplayLanguage_French".
        /// </summary>
        private void AssignAvailableLanguages()
        {
            AvailableLanguages = new List<EnumValue>();

            AvailableLanguages.Add(new EnumValue { Value = (int)DisplayLanguage.English, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.English.ToString() });
            AvailableLanguages.Add(new EnumValue { Value = (int)DisplayLanguage.French, EnumStringId = DISPLAY_LANGUAGE_STR + DisplayLanguage.French.ToString() });
        }
        #endregion // Private Methods

        #region Validation Methods
        /// <summary>
        /// The base rules are registered first, then four more. Each rule names its property
        /// through a lambda expression and carries a message id and its two bounds as strings for
        /// that message, such as "1" and "60" for BackLightTimeOut. Whether a bound value itself
        /// passes is decided by LengthOfStringValidator and RangeValidator.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // The bounds appear twice, once in the validator and once as the message arguments;
            // both must be changed together or the message will show limits the rule does not
            // enforce.
            ValidationManager.SetRuleFor<string>(() => this.Name, new LengthOfStringValidator(1, 10), "ECIHMINameLengthValidation", new List<string> { 1.ToString(), 10.ToString() });
            ValidationManager.SetRuleFor<int>(() => this.Contrast, new RangeValidator<int>(1, 9), "ECIHMIContrastRangeValidation", new List<string> { 1.ToString(), 9.ToString() });
            ValidationManager.SetRuleFor<int>(() => this.BackLigthIntensity, new RangeValidator<int>(1, 9), "ECIHMIBackLigthIntensityRangeValidation", new List<string> { 1.ToString(), 9.ToString() });
            ValidationManager.SetRuleFor<int>(() => this.BackLightTimeOut, new RangeValidator<int>(1, 60), "ECIHMIBackLightTimeOutRangeValidation", new List<string> { 1.ToString(), 60.ToString() });
        }
        #endregion

        #region Display
        /// <summary>
        /// Always returns an empty string. Calling ToString with InvariantCulture on a string
        /// returns that same string, so the culture has no effect here.
        /// </summary>
        public override string Value
        {
            get
            {
                string tmp = string.Empty;
                return tmp.ToString(CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// The format and provider arguments are ignored, and the result is Value, which is always
        /// an empty string.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }
        /// <summary>
        /// This section has no unit, so the result is an empty string.
        /// </summary>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion
    }
}
