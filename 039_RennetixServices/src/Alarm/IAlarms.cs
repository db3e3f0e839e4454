/*
 * Declares three alarm-collection contracts. Each one combines IAlarms with IValue and exposes a
 * single settable list of one alarm kind: basic, custom or threshold.
 */
using System.Collections.Generic;

namespace Rennetix.Services.Alarm
{
    #region IBasicAlarms
    [AttrIsLeaf]
    public interface IBasicAlarms : IAlarms, IValue
    {
        List<IBasicAlarm> Alarms { get; set; }
    }
    #endregion

    #region ICustomAlarms
    [AttrIsLeaf]
    public interface ICustomAlarms : IAlarms, IValue
    {
        List<ICustomAlarm> CustomAlarms { get; set; }
    }
    #endregion

    #region IThresholdAlarms
    [AttrIsLeaf]
    public interface IThresholdAlarms : IAlarms, IValue
    {
        List<IThresholdAlarm> ThresholdAlarms { get; set; }
    }
    #endregion
}
