/*
 * Wraps a list of active-energy meters as a serialisable CValue, so the collection can be used
 * where a single value is expected. The list starts empty and is exposed directly, so callers add
 * meters to it in place or replace it through the setter.
 */
using System;
using System.Collections.Generic;


using Rennetix.Services.Energy;

using Ixvetia.Common.Misc.Extensions;

using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CActiveEnergyMeters : CValue, IActiveEnergyMeters
    {

        List<IActiveEnergyMeter> energyMeters;
        public CActiveEnergyMeters()
            : base()
        {
            this.energyMeters = new List<IActiveEnergyMeter>();
        }

        #region Implémentation de IValue
        public override string Value
        {
            // List<T> does not override ToString, so this yields the list's type name rather than
            // its meters. A null list assigned through the setter makes it throw.
            get { return energyMeters.ToString(); }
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

        #region Implementation of IActiveEnergyMeter
        [DataMember]
        public List<IActiveEnergyMeter> ActiveEnergyMeters
        {
            get { return this.energyMeters; }
            set { this.energyMeters = value; }
        }
        #endregion

    }
}
