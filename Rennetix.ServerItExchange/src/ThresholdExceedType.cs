/*
 * Three directions of threshold exceeding: positive, negative, or both.
 */
using Rennetix.ServerItExchange.Scheduler.Service;
using System.Xml.Serialization;

namespace Rennetix.ServerItExchange
{
    public enum ThresholdExceedType
    {
        PositiveExceed,
        NegativeExceed,
        Both
    }
}
