/*
 * Calls an event delegate only when it has subscribers, for both plain and generic handlers. The
 * delegate arrives as a parameter, so the null check and the call use the same subscriber list.
 */
namespace Ixvetia.EnergyServer.Framework
{
    using System;

    public static class EventHandlerExtension
    {
        #region Public Methods

        public static void Raise(this EventHandler eventHandler, object sender, EventArgs e)
        {
            if (eventHandler != null)
            {
                eventHandler(sender, e);
            }
        }

        public static void Raise<T> (this EventHandler<T> eventHandler, object sender, T e) where T : EventArgs
        {
            if (eventHandler != null)
            {
                eventHandler(sender, e);
            }
        }
        #endregion Public Methods
    }
}
