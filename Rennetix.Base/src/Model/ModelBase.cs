using System.Globalization;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Rennetix.Base.Interface;
using System;

namespace Rennetix.Base.Model
{
    /// <summary>
    /// Model Base
    /// </summary>
    [Serializable]
    [DataContract()]
    public abstract class ModelBase : IDataErrorInfoValidator
    {
        /// <summary>
        /// 標準構造子
        /// </summary>
        public ModelBase()
        { }

        #region Public Property

        /// <summary>
        /// Is Remove Allowed
        /// </summary>
        public virtual bool IsRemoveAllowed
        {
            get { return true; }
        }


        #endregion

        #region IValidatableObject Members

        public string Error
        {
            // Only per-property errors are reported. The object-level error is always null.
            get { return null; }
        }

        public string this[string columnName]
        {
            // A null result means the property is valid.
            get { return GetValidationError(columnName); }
        }
        #endregion
        // IValidatableObject member IsValid verifica se non ci sono errori in alcuna delle proprietà da verificare
        public bool IsValid
        {
            get
            {
                // With the default empty list, IsValid is always true.
                string[] propToValidate = ValidatedProperties;
                for (int i = 0; i < propToValidate.Length; i++)
                {
                    if (GetValidationError(propToValidate[i]) != null)
                        return false;
                }
                return true;
            }

        }
        /// <summary>
        /// 返回需要進行錯誤檢查的屬性名稱
        /// </summary>		
        
        [XmlIgnore]
        protected virtual string[] ValidatedProperties
        {
            get { return new string[] { }; }
        }

        /// <summary>
        /// Override to return a message for propertyName, or null when there is no error.
        /// </summary>
        protected virtual string GetValidationError(string propertyName)
        {
            return null;
        }

        /// <summary>
        /// 當語言切換時引發此事件
        /// </summary>
        /// <param name="newCulture"></param>
        protected virtual void OnCultureChanged(CultureInfo newCulture)
        { }
    }


    /// <summary>
    /// Base class for providing unique Key to derived Model class.
    /// 提供獨一無二Key值之類別
    /// </summary>
    public abstract class KeyableModelBase:ModelBase
    {
        #region Public Properties

        /// <summary>
        /// 0 means not yet assigned. The getter then assigns the next free key.
        /// </summary>
        private ulong m_key = 0;

        // 最大值由類別共用
        private static ulong m_MaxKey;
        /// <summary>
        /// Shared by every derived type in the process and not saved to XML. After loading, it
        /// reflects only keys set through the Key setter.
        /// </summary>
        [XmlIgnore]
        public static ulong MaxKey
        {
            get { return m_MaxKey; }
            set { m_MaxKey = value;}
        }

        /// <summary>
        /// Gets or sets unique key in whole model
        /// </summary>
        [DataMember()]
        public ulong Key
        {
            get
            {
                //如果沒有指定，進行指定
                if (m_key == 0)
                {
                    // Example: with MaxKey at 5, the first read gives key 6 and MaxKey becomes 6.
                    m_key = MaxKey + 1;
                    MaxKey = m_key;
                }
                return m_key;
            }
            set
            {
                m_key = value;
                // Raising MaxKey keeps later auto-assigned keys above loaded ones. A smaller value
                // leaves MaxKey unchanged, and setting 0 makes the next read assign a new key.
                if (MaxKey < m_key)
                {
                    MaxKey = m_key;
                }
            }
        }

        #endregion


        #region 建構式

        /// <summary>
        /// 標準構造子
        /// </summary>
        protected KeyableModelBase() { }

        static KeyableModelBase()
        {
            MaxKey = 0;
        }
        #endregion
    }
}
