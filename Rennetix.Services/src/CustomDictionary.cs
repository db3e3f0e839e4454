namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Custom Dictionary for to serialize and deserialize between mobile application and DtmPro/Cloud
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    [DataContract]
    public class CCustomDictionary<TKey, TValue> 
    {
        /// <summary>
        /// Pairs are kept in a list, so they serialize as a JSON array and duplicate keys are
        /// allowed.
        /// </summary>
        List<CCustomDictionaryItem<TKey, TValue>> customerDictList;

        /// <summary>
        /// Custom Dictionary.
        /// </summary>
        public CCustomDictionary()
        {
            customerDictList = new List<CCustomDictionaryItem<TKey, TValue>>();
        }

        /// <summary>
        /// Gets or sets Custom Dictionary list items.
        /// </summary>
        [DataMember]
        public List<CCustomDictionaryItem<TKey, TValue>> CustomDictItem
        {
            get
            {
                return customerDictList;
            }
            set
            {
                customerDictList = value;
            }
        }

        /// <summary>
        /// To get key, value pair from custom dictionary
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool TryGetValue(TKey key, out TValue value)
        {
            // If no key matches, value is default(TValue) and the method returns false.
            TValue temp = default(TValue);
            bool flag = false;

            try
            {
                // Keys are compared by their ToString text, and the scan never stops early, so
                // with duplicates the last match wins.
                customerDictList.ForEach((x) =>
                {
                    if (x.Key.ToString() == key.ToString())
                    {
                        temp = x.Value;
                        flag = true;
                    }
                });
            }
            catch (Exception)
            {
                // Any exception, such as a null list or a null key while items exist, yields false
                // and a default value.
                flag = false;
            }

            value = temp;
            return flag;
        }
    }

    /// <summary>
    /// Custom Dictionary Item. 
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    [DataContract]
    public class CCustomDictionaryItem<TKey, TValue>
    {
        /// <summary>
        /// Constructor. 
        /// </summary>
        public CCustomDictionaryItem()
        {
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="_Key"></param>
        /// <param name="_Value"></param>
        public CCustomDictionaryItem(TKey _Key, TValue _Value)
        {
            Key = _Key;
            Value = _Value;
        }

        /// <summary>
        /// Gets or sets ID (Key).
        /// </summary>
        [DataMember]
        public TKey Key { get; set; }

        /// <summary>
        /// Gets or sets Value.
        /// </summary>
        [DataMember]
        public TValue Value { get; set; }

    }
}
