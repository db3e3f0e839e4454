//ANCHOR.. [using]
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using Rennetix.ScheduleEngine.SystemTasks;
using Rennetix.ScheduleEngine.SystemTasks.Config;
using Rennetix.ScheduleWCFSidesItf;

using log4net;

#region [NameSpace] Code
namespace Rennetix.ScheduleEngine.SystemTasks.Code
{
    #region [Export] ActionCodeSystemDateTimeCheck
    //ANCHOR[Export] ActionCodeSystemDateTimeCheck
    [Export(typeof(ActionCode))]
    public class ActionCodeSystemDateTimeCheck : ActionCode
    {
        /// <summary>
        /// Per-instance logger, used only to report a failed run.
        /// </summary>
        ILog m_log = LogManager.GetLogger(typeof(ActionCodeSystemDateTimeCheck));

        #region [m_v] m_config
        /// <summary>
        /// Holds the config of the latest run. The check's state lives on the config object, so the
        /// same config instance must be passed on each run for the comparison to mean anything.
        /// </summary>
        private ActionConfigSystemDateTimeCheck m_config;
        #endregion

        #region [m_c] ActionCodeSystemDateTimeCheck
        //ANCHOR[c] ActionCodeSystemDateTimeCheck
        public ActionCodeSystemDateTimeCheck()
            : base(true)
        { }
        #endregion

        #region [m_p][override] ActionType
        //ANCHOR[p][m] ActionType
        public override String ActionType
        {
            get
            {
                // Ties this code to ActionConfigSystemDateTimeCheck through that class's full type
                // name.
                return ActionConfigSystemDateTimeCheck.ActionTypeName;
            }
        }
        #endregion

        #region [m_o] DoTheJob
        //ANCHOR[o][m] DoTheJob
	    protected override Boolean DoTheJob(ActionConfig config)
	    {
            // A config of another type gives null here, so the first access inside the try throws
            // and the run returns false.
            this.m_config = config as ActionConfigSystemDateTimeCheck;

            try
            {
                if (this.m_config.Activated)
                {
                    // On the first run, or after deserialization (these fields are not
                    // serialized), take a baseline.
                    if ((m_config.DeltaInMilliseconds == null))
                    {
                        this.m_config.InternalStopWatch = Stopwatch.StartNew();
                        // The baseline is wall-clock milliseconds since DateTime.MinValue minus
                        // the stopwatch's elapsed time. The stopwatch is unaffected by system
                        // clock changes, so this difference stays steady while the clock runs
                        // normally.
                        m_config.DeltaInMilliseconds = ((Int64)(new TimeSpan(DateTime.Now.Ticks).TotalMilliseconds) - this.m_config.InternalStopWatch.ElapsedMilliseconds);
                    }
                    else
                    {
                        // Recomputes the same difference now; if the system clock was moved, the
                        // value shifts by the size of the move.
                        Int64 lNow = (Int64)new TimeSpan(DateTime.Now.Ticks).TotalMilliseconds - this.m_config.InternalStopWatch.ElapsedMilliseconds;

                        // With the default 10-minute threshold (600000 ms), a clock set forward 15
                        // minutes shifts the value by about 900000 ms and triggers
                        // synchronization. A 2-minute change does not.
                        if (Math.Abs(lNow - m_config.DeltaInMilliseconds.Value) > this.m_config.ThresholdForSystemChangeDetection.TotalMilliseconds)
                        {
                            DeviceTimeManager.Instance.Synchronize(this.m_config.ServiceType);
                        }

                        // The baseline is reset on every run, so only the change between two
                        // consecutive runs is compared, not drift summed over many runs.
                        m_config.DeltaInMilliseconds = lNow;
                    }                        
                }
            }
            catch (Exception ex)
            {
                m_log.ErrorFormat("An error occured while trying to do the Job for {0} : {1}", typeof(ActionCodeSystemDateTimeCheck).Name, ex.ToString());

                // Any failure in the check or in Synchronize is logged and reported as false
                // instead of propagating.
                return false;
            }

            // OK
            return true;
	    }
        #endregion
    }
    #endregion
}
#endregion
