/*
 * Abstract root for serialized triggers, whose text form begins with the runtime subclass name.
 */
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public abstract class TriggerDto
    {
        public override string ToString()
        {
            return string.Format("{0}", GetType().Name);
        }
    }
}
