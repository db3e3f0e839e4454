/*
 * A ServerItConfEltBasic subclass that carries a state of any type T and a friendly name set once
 * at construction, which FriendlyName returns in place of the base implementation.
 */
using System;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Element class holding a configurable state with its own friendly name
    /// </summary>
    [Serializable()]
    public class ServerItConfEltConfigurableState<T> : ServerItConfEltBasic
    {
        private string _friendlyName;

        /// <summary>
        /// Leaves the name null, so FriendlyName returns null for elements built this way.
        /// </summary>
        internal ServerItConfEltConfigurableState()
        {
        }

        internal ServerItConfEltConfigurableState(string friendlyName)
            : this()
        {
            _friendlyName = friendlyName;
        }

        public T State { get; set; }

        public override string FriendlyName
        {
            get
            {
                return _friendlyName;
            }
        }
    }
}
