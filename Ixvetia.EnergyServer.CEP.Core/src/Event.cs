/*
 * Abstract event base; only subclasses can set its EventKind.
 */
namespace Ixvetia.EnergyServer.CEP.Core
{
    public abstract class Event
    {
        public EventKind EventKind { get; protected set; }

        protected Event()
        {

        }
    }
}
