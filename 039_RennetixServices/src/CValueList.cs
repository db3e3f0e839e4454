using System.Collections.Generic;
using System.Runtime.Serialization;
using System;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CValueList : CValue, IValueList
    {
        /// <summary>
        /// Items are typed by interface, so the serializer has to be able to resolve each item's
        /// concrete type.
        /// </summary>
        private IList<IValue> m_ValueList;

        public CValueList()
        {
            m_ValueList = new List<IValue>();
        }

        [DataMember]
        public IList<IValue> ValueList
        {
            get { return m_ValueList; }
            set { m_ValueList = value; }
        }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            // Gives the list's type name, not its items.
            get { return ValueList.ToString(); }
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            get { return ""; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
    }
}
