/*
 * Base class for models that save to and load from XML files and report validation errors through
 * IDataErrorInfo. A subclass lists property names in ValidatedProperties and returns a message
 * from GetValidationError. Both the IDataErrorInfo indexer and IsValid go through
 * GetValidationError, and a null message means the property is valid. Without overrides, no
 * properties are listed and no errors are reported, so IsValid is true.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Rennetix.Base.Base
{
    #region 泛型基类
    /// <summary>
    /// 可被XML序列化基类
    /// </summary>
    public abstract class XmlSerializableModelBase<T>:IDataErrorInfo where T : class 
    {
        #region 公共方法
        /// <summary>
        /// Uses the runtime type so that properties added by the subclass are written; an existing
        /// file is overwritten.
        /// </summary>
        public void SerializeToFile(string fileName)
        {
            Stream stream = File.Create(fileName);
            XmlSerializer serializer = new XmlSerializer(this.GetType());
            serializer.Serialize(stream, this);
            stream.Close();
        }

        /// <summary>
        /// Pass extraTypes when members hold derived types that the serializer cannot find from T
        /// alone.
        /// </summary>
        public static T DeserializeFromFile(string fileName, Type[] extraTypes)
        {
            Stream stream = File.OpenRead(fileName);
            XmlSerializer serializer = new XmlSerializer(typeof(T), extraTypes);
            // Returns null when the file's root object is not a T.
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

        #region IDataErrorInfo Members
        string IDataErrorInfo.Error
        {
            // Always null, so no object-level error is reported; only per-property errors are.
            get { return null; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            // Data binding asks this indexer for each property, and a non-null string marks that
            // property invalid.
            get { return this.GetValidationError(propertyName); }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns true if this object has no validation errors.
        /// </summary>
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                // Only the listed properties are checked, and the loop stops at the first one that
                // has a message.
                foreach (string property in this.ValidatedProperties)
                    if (this.GetValidationError(property) != null)
                        return false;

                return true;
            }
        }

        /// <summary>
        /// Returns an array of all properties that must be validated.
        /// </summary>
        [XmlIgnore]
        protected virtual string[] ValidatedProperties
        {
            // Returns a new empty array, so no property is validated until a subclass overrides
            // this.
            get { return new string[] { }; }
        }
        #endregion // Public Properties

        #region Validation
        /// <summary>
        /// Returns a message describing any validation error for the specified property.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected virtual string GetValidationError(string propertyName)
        {
            // Null means valid; subclasses return a message text to flag an error.
            return null;
        }
        #endregion
    } 
    #endregion
}
