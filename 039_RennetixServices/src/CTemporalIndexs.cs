/*
 * Wraps a list of CValue indexes as a serialisable CValue. The list starts empty and is exposed
 * directly for callers to fill or replace.
 */
using System;
using System.Collections.Generic;


using Ixvetia.Common.Misc.Extensions;

using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTemporalIndexs : CValue, ITemporalIndexs
    {

        public CTemporalIndexs()
            : base()
        {
            this.Indexs = new List<CValue>();
        }

        #region Implementation of ITemporalIndexs

        [DataMember]
        public List<Rennetix.Services.CValue> Indexs
        {
            get;
            set;
        }

        #endregion

        #region Implémentation de IValue
        public override string Value
        {
            // List<T> does not override ToString, so this gives the list's type name rather than
            // the indexes. A null list makes it throw.
            get { return Indexs.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
