/*
 * Builds a periodic health snapshot of every registered driver. Each snapshot holds the driver's
 * id, its current waiting time, and its lock-error and lock-count figures. Launch starts one
 * worker thread, keyed by the type name, while holding the SingDevices lock. Every 10 seconds the
 * thread builds a snapshot with GetDiagnosticDcs, logs it, and hands it to SingDiagnostic for
 * dispatch to registered clients. It then resets each driver's diagnostic counters, so every
 * snapshot covers only the interval since the previous one.
 */
using log4net;
using Rennetix.Driver;
using Rennetix.Services;
using System.Linq;
using System.Threading;
using Rennetix.Concentrator.SingDevices;
using Rennetix.Services.Diagnostic;

namespace Rennetix.Concentrator.Diagnostic
{
    public class DcsDiagnosticManager : TaskBase
    {
        public override string ModuleName => string.Empty;

        /// <summary>
        /// Runs until either the per-group stop handle or the concentrator-wide stop handle is
        /// signalled. Each 10-second timeout counts as one tick.
        /// </summary>
        protected override void TaskThread(object groupByKey)
        {
            var waitHandles = new WaitHandle[] { m_StopList[groupByKey.ToString()], Concentrator.Instance.StopRequestedHandle };
            while (WaitHandle.WaitAny(waitHandles, 10000) == WaitHandle.WaitTimeout)
            {
                var dcsDiagnostic = GetDiagnosticDcs();

                Log(dcsDiagnostic);

                SingDiagnostic.Instance.DiagnosticOccured(dcsDiagnostic);

                // The reset comes after dispatch so that no interval's figures are lost. With a 10
                // s tick, "Current" values reflect roughly the last 10 seconds.
                DriverListSing.Instance.DriverList.Keys
                    .ToList()
                    .ForEach(driver => driver.Diagnostic.Reset());
            }
        }

        public override void Launch()
        {
            // Starting the thread under the device lock keeps the device set from changing during
            // launch. If the lock cannot be taken, no thread is started and only an error is
            // logged.
            if (SingDevices.SingDevices.Instance.WaitAndLock())
            {
                try
                {
                    LaunchNewThread(ToString());
                }
                finally
                {
                    SingDevices.SingDevices.Instance.ReleaseLock();
                }
            }
            else
                m_Log.ErrorFormat("Impossible to WaitAndLock in the DcsDiagnosticManager.Launch()");
        }

        public DiagnosticDcs GetDiagnosticDcs()
        {
            var dcsDiagnostic = new DiagnosticDcs();
            // Copies each driver's figures into a new DiagnosticDriver. The chain of conversions
            // ends as a List<IDiagnosticDriver> assigned to Drivers.
            dcsDiagnostic.Drivers = DriverListSing.Instance.DriverList.Keys
                .Select(driver =>
                {
                    var driverDiagnostic = new DiagnosticDriver();
                    driverDiagnostic.DriverId = driver.Config.GetDriverId();
                    driverDiagnostic.CurrentWaitingTime = driver.Diagnostic.CurrentWaitingTime;
                    driverDiagnostic.LockDriverErrorCurrent = driver.Diagnostic.LockDriverErrorCurrent;
                    driverDiagnostic.LockDriverErrorMax = driver.Diagnostic.LockDriverErrorMax;
                    driverDiagnostic.LockDriverErrorIntervalMax = driver.Diagnostic.LockDriverErrorIntervalMax;
                    driverDiagnostic.LockCountCurrent = driver.Diagnostic.LockCountCurrent;
                    driverDiagnostic.LockCountMax = driver.Diagnostic.LockCountMax;
                    driverDiagnostic.LockCountIntervalMax = driver.Diagnostic.LockCountIntervalMax;
                    return driverDiagnostic;
                })
                .ToList()
                .Cast<IDiagnosticDriver>()
                .ToList()
                .ToList<IDiagnosticDriver>();

            return dcsDiagnostic;
        }

        public override string ToString() => GetType().Name;

        private static ILog m_Log = LogManager.GetLogger(typeof(DcsDiagnosticManager));

        private void Log(DiagnosticDcs dcsDiagnostic)
        {
            foreach (var driverDiagnostic in dcsDiagnostic.Drivers)
            {
                // Each driver's entry is logged in its own try block, so a failure while
                // formatting one entry does not stop the others from being logged.
                try
                {
                    m_Log.Debug(driverDiagnostic);
                }
                catch (System.Exception logex)
                {
                    m_Log.Error(logex);
                }
            }
        }
    }
}
