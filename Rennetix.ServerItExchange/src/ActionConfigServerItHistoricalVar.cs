/*
 * Configuration for historical-variable actions, the type that
 * ServerItServiceHistoricalBase.InjectData requires. It creates ServerItConfEltBasic elements, and
 * unlike its base it keeps every scheduled action separate instead of merging their elements into
 * one.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Rennetix.ScheduleWCFSidesItf;


namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Manages list of measures for State to Server It
    /// </summary>
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItHistoricalVar : ActionConfigServiceServerItBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ActionConfigServerItHistoricalVar()
            : base()
        {
            // Turns grouping off for this action type; GroupActions below also returns its input
            // unchanged.
            CanGroupAction = false;
        }

        public static string ActionTypeName
        {
            get
            {
                return typeof(ActionConfigServerItHistoricalVar).FullName;
            }
            set
            {

            }
        }

        public override string ActionType
        {
            get
            {
                return ActionTypeName;
            }
            set
            {

            }
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltBasic() as IServerItConfElt;
        }

        /// <summary>
        /// Keep each action separate.
        /// </summary>
        /// <param name="actions"></param>
        /// <returns></returns>
        public override IEnumerable<ActionConfig> GroupActions(IEnumerable<ActionConfig> actions)
        {
            // Returned as is, so each action keeps its own elements and their last sample
            // timestamps.
            return actions;
        }

    }
}
