using System.Globalization;
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    // D50 Tarriff module data

    [DataContract]
    public class CCfgTariff : CCfgSectionContentChildBase
    {
        /// <summary>
        ///  Tariff name of the D50 cabling section
        /// </summary>

        #region name
        private string _name;
        /// <summary>
        /// Validation requires 1 to 32 characters. Null or empty fails once the rules are
        /// initialized.
        /// </summary>
        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        #endregion

        /// <summary>
        /// This propert controls if the particular tariff is enabled or disabled
        /// </summary>
        #region  IsEnabled
        private bool _isEnabled;
        [DataMember]
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Default constructor of D50 section section
        /// </summary>
        public CCfgTariff()
        {
        }
        #endregion

        /// <summary>
        /// Builds a new ValidationManager instead of extending an existing one, so any earlier
        /// rules on this instance are dropped.
        /// </summary>
        public override void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
            //Validation rules of the D50 section
            ValidationManager.SetRuleFor(() => Name, new LengthOfStringValidator(1, 32), "DirisTariffNameErrorMessage", new List<string> { 1.ToString(), 32.ToString() });
        }
    }
    /// <summary>
    /// A time slot refers to its tariff only through TariffNumber. Nothing here checks that the
    /// number matches an entry in Tariffs.
    /// </summary>
    [DataContract]
    public class CCfgTariffTimeSlot : CCfgSectionContentChildBase
    {
        /// <summary>
        ///  Tariff number
        /// </summary>

        #region number
        private int _number;
        [DataMember]
        public int TariffNumber
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }
        #endregion

        /// <summary>
        /// Start time for the tariff to execute
        /// </summary>
        #region startTime
        private TimeSpan _startTime;
        /// <summary>
        /// Only the start is stored. A slot is taken to run until the next slot's start.
        /// </summary>
        [DataMember]
        public TimeSpan StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Default constructor of D50 section section
        /// </summary>
        public CCfgTariffTimeSlot()
        {
        }
        #endregion


    }
    [DataContract]
    public class CSectionContentMultiTariff : CCfgSectionContentBase
    {
        /// <summary>
        /// Contents of the multi tariff section
        /// </summary>

        #region Tariffs

        private IList<CCfgTariff> _tariffs;

        /// <summary>
        /// Gets or sets tariff List
        /// </summary>
        [DataMember]
        public IList<CCfgTariff> Tariffs
        {
            get { return _tariffs; }
            set { _tariffs = value; }
        }

        #endregion


        /// <summary>
        /// To check whether name of tariff is supported or not
        /// </summary>
        #region Is Name Supported
        private bool isNameSupported;
        [DataMember]
        public bool IsNameSupported
        {
            get { return isNameSupported; }
            set { isNameSupported = value; }
        }
        #endregion

        /// <summary>
        /// Maxm. supported tarrifs (predefined).
        /// </summary>
        #region Maximum free space
        private int _maximumFreeSpace;

        /// <summary>
        /// Serialized as Count but backed by _maximumFreeSpace, and it is set independently of
        /// Tariffs.Count.
        /// </summary>
        [DataMember]
        public int Count
        {
            get
            {
                return _maximumFreeSpace;
            }
            set
            {
                _maximumFreeSpace = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets source of tariff, can be either from com or from inputs
        /// </summary>
        #region Use Tariff
        private TariffSource _tariffSource;
        [DataMember]
        public TariffSource Source
        {
            get { return _tariffSource; }
            set { _tariffSource = value; }
        }
        #endregion


        /// <summary>
        /// Contents of the tariff type available
        /// </summary>
        #region Available  Tariff
        private IList<EnumValue> _availableSources;

        //Per UM reuqest changing the source type based on enum TariffSource
        const string SourceType = "TariffSource_";
        /// <summary>
        /// Choices offered for Source. The key is built from the TariffSource name, and Value holds
        /// the stored code.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableSources
        {
            get
            {
                return (_availableSources);
            }
            set
            {
                _availableSources = value;
            }
        }
        #endregion
        #region constructor

        /// <summary>
        /// Default constructor of D50 section section
        /// </summary>
        public CSectionContentMultiTariff()
        {
            // The lists are never null on a freshly constructed instance. On deserialization they
            // come from the serialized data instead.
            Tariffs = new List<CCfgTariff>();
            TariffTimeSlots = new List<CCfgTariffTimeSlot>();
            AssignAvailableTariffSources();
        }
        #endregion


        /// <summary>
        /// Contents of the time slots to be created on tariff based on tariff is 4T or 1T
        /// </summary>
        #region TariffTimeSlots
        private IList<CCfgTariffTimeSlot> _tariffTimeSlots;

        /// <summary>
        /// Gets or sets tariff time slot List
        /// </summary>
        [DataMember]
        public IList<CCfgTariffTimeSlot> TariffTimeSlots
        {
            get { return _tariffTimeSlots; }
            set { _tariffTimeSlots = value; }
        }

        #endregion

        #region IValue Members

        /// <summary>
        /// Method to return value
        /// </summary>
        public override string Value
        {
            get
            {
                string retVal = string.Empty;

                return retVal.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// Inputs (2) is listed before COM (1), so list order is display order and not code order.
        /// </summary>
        public virtual void AssignAvailableTariffSources()
        {
            AvailableSources = new List<EnumValue>();
            //Per UM reuqest changing the source type based on enum TariffSource  
            AvailableSources.Add(new EnumValue { Value = 0, EnumStringId = SourceType + TariffSource.NotUsed.ToString() });
            AvailableSources.Add(new EnumValue { Value = 2, EnumStringId = SourceType + TariffSource.Inputs.ToString() });
            AvailableSources.Add(new EnumValue { Value = 1, EnumStringId = SourceType + TariffSource.COM.ToString() });
        }

        #endregion
    } 

}
