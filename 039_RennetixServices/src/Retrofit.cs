/*
 * Models the network section of a retrofit device configuration as a data contract: network type,
 * CT primary held as a RetrofitCTPrimary value, CT secondary, and two choice lists built in the
 * constructor. Each list entry pairs a numeric code with a string id made from a prefix constant
 * and an enum member name. CSectionContentNetworkA10R extends it with hour-meter allocation, a
 * trigger threshold and a third choice list, and adds a 0 to 9999 range rule for the threshold.
 * Because C# runs the base constructor first, an A10R instance has all three lists filled before
 * its own constructor body finishes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Data contract for network  section of device configuration
    /// </summary>
    [DataContract]
    public class CSectionContentNetworkRetrofit : CCfgSectionContentBase,ICfgSectionContentNetwork
    {
        /// <summary>
        /// Combined with a NetworkType member name, e.g. "NetworkType_OneBL", to form the string id
        /// of each network choice.
        /// </summary>
        protected const string NWType = "NetworkType_";
        /// <summary>
        /// Prefix for the string ids of the CT primary choices; joined to the member name CT100 it
        /// gives the id paired with code 100.
        /// </summary>
        protected const string DIRIS_CT_PRIMARY = "CountisE43CTPrimary_";
        /// <summary>
        /// Contents of the Network section
        /// </summary>
        #region CT Primary
        private RetrofitCTPrimary _ctPrimary;

        /// <summary>
        /// Gets or sets the CT primary value.
        /// </summary>
        [DataMember]
        public RetrofitCTPrimary CTPrimary
        {
            get { return _ctPrimary; }
            // Any RetrofitCTPrimary value is stored; nothing here ties it to the four entries in
            // AvailableCTPrimary.
            set { _ctPrimary = value; }
        }
        #endregion

        #region CT Secondary
        /// <summary>
        /// No validation rule is attached to the CT secondary in this class.
        /// </summary>
        private CTSecondary _ctSecondary;

        /// <summary>
        /// Gets or sets the CT Secondary (Addidional CT).
        /// </summary>
        [DataMember]
        public CTSecondary CTSecondary
        {
            get { return _ctSecondary; }
            set { _ctSecondary = value; }
        }
        #endregion
        #region Available Network
        /// <summary>
        /// Filled by AssignAvailableNetworks; as a DataMember it takes the serialized content on
        /// deserialization, because DataContractSerializer does not call the constructor.
        /// </summary>
        private IList<EnumValue> _availableNetworks;

        /// <summary>
        /// Contents of the network type available
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableNetworks
        {
            get
            {
                return (_availableNetworks);
            }
            set
            {
                _availableNetworks = value;
            }
        }
        #endregion

        #region Available CT Primary
        /// <summary>
        /// Holds codes 100, 250, 400 and 600, matching the digits in the member names CT100 to
        /// CT600.
        /// </summary>
        private IList<EnumValue> _availableCTPrimary;

        /// <summary>
        /// Contents of the CT primary values available
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableCTPrimary
        {
            get
            {
                return (_availableCTPrimary);
            }
            set
            {
                _availableCTPrimary = value;
            }
        }
        #endregion

        #region Device Network
        private NetworkType _deviceNetwork;

        /// <summary>
        /// Gets or sets the Device network value.
        /// </summary>
        [DataMember]
        public NetworkType DeviceNetwork
        {
            get { return _deviceNetwork; }
            set { _deviceNetwork = value; }
        }
        #endregion

        /// <summary>
        /// Both methods are virtual, so an override in a subclass runs here, before that subclass's
        /// constructor body has set its own fields.
        /// </summary>
        public CSectionContentNetworkRetrofit()
        {
            AssignAvailableNetworks();
            AssignAvailableCTPrimary();
        }

        /// <summary>
        /// Method to return value
        /// </summary>
        public override string Value
        {
            get
            {
                string retVal = string.Empty;
                // Returns an empty string for every instance; no field of the section goes into
                // it.
                return retVal.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Format and provider are not used; the result is the same as Value.
            return Value;
        }


        /// <summary>
        /// to retrieve Default unit of measurement
        /// </summary>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Assigns the available networks.
        /// Description = Per ixvetia database in SCD_TableData_5.xlsm
        /// </summary>
        public virtual void AssignAvailableNetworks()
        {
            // Assigning a fresh list drops any earlier or deserialized entries, so repeated calls
            // leave exactly six networks.
            AvailableNetworks = new List<EnumValue>();
            // Codes run 0 to 5 in list order, one per NetworkType member listed.
            AvailableNetworks.Add(new EnumValue { Value = 0, EnumStringId =NWType+ NetworkType.OneBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = 1, EnumStringId = NWType + NetworkType.TwoBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = 2, EnumStringId = NWType + NetworkType.ThreeBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = 3, EnumStringId = NWType + NetworkType.ThreeNBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = 4, EnumStringId = NWType + NetworkType.FourBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = 5, EnumStringId = NWType + NetworkType.FourNBL.ToString() });
            
        }

        /// <summary>
        /// Assigns the CT Primary values.
        /// </summary>
        public virtual void AssignAvailableCTPrimary()
        {
            // Rebuilt from scratch on each call, leaving exactly four CT primary choices.
            AvailableCTPrimary = new List<EnumValue>();
            AvailableCTPrimary.Add(new EnumValue { Value = 100, EnumStringId =DIRIS_CT_PRIMARY+ RetrofitCTPrimary.CT100.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = 250, EnumStringId = DIRIS_CT_PRIMARY + RetrofitCTPrimary.CT250.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = 400, EnumStringId = DIRIS_CT_PRIMARY + RetrofitCTPrimary.CT400.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = 600, EnumStringId = DIRIS_CT_PRIMARY + RetrofitCTPrimary.CT600.ToString() });
        }
    }
    /// <summary>
    /// Adds hour-meter settings to the retrofit network section; all base members and lists are
    /// inherited unchanged.
    /// </summary>
    [DataContract]
    public class CSectionContentNetworkA10R : CSectionContentNetworkRetrofit
    {
        /// <summary>
        /// Contents of the Network section
        /// </summary>
        protected const string HourAllocationStr = "HourAllocation_";

        #region Hours Meter Allocation

        private HourAllocation _hourAllocation;

        /// <summary>
        /// Gets or sets the Hour Meter Allocation
        /// </summary>
        [DataMember]
        public HourAllocation HoursMeterAllocation
        {
            get { return _hourAllocation; }
            set { _hourAllocation = value; }
        }

        #endregion

        #region Current Hour Power Meter

        private int _hourPowerMeter;

        /// <summary>
        /// Gets or sets the hour meter trigger threshold
        /// </summary>
        [DataMember]
        public int HourMeterTriggerThreshold
        {
            get { return _hourPowerMeter; }
            // Any int is stored; the 0 to 9999 bound is enforced only by the rule from
            // InitializeValidation.
            set { _hourPowerMeter = value; }
        }

        #endregion
        #region Available Hour Allocation
        private IList<EnumValue> _availableHourAllocation;

        /// <summary>
        /// Contents of the hour allocation available
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableHourAllocation
        {
            get
            {
                return (_availableHourAllocation);
            }
            set
            {
                _availableHourAllocation = value;
            }
        }
        #endregion
        public CSectionContentNetworkA10R()
        {
            // Runs after the base constructor has already built the network and CT primary lists.
            AssignAvailableHourAllocation();

        }

        /// <summary>
        /// Assigns the available hour Allocation.
        /// Description = Per ixvetia database in SCD_TableData_8.xlsm
        /// </summary>
        public void AssignAvailableHourAllocation()
        {
            // Four choices; codes 0, 1 and 2 follow list order, while InPt is given 9, so codes
            // are not list positions.
            AvailableHourAllocation = new List<EnumValue>();
            AvailableHourAllocation.Add(new EnumValue { Value = 0, EnumStringId = HourAllocationStr+ HourAllocation.AuxiliaryPowerSupply.ToString() });
            AvailableHourAllocation.Add(new EnumValue { Value = 1, EnumStringId = HourAllocationStr+ HourAllocation.Currents.ToString() });
            AvailableHourAllocation.Add(new EnumValue { Value = 2, EnumStringId = HourAllocationStr+ HourAllocation.PhaseToPhaseVoltage.ToString() });
            AvailableHourAllocation.Add(new EnumValue { Value = 9, EnumStringId= HourAllocationStr+ HourAllocation.InPt.ToString() });
        }
        /// <summary>
        /// Initializes the validation.
        /// </summary>
        public override void InitializeValidation()
        {
            // The base chain's rules come first; CSectionContentNetworkRetrofit does not override
            // InitializeValidation, so the call reaches the implementation inherited through
            // CCfgSectionContentBase.
            base.InitializeValidation();
            // Checks HourMeterTriggerThreshold against 0 and 9999, passing the bounds as strings
            // beside the message key.
            ValidationManager.SetRuleFor(() => HourMeterTriggerThreshold, new RangeValidator<int>(0, 9999), "DirisDeviceHourMeterThresholdRangeValidation", new List<string> { 0.ToString(), 9999.ToString() });
        }
    }
}
