using System;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Interface implemented by the periodical configuration elements
    /// </summary>
    public interface IServerItConfEltPeriodical
    {
        /// <summary>
        /// Time from which the periodical element runs.
        /// </summary>
        DateTime StartTime {get; set;}
    }
}
