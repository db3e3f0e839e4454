/*
 * Wraps a single EnergyData as the payload of a point event; ToString prints the payload followed
 * by a semicolon.
 */
using Ixvetia.EnergyServer.CEP.Core;

namespace Ixvetia.EnergyServer.Infrastructure.Event
{
    public class EventEnergyData : PointEvent<EnergyData>
    {
        public EventEnergyData(EnergyData payload)
        {
            this.Payload = payload;
        }
        public override string ToString()
        {
            return $"{this.Payload};";
        }
    }
}
