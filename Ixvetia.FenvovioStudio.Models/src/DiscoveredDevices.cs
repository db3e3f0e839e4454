namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a discovered device's list.
    /// </summary>
    [DataContract]
    public class DiscoveredDevices : BaseModel
    {
        #region Fields
        private List<DiscoveredDevice> devices;
        #endregion

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public DiscoveredDevices()
        {
            Devices = new List<DiscoveredDevice>();
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="model">The model to be copied.</param>
        public DiscoveredDevices(DiscoveredDevices model)
            : base(model)
        {
            // The list is new, but the DiscoveredDevice entries are shared between the copy and
            // the source.
            Devices = new List<DiscoveredDevice>(model.Devices);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the list of the devices.
        /// </summary>
        [DataMember(Name = "Devices")]
        public List<DiscoveredDevice> Devices
        {
            get { return devices; }
            set { devices = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            return new DiscoveredDevices(this);
        }

        #endregion
    }
}
