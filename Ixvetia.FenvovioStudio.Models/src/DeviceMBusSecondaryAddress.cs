namespace Ixvetia.FenvovioStudio.Models
{
    /// <summary>
    /// Describes a MBus secondary address.
    /// </summary>
    public class DeviceMBusSecondaryAddress : BaseModel
    {
        /// <summary>
        /// All four parts start empty rather than null, so code that reads them can use string
        /// operations without checking for null.
        /// </summary>
        public const string DefaultSerialNumber = "";
        public const string DefaultManufacturerNumber = "";
        public const string DefaultCodeGenerationNumber = "";
        public const string DefaultMediaNumber = "";

        #region Fields

        private string serialNumber;
        private string manufacturerNumber;
        private string codeGenerationNumber;
        private string mediaNumber;

        #endregion

        #region constructors

        /// <summary>
        /// Create a MBus secondary address.
        /// </summary>
        public DeviceMBusSecondaryAddress()
        {
            // The constructor fills the parts with empty strings; a default object never holds
            // null parts.
            SerialNumber = DefaultSerialNumber;
            ManufacturerNumber = DefaultManufacturerNumber;
            CodeGenerationNumber = DefaultCodeGenerationNumber;
            MediaNumber = DefaultMediaNumber;
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="model">The model to be copied.</param>
        public DeviceMBusSecondaryAddress(DeviceMBusSecondaryAddress model)
            : base(model)
        {
            // Strings are immutable, so copying the references gives a fully independent copy.
            SerialNumber = model.SerialNumber;
            ManufacturerNumber = model.ManufacturerNumber;
            CodeGenerationNumber = model.CodeGenerationNumber;
            MediaNumber = model.MediaNumber;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the serial number of the MBus secondary address.
        /// </summary>
        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        /// <summary>
        /// Gets or sets the manufacturer number of the MBus secondary address.
        /// </summary>
        public string ManufacturerNumber
        {
            get { return manufacturerNumber; }
            set { manufacturerNumber = value; }
        }

        /// <summary>
        /// Gets or sets the code generation number of the MBus secondary address.
        /// </summary>
        public string CodeGenerationNumber
        {
            get { return codeGenerationNumber; }
            set { codeGenerationNumber = value; }
        }

        /// <summary>
        /// Gets or sets the media number of the MBus secondary address.
        /// </summary>
        public string MediaNumber
        {
            get { return mediaNumber; }
            set { mediaNumber = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            // The result is typed as object; callers cast it back to DeviceMBusSecondaryAddress.
            return new DeviceMBusSecondaryAddress(this);
        }

        #endregion
    }
}
