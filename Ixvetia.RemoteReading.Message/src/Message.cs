/*
 * Base data-contract message that keeps unknown serialized members in ExtensionData for round
 * trips, and offers a visitor hook for subclasses to override.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;

    [DataContract]
    public class Message : IExtensibleDataObject
    {
        private ExtensionDataObject _extensionData;

        public Message()
        {
        }

        public override string ToString()
        {
            return string.Format("{0}", GetType().Name);
        }

        /// <summary>
        /// Default visitor hook ignores its arguments and returns null until a subclass overrides
        /// it.
        /// </summary>
        public virtual object Accept(IMessageVisitor visitor, object param)
        {
            return null;
        }

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return _extensionData;
            }

            set
            {
                _extensionData = value;
            }
        }
    }
}
