namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a MBus device service.
    /// </summary>
    [DataContract]
    public class DeviceServiceMBus : DeviceService
    {
        /// <summary>
        /// The initial value of service parameter 'ItemNumber'.
        /// </summary>
        private const int DefaultItemNumber = 0;

        /// <summary>
        /// The initial value of service parameter 'Media'.
        /// </summary>
        private const string DefaultMediaNumber = "";

        #region Fields

        private string media;
        private uint itemNumber;

        #endregion

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public DeviceServiceMBus()
        {
            Media = DefaultMediaNumber;
            // The int constant 0 converts implicitly to the uint property because it is a constant
            // within the uint range.
            ItemNumber = DefaultItemNumber;
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="deviceServiceMBus">The device MBus service to be copied.</param>
        public DeviceServiceMBus(DeviceServiceMBus deviceServiceMBus)
            : base(deviceServiceMBus)
        {
            // Name, Description, Nature, Category and DefaultUnit are set first by the base copy
            // constructor.
            Media = deviceServiceMBus.Media;
            ItemNumber = deviceServiceMBus.ItemNumber;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the media.
        /// </summary>
        [DataMember]
        public string Media
        {
            get { return media; }
            set { media = value; }
        }

        /// <summary>
        /// Gets or sets the item number.
        /// </summary>
        [DataMember]
        public uint ItemNumber
        {
            get { return itemNumber; }
            set { itemNumber = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            return new DeviceServiceMBus(this);
        }

        #endregion
    }
}
