/*
 * Keeps one meter's total and current active energy as two CEa values exposed through serializable
 * properties; the setters store whatever they are given, null included, with no check.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Rennetix.Services.Energy;
using Rennetix.Services.Exception;
using Ixvetia.Common.Misc.Extensions;

namespace Rennetix.Services
{
    /// <summary>
    /// Total and current active energy for one meter. Both start as new CEa objects rather than
    /// null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class CActiveEnergyMeter : IActiveEnergyMeter
    {
        /// <summary>
        /// Backs TotalActiveEnergy; the two fields are independent and nothing here derives one
        /// from the other.
        /// </summary>
        private CEa totalactiveEnergy;
        private CEa activeEnergy;

        /// <summary>
        /// DataContractSerializer skips constructors when it deserializes, so those objects get
        /// both values only from the serialized members.
        /// </summary>
        public CActiveEnergyMeter()
        {
            totalactiveEnergy = new CEa();
            activeEnergy = new CEa();
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public CEa TotalActiveEnergy
        {
            get { return totalactiveEnergy; }
            set { totalactiveEnergy = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public CEa ActiveEnergy
        {
            get { return activeEnergy; }
            set { activeEnergy = value; }
        }
    }


}
