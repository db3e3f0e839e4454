/*
 * Serializable list of CValue entries that starts empty.
 */
using System;
using System.Collections.Generic;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CTemporalIndexs :CValue,ITemporalIndexs
    {
        public CTemporalIndexs()	
        {
            Indexs = new List<CValue>();
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public List<CValue> Indexs
        {
            get;
            set;
        }

        public override string Value
        {
            // Calls ToString on the List itself, which gives the list's type name rather than its
            // items. A null Indexs makes this read throw.
            get { return Indexs.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }
}
