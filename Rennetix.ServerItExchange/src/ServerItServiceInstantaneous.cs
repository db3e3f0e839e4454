/*
 * Declares the instantaneous service's logger; GetCurrentMethod inside the static initializer
 * resolves to this class, and new hides the base member named Logger.
 */
using log4net;
using log4net.Core;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Protocol;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using Rennetix.Services.Alarm;
using System.Collections.Generic;
using System.ServiceModel;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    public partial class ServerItServiceInstantaneous : ServerItServiceBase
    {
        public new static ILog Logger { get; } = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
