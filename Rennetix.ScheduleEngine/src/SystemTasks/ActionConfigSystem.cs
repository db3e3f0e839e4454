//ANCHOR.. [using]
using System;
using System.Runtime.Serialization;

#region [DataContract] ActionConfigSystem
namespace Rennetix.ScheduleEngine.SystemTasks
{
    //ANCHOR[DataContractAttribute] ActionConfigSystem
    [DataContract]
    public abstract class ActionConfigSystem : Rennetix.ScheduleWCFSidesItf.ActionConfig
    {
        /// <summary>
        /// Fixed ClientId value given to every system config.
        /// </summary>
        private const String SYSTEM_CLIENT_ID = "SYSTEM";

        /// <summary>
        /// Serialized through the data contract; both system action codes do their work only when
        /// it is true.
        /// </summary>
        [DataMember]
        public Boolean Activated { get; set; }

        public ActionConfigSystem()
            : base()            
        { 
            // Derived constructors call this one implicitly, so each system config starts with
            // ClientId set to the constant above.
            this.ClientId = SYSTEM_CLIENT_ID;
        }

    }
}
#endregion
