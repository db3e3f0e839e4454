using Ixvetia.Model.Browsing;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    /// <summary>
    /// Describes a OPC device service.
    /// </summary>
    [DataContract]
    public class DeviceServiceOPC : DeviceService
    {
        #region Fields

        private string opcItemType;
        private OPCNodeType opcNodeType;

        #endregion

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public DeviceServiceOPC()
        {

        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="deviceServiceOpc">The device OPC service to be copied.</param>
        public DeviceServiceOPC(DeviceServiceOPC deviceServiceOpc)
            : base(deviceServiceOpc)
        {
            opcItemType = deviceServiceOpc.opcItemType;
            opcNodeType = deviceServiceOpc.opcNodeType;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the OPC item type.
        /// </summary>
        public string OPCItemType
        {
            // This property has no DataMember, so it is not serialized.
            get { return opcItemType; }
            set { opcItemType = value; }
        }

        /// <summary>
        /// Gets or sets the OPC node type.
        /// </summary>
        public OPCNodeType OPCNodeType
        {
            // This property has no DataMember either, so it is not serialized.
            get { return opcNodeType; }
            set { opcNodeType = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            // The copy constructor chains to the base and copies the OPC item and node types, so the
            // copy gets the service's Name, Description, Nature, Category, DefaultUnit, OPCItemType
            // and OPCNodeType.
            return new DeviceServiceOPC(this);
        }

        #endregion
    }
}
