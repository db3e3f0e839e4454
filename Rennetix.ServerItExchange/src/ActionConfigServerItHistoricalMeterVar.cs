/*
 * Configuration for historical meter actions. It inherits the historical variant's per-action
 * grouping and element creation and changes only the action type name. Because it derives from
 * ActionConfigServerItHistoricalVar, it passes the cast in
 * ServerItServiceHistoricalBase.InjectData.
 */
using System.ComponentModel.Composition;
using Rennetix.ScheduleWCFSidesItf;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Manages list of measures for State to Server It
    /// </summary>
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItHistoricalMeterVar : ActionConfigServerItHistoricalVar
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ActionConfigServerItHistoricalMeterVar()
            : base()
        {
            
        }

        /// <summary>
        /// Full name of this type; assigned values are ignored.
        /// </summary>
        public static string ActionTypeName 
        { 
            get
            {
                return typeof(ActionConfigServerItHistoricalMeterVar).FullName;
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
    }
}
