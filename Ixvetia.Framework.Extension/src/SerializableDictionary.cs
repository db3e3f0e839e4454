using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixvetia.Framework.Extension
{
    /// <summary>
    /// The XML-serializable dictionary of Rennetix.Base, under the framework's namespace.
    /// </summary>
    [Serializable]
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Rennetix.Base.SerializableDictionary<TKey, TValue>
    {
        public SerializableDictionary() { }

        protected SerializableDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
