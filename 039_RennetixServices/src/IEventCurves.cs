/*
 * Groups read-only List<CCurve> properties for several event kinds, plus a list of curve dates and
 * an event status value. The getters have no setters, but the returned lists themselves stay
 * mutable.
 */
using System;
using System.Collections.Generic;

namespace Rennetix.Services
{
    public interface IEN50160EventCurves
    {
        List<CCurve> Curves { get; }
    }

    public interface IEN50160EventStatus : IValue
    {
        EN50160EventStatus EventStatus { get; }
    }

    public interface IEventCurves
    {
        List<CCurve> Curves { get; }
    }

    public interface IEventCurvesDates
    {
        List<DateTime> CurvesDates { get; }
    }

    public interface IRCMEventCurves
    {
        List<CCurve> Curves { get; }
    }
}
