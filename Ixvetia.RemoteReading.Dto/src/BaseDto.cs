/*
 * Root of the DTOs: by implementing IExtensibleDataObject it lets DataContract serialization keep
 * unknown members in ExtensionData and write them back on re-serialization.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract()]
    public class BaseDto : IExtensibleDataObject
    {
        private ExtensionDataObject _extensionData;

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
