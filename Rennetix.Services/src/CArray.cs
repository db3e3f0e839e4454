/*
 * Abstract serializable base holding a typed array value for CObject subclasses.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public abstract class CArray<T> : CObject
    {
        [DataMember]
        public T[] TypedValue { get; set; }

        protected CArray()
        {}
    }
}
