using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixvetia.EnergyServer.Infrastructure.Event;

namespace Ixvetia.EnergyServer.Alarm
{
    /// <summary>
    /// The readings of one received batch, handed to the energy data collector actor.
    /// </summary>
    class EnergyDataCollectionMessage
    {
        public EnergyDataCollectionMessage(IList<EnergyData> energyDatas)
        {
            EnergyDatas = new ReadOnlyCollection<EnergyData>(energyDatas);
        }

        public ReadOnlyCollection<EnergyData> EnergyDatas { get; private set; }
    }
}
