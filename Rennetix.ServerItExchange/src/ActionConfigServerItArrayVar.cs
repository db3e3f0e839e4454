/*
 * Configuration for the array action. Its type name is the class's full name, and each element it
 * creates for ConfEltList is a ServerItConfEltBasic; updating and grouping come from
 * ActionConfigServiceServerItBase.
 */
using System.ComponentModel.Composition;
using Rennetix.ScheduleWCFSidesItf;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Manages list of measures for State to Server It
    /// </summary>
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItArrayVar : ActionConfigServiceServerItBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ActionConfigServerItArrayVar()
            : base()
        {

        }

        /// <summary>
        /// Derived from the type's full name; the setter discards any assigned value.
        /// </summary>
        public static string ActionTypeName
        {
            get
            {
                return typeof(ActionConfigServerItArrayVar).FullName;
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
