/*
 * Defines serializable data-contract types that carry configuration section content and device
 * state as plain properties. The classes deriving from CValue or CCfgSectionContentBase override
 * Value, DefaultUnit and ToFormattedString to return empty strings, so all their information
 * travels through their DataMember properties. CBranchCircuit, CAnalogicalInputPointECI and
 * CSectionContentMainBreakerBCMS also register range rules on a ValidationManager through
 * InitializeValidation. That manager is not a DataMember, so it is never serialized and
 * InitializeValidation must run again on each new or deserialized instance before validation is
 * used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using System.Runtime.Serialization;

using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Holds the list of detected devices, the devices found in conflict and two flags. Nothing
    /// here links the two lists or the flags to each other.
    /// </summary>
    [DataContract]
    public class CAutoDetectionDevices : CValue, ICfgSectionContentAutoDetectionDevices
    {
        /// <summary>
        /// Backing field for Devices; the setter accepts null, so callers cannot assume a list is
        /// present.
        /// </summary>
        private List<CAutoDetectionDevice> devices;

        [DataMember]
        public List<CAutoDetectionDevice> Devices
        {
            get { return devices; }
            set { devices = value; }
        }

        private bool isSendNewAddressRequired;

        [DataMember]
        public bool IsSendNewAddressRequired
        {
            get { return isSendNewAddressRequired; }
            set { isSendNewAddressRequired = value; }
        }

        private List<CConflictedDevice> conflictedDevices;
        
        [DataMember]
        public List<CConflictedDevice> ConflictedDevices
        {
            get { return conflictedDevices; }
            set { conflictedDevices = value; }
        }

        private bool isDoAutoDetection;

        [DataMember]
        public bool IsDoAutoDetection
        {
            get { return isDoAutoDetection; }
            set { isDoAutoDetection = value; }
        }

        /// <summary>
        /// DataContractSerializer does not run this constructor when it deserializes, so the empty
        /// lists and the false flag are defaults only for objects built in code; deserialized lists
        /// are null unless the data contains them.
        /// </summary>
        public CAutoDetectionDevices() : base()
        {
            this.Devices = new List<CAutoDetectionDevice>();
            this.ConflictedDevices = new List<CConflictedDevice>();
            this.IsDoAutoDetection = false;
        }

        public override string Value
        {
            get
            {
                // Always yields an empty string, so this section has no single displayable value.
                return String.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Ignores format and provider and returns the empty Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }
    }

    /// <summary>
    /// Pairs a device address with its identifier string; nothing here enforces uniqueness of
    /// either.
    /// </summary>
    [DataContract]
    public class CConflictedDevice
    {
        [DataMember]
        public int DeviceAddress { get; set; }

        [DataMember]
        public string DeviceID { get; set; }

        public CConflictedDevice()
        {
        }
    }

    /// <summary>
    /// Stores an auto-addressing range as two bytes, so each bound can only be 0 to 255; nothing
    /// here checks that StartAddress is at most EndAddress.
    /// </summary>
    [DataContract]
    public class CSectionContentAutoAddressingRange : CCfgSectionContentBase, ICfgSectionContentAutoAddressingRange
    {
        private Byte startAddress;

        [DataMember]
        public Byte StartAddress
        {
            get { return startAddress; }
            set { startAddress = value; }
        }

        private Byte endAddress;

        [DataMember]
        public Byte EndAddress
        {
            get { return endAddress; }
            set { endAddress = value; }
        }

        public CSectionContentAutoAddressingRange()
            : base()
        {
        }

        public override string Value
        {
            get
            {
                // Empty for every instance, as in the other section classes here.
                return String.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }
    }

    /// <summary>
    /// One channel entry with its number and value; only ChannelValue receives a validation rule.
    /// </summary>
    [DataContract]
    public class CBranchCircuit
    {
        private int channelNumber;

        [DataMember]
        public int ChannelNumber
        {
            get { return channelNumber; }
            set { channelNumber = value; }
        }

        private int channelValue;

        [DataMember]
        public int ChannelValue
        {
            get { return channelValue; }
            set { channelValue = value; }
        }

        /// <summary>
        /// Left null by the constructor and not serialized; it exists only after
        /// InitializeValidation has run.
        /// </summary>
        private ValidationManager validationManager;
        public ValidationManager ValidationManager
        {
            get { return validationManager; }
            set { validationManager = value; }
        }

        /// <summary>
        /// Replaces any existing manager with a new one, so calling this again drops earlier rules
        /// instead of adding duplicates.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
            // Registers a range of 6 to 100 for ChannelValue under the message key, with the two
            // bounds passed as strings beside it; ChannelNumber is not checked.
            ValidationManager.SetRuleFor(() => this.ChannelValue, new RangeValidator<int>(6, 100), "BCMSBreakerSizeRangeValidation", new List<String>
                    {
                      6.ToString(),
                      100.ToString(),
                    });
        }

        /// <summary>
        /// Does not call InitializeValidation, so ValidationManager stays null until a caller does.
        /// </summary>
        public CBranchCircuit()
            : base()
        {
        }
    }

    /// <summary>
    /// Keeps four separate channel lists plus PBCount; nothing here ties PBCount to how many lists
    /// are filled or to their lengths.
    /// </summary>
    [DataContract]
    public class CSectionContentBranchCircuitBCMS : CCfgSectionContentBase, ICfgSectionBranchCircuit
    {
        private List<CBranchCircuit> pB1ABreakerSize;

        [DataMember]
        public List<CBranchCircuit> PB1ABreakerSize
        {
            get { return pB1ABreakerSize; }
            set { pB1ABreakerSize = value; }
        }

        private List<CBranchCircuit> pB1BBreakerSize;

        [DataMember]
        public List<CBranchCircuit> PB1BBreakerSize
        {
            get { return pB1BBreakerSize; }
            set { pB1BBreakerSize = value; }
        }

        private List<CBranchCircuit> pB2ABreakerSize;

        [DataMember]
        public List<CBranchCircuit> PB2ABreakerSize
        {
            get { return pB2ABreakerSize; }
            set { pB2ABreakerSize = value; }
        }

        private List<CBranchCircuit> pB2BBreakerSize;

        [DataMember]
        public List<CBranchCircuit> PB2BBreakerSize
        {
            get { return pB2BBreakerSize; }
            set { pB2BBreakerSize = value; }
        }

        private int pBCount;

        [DataMember]
        public int PBCount
        {
            get { return pBCount; }
            set { pBCount = value; }
        }

        /// <summary>
        /// The four lists start empty only when built in code; after deserialization each comes
        /// from the data.
        /// </summary>
        public CSectionContentBranchCircuitBCMS()
            : base()
        {
            PB1ABreakerSize = new List<CBranchCircuit>();
            PB1BBreakerSize = new List<CBranchCircuit>();
            PB2ABreakerSize = new List<CBranchCircuit>();
            PB2BBreakerSize = new List<CBranchCircuit>();
        }

        public override string Value
        {
            get
            {
                return String.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;

        }
        public override string DefaultUnit
        {
            get { return String.Empty; }
        }
    }

    /// <summary>
    /// Main breaker section holding the CT option, three flags, the count, two full-load values and
    /// the CT options offered for selection.
    /// </summary>
    [DataContract]
    public class CSectionContentMainBreakerBCMS : CCfgSectionContentBase, ICfgSectionMainBreaker
    {
        private BCMSCTOption mainCTOption;

        [DataMember]
        public BCMSCTOption MainCTOption
        {
            get { return mainCTOption; }
            set { mainCTOption = value; }
        }

        private bool isNeutralRequired;

        [DataMember]
        public bool IsNeutralRequired
        {
            get { return isNeutralRequired; }
            set { isNeutralRequired = value; }
        }

        private bool isGroundRequired;

        [DataMember]
        public bool IsGroundRequired
        {
            get { return isGroundRequired; }
            set { isGroundRequired = value; }
        }

        private bool isCheckCurrentLoss;

        [DataMember]
        public bool IsCheckCurrentLoss
        {
            get { return isCheckCurrentLoss; }
            set { isCheckCurrentLoss = value; }
        }

        private int pBCount;

        [DataMember]
        public int PBCount
        {
            get { return pBCount; }
            set { pBCount = value; }
        }

        private int pB1FullLoad;

        [DataMember]
        public int PB1FullLoad
        {
            get { return pB1FullLoad; }
            set { pB1FullLoad = value; }
        }

        private int pB2FullLoad;

        [DataMember]
        public int PB2FullLoad
        {
            get { return pB2FullLoad; }
            set { pB2FullLoad = value; }
        }

        /// <summary>
        /// Prefix for the string ids of the CT options; it is not a DataMember and is not
        /// serialized.
        /// </summary>
        private String MainCTStr = "BCMSCTOption_";
        private IList<EnumValue> availableMainCTOption;

        [DataMember]
        public IList<EnumValue> AvailableMainCTOption
        {
            get { return availableMainCTOption; }
            set { availableMainCTOption = value; }
        }

        /// <summary>
        /// Builds a fresh list of three entries in the order NoSetMainOption, OneSetMainOption,
        /// TwoSetMainOption, each pairing the enum's integer value with the prefix plus the member
        /// name, for example "BCMSCTOption_OneSetMainOption".
        /// </summary>
        private void AssignAvailableMainCTOption()
        {
            AvailableMainCTOption = new List<EnumValue>();

            AvailableMainCTOption.Add(new EnumValue() { Value = (int)BCMSCTOption.NoSetMainOption, EnumStringId = MainCTStr + BCMSCTOption.NoSetMainOption.ToString() });
            AvailableMainCTOption.Add(new EnumValue() { Value = (int)BCMSCTOption.OneSetMainOption, EnumStringId = MainCTStr + BCMSCTOption.OneSetMainOption.ToString() });
            AvailableMainCTOption.Add(new EnumValue() { Value = (int)BCMSCTOption.TwoSetMainOption, EnumStringId = MainCTStr + BCMSCTOption.TwoSetMainOption.ToString() });
        }

        /// <summary>
        /// Runs the base initialization first because both rules below call SetRuleFor on the
        /// inherited ValidationManager property, which this class never assigns itself.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // PB1FullLoad and PB2FullLoad share the same 100 to 850 range and the same message
            // key, with both bounds passed as strings.
            ValidationManager.SetRuleFor(() => this.PB1FullLoad, new RangeValidator<int>(100, 850), "DirisDeviceFullLoadRangeValidation", new List<String>
                    {
                      (100).ToString(),
                      (850).ToString(),
                    });
            ValidationManager.SetRuleFor(() => this.PB2FullLoad, new RangeValidator<int>(100, 850), "DirisDeviceFullLoadRangeValidation", new List<String>
                    {
                      (100).ToString(),
                      (850).ToString(),
                    });
        }

        /// <summary>
        /// Fills AvailableMainCTOption at construction; validation is not set up here and still
        /// needs InitializeValidation.
        /// </summary>
        public CSectionContentMainBreakerBCMS()
            : base()
        {
            AssignAvailableMainCTOption();
        }

        public override string Value
        {
            get
            {
                return String.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;

        }
        public override string DefaultUnit
        {
            get { return String.Empty; }
        }
    }

    /// <summary>
    /// A point with integer X and Y coordinates, where only YValue has a range rule.
    /// </summary>
    [DataContract]
    public class CAnalogicalInputPointECI
    {
        private ValidationManager validationManager;
        public ValidationManager ValidationManager
        {
            get { return validationManager; }
            set { validationManager = value; }
        }
        private int xValue;

        [DataMember]
        public int XValue
        {
            get { return xValue; }
            set { xValue = value; }
        }

        private int yValue;

        [DataMember]
        public int YValue
        {
            get { return yValue; }
            set { yValue = value; }
        }

        public CAnalogicalInputPointECI ()
	    {
		    ValidationManager validationManager = new ValidationManager();
	    }

        /// <summary>
        /// Creates a new manager each call, so rules from earlier calls are discarded.
        /// </summary>
        public  void InitializeValidation ()
        {
           
            ValidationManager = new ValidationManager ();
            // Restricts YValue to -9999999 to 9999999, with the bounds passed as strings for the
            // message; XValue stays unconstrained.
            this.ValidationManager.SetRuleFor(() => this.YValue, new RangeValidator<int>(-9999999, 9999999), "EciAnaLogicalInputYValue", new List<String>
                {
                  (-9999999).ToString(),
                  (9999999).ToString(),
                });
        }
    }
 /// <summary>
 /// Reports which configuration sections a device offers, a device-type flag and a version number
 /// stored as a double.
 /// </summary>
 [DataContract]
    public class CAvailableCfgSections : CValue, IAvailableCfgSections
    {
        private IList<ConfigurationSection> configurationSections;

        [DataMember]
        public IList<ConfigurationSection> ConfigurationSections
        {
            get { return configurationSections; }
            set { configurationSections = value; }
        }

        private bool isDeviceTypeIsGood;

        [DataMember]
        public bool IsDeviceTypeIsGood
        {
            get { return isDeviceTypeIsGood; }
            set { isDeviceTypeIsGood = value; }
        }

        private double jBusVersion;

        [DataMember]
        public double JBusVersion
        {
            get { return jBusVersion; }
            set { jBusVersion = value; }
        }

        /// <summary>
        /// The empty section list is set only for objects built in code; deserialized instances
        /// take it from the data.
        /// </summary>
        public CAvailableCfgSections()
            : base()
        {
            ConfigurationSections = new List<ConfigurationSection>();
        }

        public override string Value
        {
            get
            {
                // A literal empty string, the same result the other classes here get from
                // String.Empty.
                return "";
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }
    /// <summary>
    /// Names a configuration section by a type string and a name string; both are free text with no
    /// checks.
    /// </summary>
    [DataContract]
    public class ConfigurationSection
    {
        private string type;
        [DataMember]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        private string name;
        [DataMember]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public ConfigurationSection()
            : base()
        {
        }
    }

    /// <summary>
    /// Carries only the BlinkLED integer; its Value and DefaultUnit are empty like the other CValue
    /// types here.
    /// </summary>
    [DataContract]
    public class CBlinkDeviceNM : CValue, IBlinkDevice
    {
        private int blinkLED;

        [DataMember]
        public int BlinkLED
        {
            get { return blinkLED; }
            set { blinkLED = value; }
        }

        public CBlinkDeviceNM()
            : base()
        {
        }

        public override string Value
        {
            get
            {
                return String.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns the empty Value whatever format or provider is given.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }
    }
}
