/*
 * Exposes a settable sequence of action codes for something being scheduled.
 */
using System.Collections.Generic;

namespace Rennetix.ScheduleWCFSidesItf
{
    public interface ISchedulable
    {
        IEnumerable<ActionCode> ActionsList
        {
            get;
            set;
        }
    }
}
