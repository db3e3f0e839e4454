/*
 * Event arguments that carry one value of type T, set once in the constructor.
 */
namespace Ixvetia.Framework.Core
{
    using System;

    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
