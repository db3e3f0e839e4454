/*
 * Groups energy values per tariff: a count, the tariff currently in progress, and a list of CValue
 * entries. The list starts empty. TariffCount and TariffInProgress are set separately and are not
 * derived from the list.
 */
using System;
using System.Collections.Generic;


using Ixvetia.Common.Misc.Extensions;

using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEnergyByTariff : CValue, IEnergyByTariff
    {
        public CEnergyByTariff()
            : base()
        {
            this.TariffList = new List<CValue>();
        }


        #region Implementation of IEnergyByTariff

        [DataMember]
        public int TariffCount
        {
            get;
            set;
        }

        [DataMember]
        public int TariffInProgress
        {
            get;
            set;
        }

        [DataMember]
        public List<Rennetix.Services.CValue> TariffList
        {
            get;
            set;
        }


        #endregion

        #region Implémentation de IValue
        /// <summary>
        /// Returns the tariff values joined in list order; the format and provider passed
        /// below are ignored.
        /// </summary>
        public override string Value
        {
            // Uses each entry's own Value, so entries "1.5" and "2" give "1.5, 2". An empty list
            // gives an empty string, and a null entry throws.
            get { return string.Join(", ", TariffList.ConvertAll(t => t.Value)); }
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
