/*
 * Serializable value that carries a list of active energy meters as its one data-contract member.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Rennetix.Services.Energy;
using Rennetix.Services.Exception;
using Ixvetia.Common.Misc.Extensions;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CActiveEnergyMeters : CValue,IActiveEnergyMeters
    {
        List<IActiveEnergyMeter> energyMeters;
        /// <summary>
        /// Starts with an empty list; data-contract deserialization skips constructors, so a
        /// received object's list comes only from the ActiveEnergyMeters member.
        /// </summary>
        public CActiveEnergyMeters()
        {
            energyMeters = new List<IActiveEnergyMeter>();
        }

        public override string Value
        {
            get
            {
                return energyMeters.ToString();
            }
        }
 

        /// <summary>
        /// Ignores format and provider and returns Value unchanged.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        /// <summary>
        /// The setter accepts any list, null included, and replaces the one the constructor made.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public List<IActiveEnergyMeter> ActiveEnergyMeters
        {
            get { return energyMeters; }
            set { energyMeters = value; }
        }
    }
}
