namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System;

    /// <summary>
    /// Describes a Fenvovio MBus device.
    /// </summary>
    [DataContract]
    public class DeviceMBus : Device
    {
        /// <summary>
        /// The default primary address.
        /// </summary>
        private const int DefaultPrimaryAddress = 1;

        #region Fields

        private List<DeviceServiceMBus> ioServices;
        private int primaryAddress;
        private DeviceMBusSecondaryAddress secondaryAddress;
        private TimeSpan pollingPeriod;

        #endregion

        /// <summary>
        /// The default polling period value (10 seconds).
        /// </summary>
        private static TimeSpan DefaultPollingPeriod = new TimeSpan(0, 0, 0, 10);

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public DeviceMBus()
        {
            // DataContractSerializer does not run constructors, so these defaults apply only to
            // models created in code, not to deserialized ones.
            PollingPeriod = DefaultPollingPeriod;
            PrimaryAddress = DefaultPrimaryAddress;
            IoServices = new List<DeviceServiceMBus>();
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="model">The model to be copied.</param>
        public DeviceMBus(DeviceMBus model)
            : base(model)
        {
            // The list is a new instance, but it holds the same service objects as the source, so
            // editing a service changes both devices.
            PollingPeriod = model.PollingPeriod;
            PrimaryAddress = model.PrimaryAddress;
            SecondaryAddress = model.SecondaryAddress;

            // Adding or removing services on the copy leaves the source list unchanged.
            IoServices = new List<DeviceServiceMBus>(model.IoServices);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the list of IO services.
        /// </summary>
        [DataMember]
        public List<DeviceServiceMBus> IoServices
        {
            get { return ioServices; }
            // Only code in this assembly can replace the list; other callers edit the existing
            // list in place.
            internal set { ioServices = value; }
        }

        /// <summary>
        /// Gets or sets the primary address.
        /// </summary>
        [DataMember]
        public int PrimaryAddress
        {
            get { return primaryAddress; }
            set { primaryAddress = value; }
        }

        /// <summary>
        /// Gets or sets the secondary address.
        /// </summary>
        [DataMember]
        public DeviceMBusSecondaryAddress SecondaryAddress
        {
            get { return secondaryAddress; }
            set { secondaryAddress = value; }
        }

        /// <summary>
        /// Gets or sets the polling period for each service of the device.
        /// </summary>
        [DataMember]
        public TimeSpan PollingPeriod
        {
            // Unlike DeviceModbus, which keeps its period as a uint count of milliseconds, this
            // period is a TimeSpan.
            get { return pollingPeriod; }
            set { pollingPeriod = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            return new DeviceMBus(this);
        }

        /// <summary>
        /// Accept the visitor invitation.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        /// <param name="param">The parameter sent by the visitor.</param>
        /// <returns>The result of the visitor acceptation.</returns>
        public override object Accept(IDeviceVisitor visitor, object param = null)
        {
            // Double dispatch: the visitor's MBus overload is chosen here, so each device type
            // must call its own Visit method.
            return visitor.VisitMBusDevice(this, param);
        }

        #endregion
    }
}
