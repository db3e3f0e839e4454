//ANCHOR...
using System;
using System.Collections.Generic;
using Rennetix.Services;
using Rennetix.ScheduleWCFSidesItf;

#region [NameSpace] Rennetix.ScheduleEngine
//ANCHOR[NS] Rennetix.ScheduleEngine
namespace Rennetix.ScheduleEngine
{
    #region [Interface] IScheduleEngine
    //ANCHOR[I] IScheduleEngine
    public interface IScheduleEngine
    {
        //ANCHOR[d][m] Start
        void Start(IEnumerable<ActionCode> actions, Boolean keepExistingConfig);

        //ANCHOR[d][m] Stop
        void Stop();
    }
    #endregion
}
#endregion
