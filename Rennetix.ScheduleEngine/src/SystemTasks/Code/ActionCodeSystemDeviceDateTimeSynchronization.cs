//ANCHOR.. [using]
using System;
using System.ComponentModel.Composition;
using Rennetix.ScheduleEngine.SystemTasks;
using Rennetix.ScheduleEngine.SystemTasks.Config;
using Rennetix.ScheduleWCFSidesItf;

using log4net;

#region [NameSpace] Code
/// <summary>
/// Full UNIT from scheduler to device 
/// </summary>
namespace Rennetix.ScheduleEngine.SystemTasks.Code
{
    #region [Export] ActionCodeSystemDeviceDateTimeSynchronization
    //ANCHOR[Export] ActionCodeSystemDeviceDateTimeSynchronization
    [Export(typeof(ActionCode))]
    public class ActionCodeSystemDeviceDateTimeSynchronization : ActionCode
    {
        //ANCHOR[f][s] s_log
        private static ILog s_log = LogManager.GetLogger(typeof(ActionCodeSystemDeviceDateTimeSynchronization));

        #region [m_c] ActionCodeSystemDeviceDateTimeSynchronization
        //ANCHOR[c] ActionCodeSystemDeviceDateTimeSynchronization
        public ActionCodeSystemDeviceDateTimeSynchronization()
            : base(true)
        { }
        #endregion

        #region [m_p][override] ActionType
        //ANCHOR[p][m] ActionType
        public override String ActionType
        {
            get
            {
                // Links this code to its config class by that class's full type name.
                return ActionConfigSystemDeviceDateTimeSynchronization.ActionTypeName;
            }
        }
        #endregion

        #region [m_o] DoTheJob
        //ANCHOR[o][m] DoTheJob
	    protected override Boolean DoTheJob(ActionConfig config)
	    {
            // Casting with as gives null for a config of another type, and the next line then
            // throws.
            ActionConfigSystemDeviceDateTimeSynchronization lConfig = config as ActionConfigSystemDeviceDateTimeSynchronization;
            // When Activated is false, the run does nothing but still reports success.
            if (lConfig.Activated)
            {
                // Synchronizes on every activated run, with no threshold test. There is no
                // try/catch here, so an exception reaches the caller instead of becoming false.
                DeviceTimeManager.Instance.Synchronize(lConfig.ServiceType);
            }

            // OK
            return true;
	    }
        #endregion
    }
    #endregion
}
#endregion
