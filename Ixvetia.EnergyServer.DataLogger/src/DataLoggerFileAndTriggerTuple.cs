/*
 * Pairs an energy data logger with a trigger in two settable properties and holds no logic of its
 * own.
 */
using Ixvetia.EnergyServer.Infrastructure.Trigger;

namespace Ixvetia.EnergyServer.DataLogger
{
    class DataLoggerFileAndTriggerTuple
    {
        internal IEnergyDataLogger DataLogger { get; set; }

        internal ITrigger Trigger { get; set; }
    }
}
