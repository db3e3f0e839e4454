/*
 * Base class that lets a derived type save itself to an XML file and restore itself from one with
 * XmlSerializer. Saving serializes the instance's runtime type, then calls the
 * SerializeToFileCorrect hook. Loading builds a serializer for T, optionally with extra known
 * types, and returns the result. Errors on either path are shown to the user in a message box
 * instead of being thrown, so a caller sees a failed load only as a null result.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Rennetix.Base.Base
{
    /// <summary>
    /// 提供一個可從XML檔案serialize或deserialize的基礎類別
    /// </summary>
    /// <typeparam name="T">衍生類別</typeparam>
    ///<remarks>
    /// 1. 衍生類別需要定義無參數構造函數。
    /// </remarks>
    public abstract class XmlSerializableBase<T> where T : class
    {
        /// <summary>
        /// 構造函數
        /// </summary>
        public XmlSerializableBase()
        {
        }

        /// <summary>
        /// 將此實例序列化到文件
        /// </summary>
        /// <param name="fileName">文件名稱</param>
        public void SerializeToFile(string fileName)
        {
            try
            {
                Stream stream = File.Create(fileName);
                // Uses GetType() rather than typeof(T), so the properties of the actual derived
                // class are written.
                XmlSerializer xs = new XmlSerializer(this.GetType());
                xs.Serialize(stream, this);
                stream.Close();
                // Hook for derived classes, reached only after the stream was written and closed
                // without an exception.
                SerializeToFileCorrect();
            }
            catch (Exception ex)
            {
                // Shows the exception message plus the inner message, if any; XmlSerializer
                // usually puts the detailed cause in the inner exception.
                System.Windows.MessageBox.Show(ex.Message + "\n" + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
            }
        }

        protected virtual void SerializeToFileCorrect()
        {
        }
        /// <summary>
        /// 從文件將此序列化的實例還原為對象
        /// </summary>
        /// <param name="fileName">文件名稱</param>
        /// <returns>還原後的對象</returns>
        public static T DeserializeFromFile(string fileName, Type[] extraTypes)
        {
            try
            {
                Stream stream = File.OpenRead(fileName);
                // extraTypes lists additional types the serializer must know, for example derived
                // types stored in members declared with a base type.
                XmlSerializer xs = new XmlSerializer(typeof(T), extraTypes);
                // The as cast gives null when the deserialized root is not a T.
                T t = xs.Deserialize(stream) as T;
                stream.Close();
                return t;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "\n" + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
            }

            return null;
        }

        /// <summary>
        /// Not called by either DeserializeFromFile overload; a caller invokes it on the returned
        /// object when needed.
        /// </summary>
        public virtual void DeserializeFromFileCorrect()
        {
        }

        /// <summary>
        /// 從文件將此序列化的實例還原為對象
        /// </summary>
        /// <param name="fileName">文件名稱</param>
        /// <returns>還原後的對象</returns>
        public static T DeserializeFromFile(string fileName)
        {
            try
            {
                Stream stream = File.OpenRead(fileName);
                // Same steps as the overload above, but with no extra known types.
                XmlSerializer xs = new XmlSerializer(typeof(T));
                T t = xs.Deserialize(stream) as T;
                stream.Close();
                return t;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "\n" + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
            }

            return null;
        }
    }
}
