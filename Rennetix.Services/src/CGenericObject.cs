/*
 * Abstract serializable base storing a single typed value, TypedValue, for CObject subclasses.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public abstract class CGenericObject<T>:CObject
    {
        [DataMember]
        public T TypedValue { get; set; }

        protected CGenericObject()
        {}
    }
}
