/*
 * Abstract root for serialized actions, whose text form begins with the runtime subclass name.
 */
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public abstract class ActionDto
    {
        public override string ToString()
        {
            return string.Format("{0}", GetType().Name);
        }
    }
}
