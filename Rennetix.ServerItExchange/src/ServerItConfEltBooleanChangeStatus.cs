using System;
using System.Xml.Serialization;
using Rennetix.ServerItExchange.Scheduler.Service;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Enum specifying the activation mode of the alarm : at each change or only one time before periode exceed
    /// </summary>
    public enum ActivationMode
    {
        /// <summary>
        /// Activates at each threshold exceed.
        /// </summary>
        ActivateOnThresholdExceed,
        /// <summary>
        /// Activates only once, at the end of the period, when no threshold was exceeded.
        /// </summary>
        ActivateAtPeriodEndIfNoThresholdExceed,
    }

    /// <summary>
    /// Enum specifying the type of threshold exceed
    /// </summary>
    public enum ThresholdComparatorMode
    {
        /// <summary>
        /// Exceeded when the value goes above the threshold.
        /// </summary>
        UPPER,
        /// <summary>
        /// Exceeded when the value goes below the threshold.
        /// </summary>
        DOWNER
    }
}
