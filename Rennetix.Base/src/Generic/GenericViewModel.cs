/*
 * Holds two independent helpers: a view-model base that wraps a model object of type T, and a
 * Dictionary that XmlSerializer can read and write. Setting Model stores the value, raises
 * PropertyChanged for "Model", then calls the abstract OnModelChangedNotification, so derived
 * classes react after bound views were notified. The dictionary writes each entry as an item
 * element with key and value children, each serialized by its own XmlSerializer, and reads the
 * same layout back.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.Base;
using Rennetix.Base.Interface;

namespace Rennetix.Base.Generic
{
    /// <summary>
    /// GenericGenericViewModel
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable()]
    [DataContract()]
    public abstract class GenericViewModel<T> : ViewModelBase
    {
        /// <summary>
        /// 無參數用標準建構子
        /// </summary>
        public GenericViewModel() { }
        /// <summary>
        /// 有建構子
        /// </summary>
        /// <param name="m_Model"></param>
        public GenericViewModel(T m_Model)
        {
            this.Model = m_Model;
        }

        #region Public Properties

        T m_Model =default(T);
        
        /// <summary>
        /// Model
        /// </summary>
        public T Model
        {
            get { return m_Model; }
            set
            {
                // No equality check is made: assigning the same instance again still notifies and
                // calls the hook.
                m_Model = value;
                OnPropertyChanged("Model");

                // callback
                OnModelChangedNotification();
            }
        }

        #endregion

        /// <summary>
        /// Called on every Model assignment, including the one in the constructor, so an override
        /// can run before the derived class's constructor body.
        /// </summary>
        protected abstract void OnModelChangedNotification();
    }
}

namespace Rennetix.Base
{
    #region SerializableDictionary

    [Serializable]
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue>
        : System.Collections.Generic.Dictionary<TKey, TValue>, IXmlSerializable
    {
        public SerializableDictionary() { }

        protected SerializableDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // An empty element has no end tag, so the reader is advanced once and the method
            // returns without adding anything.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            // Loops over item elements until the dictionary's own end tag; MoveToContent skips the
            // whitespace between items.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws if the XML contains the same key twice.
                this.Add(key, value);

                reader.ReadEndElement();
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Writes into the element the caller has already opened; each entry becomes item, key
            // and value elements holding the separately serialized key and value.
            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }

    #endregion // SerializableDictionary
}
