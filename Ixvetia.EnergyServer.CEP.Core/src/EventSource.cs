/*
 * Observable that forwards each Subscribe call to its Source, so Source must be assigned before
 * any subscription.
 */
using System;

namespace Ixvetia.EnergyServer.CEP.Core
{
    public class EventSource<TEVENT> : IObservable<TEVENT> 
    {
        public IObservable<TEVENT> Source { get; set; }

        public IDisposable Subscribe(IObserver<TEVENT> observer)
        {
            // Ask our source to subscribe us
            return Source.Subscribe(observer);
        }
    }
}
