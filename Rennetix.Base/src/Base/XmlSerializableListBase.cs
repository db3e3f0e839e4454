/*
 * Saves an observable collection as XML and loads it back as T. Writing uses the instance's
 * runtime type, while reading builds the serializer for T, so a file reads back cleanly only when
 * T matches the type that wrote it. Callers create and fill the list, call SerializeToFile, and
 * later call one of the static DeserializeFromFile overloads with the same path.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

namespace Rennetix.Base.Base
{
    public abstract class XmlSerializableListBase<T,K> : ObservableCollection<K> where T: class
    {
        #region 构造函数
        public XmlSerializableListBase()
            : base()
        {

        }
        #endregion

        #region 公共方法
        public void SerializeToFile(string fileName)
        {
            // File.Create replaces any existing file at this path.
            Stream stream = File.Create(fileName);
            XmlSerializer serializer = new XmlSerializer(this.GetType());
            serializer.Serialize(stream, this);
            stream.Close();
        }

        /// <summary>
        /// extraTypes lets the serializer recognise derived types stored in members that are
        /// declared as a base type.
        /// </summary>
        public static T DeserializeFromFile(string fileName, Type[] extraTypes)
        {
            Stream stream = File.OpenRead(fileName);
            XmlSerializer serializer = new XmlSerializer(typeof(T), extraTypes);
            // The "as" cast yields null instead of throwing when the root object is not a T.
            T model = serializer.Deserialize(stream) as T;
            stream.Close();
            return model;
        }

        public static T DeserializeFromFile(string fileName)
        {
            Stream stream = File.OpenRead(fileName);
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            T model = serializer.Deserialize(stream) as T;
            stream.Close();
            return model;
        }
        #endregion
    }
}
