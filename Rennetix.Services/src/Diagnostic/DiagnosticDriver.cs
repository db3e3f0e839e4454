/*
 * Holds lock and lock-error counters for one driver as plain settable properties, and renders them
 * as one fixed-width table row.
 */
using Rennetix.Services.Diagnostic;

namespace Rennetix.Services.Diagnostic
{
    public class DiagnosticDriver : IDiagnosticDriver
    {
        public string DriverId { get; set; }

        public int LockDriverErrorCurrent { get; set;  }

        public int LockDriverErrorMax { get; set;  }

        public int LockDriverErrorIntervalMax { get; set;  }

        public long CurrentWaitingTime { get; set;  }

        public long LockCountCurrent { get; set;  }

        public long LockCountMax { get; set;  }

        public long LockCountIntervalMax { get; set;  }

        public override string ToString()
        {
            // The columns are the id padded to 30, then lock max, interval max and current, then
            // error max, interval max and current.
            return string.Format("{0,-30} | {1,-5} | {2,-5} | {3,-5} | {4,-5} | {5,-5} | {6,-5} ",
                DriverId, 
                LockCountMax, LockCountIntervalMax, LockCountCurrent, 
                LockDriverErrorMax, LockDriverErrorIntervalMax, LockDriverErrorCurrent);
        }

    }
}
