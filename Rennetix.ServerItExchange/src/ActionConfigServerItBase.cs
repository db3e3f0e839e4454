using Rennetix.ScheduleWCFSidesItf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Server It Action Config Base
    /// </summary>
    public abstract class ActionConfigServerItBase : DeviceActionConfig
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ActionConfigServerItBase()
            : base()
        {
            // Starts empty rather than null so formatting and lookups don't fail.
            DcsIpAddress = String.Empty;
        }


        /// <summary>
        /// Dcs IP Address
        /// </summary>
        public String DcsIpAddress
        {
            get;
            set;
        }

        public String ServerItAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Value indicating if the message has been successfuly transmitted
        /// </summary>
        public Boolean HasBeenSentSuccessfuly
        {
            get;
            set;
        }

        /// <summary>
        /// Specify if the current action can be executed in parallel with others actions
        /// </summary>
        /// <param name="actionInProgress"></param>
        /// <param name="actionToExecute"></param>
        /// <returns></returns>
        public override bool CanRunParallel(IList<ActionConfig> actionInProgress, IList<ActionConfig> actionToExecute)
        {
            //per default, any action can be executed in parallel with another
            //unless it's currently being executed or part of actions that we want to execute

            bool allow = false;

            // Refuses while any action for the same driver runs, then allows only the first
            // pending action for that driver; the Cast throws if either list holds another action
            // type.
            if (actionInProgress.Cast<ActionConfigServerItBase>().Any(action => action.DriverId == DriverId) == false)
            {
                allow = (actionToExecute.Cast<ActionConfigServerItBase>().FirstOrDefault(action => action.DriverId == DriverId) == this);
            }

            return allow;
        }

        public override string ToString()
        {
            return String.Format("{0}::DcsIpAddress={1}::ServerItAddress={2}", base.ToString(), DcsIpAddress, ServerItAddress);
        }

    }
}
