namespace Rennetix.Services
{
    using System.Runtime.Serialization;
    using Rennetix.Services.Setup;

    /// <summary>
    ///   Define Calibrate CT values
    /// </summary>
    [DataContract]
    public class CCalibrateCTValues : CValue, ICalibrateCTValues
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CCalibrateCTValues"/> class.
        /// </summary>
        public CCalibrateCTValues()
            : base()
        {
        }

        #endregion

        /// <summary>
        /// True if calibration can be executed
        /// </summary>
        [DataMember]
        public bool CanExecuteCalibration
        {
            get;
            set;
        }

        /// <summary>
        /// Last calibration date
        /// </summary>
        [DataMember]
        public string LastCalibrationDate
        {
            // The date is held as text, so its format is whatever the device or caller supplies,
            // and nothing here parses it.
            get;
            set;
        }

        /// <summary>
        /// True if last calibration succeded
        /// </summary>
        [DataMember]
        public bool IsCalibrationSucceded
        {
            // This value only has meaning when a previous calibration exists; the default false
            // cannot be told apart from a failed run.
            get;
            set;
        }

        /// <summary>
        /// This always returns an empty string, because the calibration status has no single value.
        /// </summary>
        public override string Value
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the default unit.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return this.Value;
        }
    }
}
