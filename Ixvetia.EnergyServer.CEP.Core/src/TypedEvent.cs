/*
 * Adds a settable payload to Event and fixes EventKind at construction by subclasses.
 */
namespace Ixvetia.EnergyServer.CEP.Core
{
    public abstract class TypedEvent<TPAYLOAD> : Event
    {
        protected TypedEvent(EventKind eventKind)
        {
            this.EventKind = eventKind;
        }

        public TPAYLOAD Payload { get; set; }
    }
}
