/*
 * Startable, stoppable trigger raising OnNext, OnStarted and OnStopped; it exposes its Model
 * settings, and HasChanged tests a given Model.Trigger.
 */
using Ixvetia.EnergyServer.Model;
using System;

namespace Ixvetia.EnergyServer.Infrastructure.Trigger
{
    public interface ITrigger
    {
        event EventHandler OnNext;
        event EventHandler OnStarted;
        event EventHandler OnStopped;
        void Start(Boolean fireOnStart);
        void Stop();
        Model.Trigger Model { get; }
        bool HasChanged(Model.Trigger trigger);
    }
}
