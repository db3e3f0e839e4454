/*
 * Casts any object to IObserver<T>, giving null for a null object or one that does not implement
 * it.
 */
using System;
using System.Reactive.Linq;

namespace Ixvetia.DataLogger.ServiceMQTT
{
    internal static class Extensions
    {
        public static IObserver<T> AsObserver<T>(this object source) where T : class
        {
            return source == null ? null : source as IObserver<T>;
        }
    }
}
