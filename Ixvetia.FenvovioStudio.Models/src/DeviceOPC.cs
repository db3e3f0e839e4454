namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a Fenvovio OPC device.
    /// </summary>
    [DataContract]
    public class DeviceOPC : Device
    {
        #region Fields

        private int updateRate;

        #endregion

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public DeviceOPC()
        {
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="model">The model to be copied.</param>
        public DeviceOPC(DeviceOPC model)
            : base(model)
        {
            // Only these two values are assigned here; any other state comes from the base copy
            // constructor.
            IdConnector = model.IdConnector;
            UpdateRate = model.UpdateRate;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the interval of the cyclic reload of the OPC IO-Services (in milliseconds).
        /// </summary>
        [DataMember]
        public int UpdateRate
        {
            // The unit is milliseconds, so a value of 1000 reloads the OPC IO-services once per
            // second.
            get { return updateRate; }
            set { updateRate = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            return new DeviceOPC(this);
        }

        /// <summary>
        /// Accept the visitor invitation.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        /// <param name="param">The parameter sent by the visitor.</param>
        /// <returns>The result of the visitor acceptation.</returns>
        public override object Accept(IDeviceVisitor visitor, object param = null)
        {
            return visitor.VisitOpcDevice(this, param);
        }

        #endregion
    }
}
