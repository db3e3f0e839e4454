/*
 * Holds two active-energy readings, a total and a second one, as serialisable CEa objects. The
 * constructor fills both with zero-valued CEa instances, so a fresh meter never reads null, but
 * the setters accept null.
 */
using Ixvetia.Common.Misc.Extensions;

using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CActiveEnergyMeter : IActiveEnergyMeter
    {

        CEa totalactiveEnergy, activeEnergy;

        public CActiveEnergyMeter()
            : base()
        {
            this.totalactiveEnergy = new CEa();
            this.activeEnergy = new CEa();
        }

        [DataMember]
        public CEa TotalActiveEnergy
        {
            get { return totalactiveEnergy; }
            set 
            { 
                totalactiveEnergy = value; 
            }
        }

        [DataMember]
        public CEa ActiveEnergy
        {
            get { return activeEnergy; }
            set 
            {
                activeEnergy = value;
            }
        }
    }
}
