/*
 * Configuration for instantaneous-variable actions. It only sets the action type name to this
 * class's full name and makes ServerItConfEltBasic the element type; updating, merging and listing
 * of elements are inherited from ActionConfigServiceServerItBase.
 */
using System.ComponentModel.Composition;
using Rennetix.ScheduleWCFSidesItf;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Manages list of measures for State to Server It
    /// </summary>
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItInstantaneousVar : ActionConfigServiceServerItBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ActionConfigServerItInstantaneousVar()
            : base()
        {

        }

        /// <summary>
        /// Computed from the type, and assignments have no effect, so every instance reports the
        /// same name.
        /// </summary>
        public static string ActionTypeName
        {
            get
            {
                return typeof(ActionConfigServerItInstantaneousVar).FullName;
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
    }
}
