namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for the request of browse device
    /// </summary>
    [DataContract]
    public class RequestBrowseDevice : RequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the RequestBrowseDevice class.
        /// </summary>
        public RequestBrowseDevice()            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RequestBrowseDevice class.
        /// </summary>
        public RequestBrowseDevice(ClientDto client)
            : base(client)
        {
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string of the base message.</returns>
        public override string ToString()
        {
            // Adds nothing beyond the base message text.
            return string.Format("{0}",
                base.ToString());
        }

        /// <summary>
        /// Asks for the list of devices known to the service. The request carries no filter.
        /// </summary>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            // The visitor must implement IDeviceManagementRequestVisitor, or this cast throws.
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestBrowseDevice(this, param);
        }
    }
}
