using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Serializable key-value list used in place of a dictionary; keys are not unique and lookup is
    /// a linear scan.
    /// </summary>
    [DataContract]
    public class CCustomDictionary<TKey, TValue>
    {
        private List<CCustomDictionaryItem<TKey, TValue>> customerDictList;

        public CCustomDictionary()
        {
            customerDictList = new List<CCustomDictionaryItem<TKey,TValue>>();
        }

        [DataMember]
        public List<CCustomDictionaryItem<TKey, TValue>> CustomDictItem
        {
            get { return customerDictList; }
            // Assigning null here makes every later TryGetValue return false, because ForEach on a
            // null list throws.
            set { customerDictList = value; }
        }

        /// <summary>
        /// Get 'Value' of a Dictionary Key, when this key is provided.
        /// The 'value' parameter receives the Value of the last item whose key matches,
        /// or the default Value if no item matches.
        /// 'true' bool value is returned only if an item matches,
        /// otherwise 'false' is returned
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool TryGetValue(TKey key, out TValue value)
        {
            // Starts false; only a matching key turns it true.
            bool bRetValue = false;
            TValue foundValue = default(TValue);

            try
            {
                // Every item is visited, so with duplicate keys the last match wins. Keys are
                // compared by their ToString text, so 1 (int) and "1" (string) match, and a null
                // key or item key throws and yields false.
                customerDictList.ForEach(
                    x => { if (x.Key.ToString() == key.ToString()) { foundValue = x.Value; bRetValue = true; } });
            }
            catch (System.Exception )
            {
                bRetValue = false;
            }
            // On failure value is whatever was found before the exception, or the default.
            value = foundValue;
            return bRetValue;
        }
    
    }

    /// <summary>
    /// One entry of CCustomDictionary; the parameterless constructor is kept for deserialization.
    /// </summary>
    [DataContract]
    public class CCustomDictionaryItem<TKey, TValue>
    {
        private TKey _key;
        private TValue _value;

        public CCustomDictionaryItem()
        {
        }

        public CCustomDictionaryItem(TKey _Key, TValue _Value)
        {
            this.Key = _Key;
            this.Value = _Value;
        }

        [DataMember]
        public TKey Key
        {
            get { return _key; }
            set { _key = value; }

        }

        [DataMember]
        public TValue Value
        {
            get { return _value; }
            set { _value = value; }
        }

    }

}
