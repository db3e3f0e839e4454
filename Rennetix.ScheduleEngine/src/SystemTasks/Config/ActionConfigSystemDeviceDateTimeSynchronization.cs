//ANCHOR.. [using]
using System;
using System.ComponentModel.Composition;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;
using Rennetix.ScheduleEngine.SystemTasks;
using Rennetix.ScheduleWCFSidesItf;



#region [NameSpace] Config
namespace Rennetix.ScheduleEngine.SystemTasks.Config
{
    #region [Export] ActionConfigSystemDeviceDateTimeSynchronization
	//ANCHOR[Export] ActionConfigSystemDeviceDateTimeSynchronization
    [Export(typeof(ActionConfigSystem))]
    public class ActionConfigSystemDeviceDateTimeSynchronization : ActionConfigSystem
    {
	    #region STATIC

	    #region ActionTypeName
	    //ANCHOR[c][p][m] ActionTypeName
	    public static String ActionTypeName
	    {
		    get
		    {
			    // Full type name of this class, matched by the ActionType of
			    // ActionCodeSystemDeviceDateTimeSynchronization.
			    return typeof(ActionConfigSystemDeviceDateTimeSynchronization).FullName;
		    }
		    // Empty setter: assigned values are dropped.
		    set
		    {
		    }
	    }
	    #endregion

	    #endregion

        #region [m_p] ServiceType
        /// <summary>
        /// Not serialized directly; written and read as text through ServiceTypeName.
        /// </summary>
        [XmlIgnore]
        public Type ServiceType { get; set;}
        #endregion
        [XmlElement(ElementName="ServiceType")]
        public String ServiceTypeName
        {
            get
            {
                // Produces "FullName,AssemblyName", the form Type.GetType accepts below. Reading
                // it needs ServiceType to be set.
                return String.Format("{0},{1}", this.ServiceType.FullName, this.ServiceType.Assembly.GetName().Name);
            }
            set
            {
                // Type.GetType returns null when the named type or assembly cannot be resolved.
                this.ServiceType = Type.GetType(value);
            }
        }

        #region [m_c] ActionConfigSystemDeviceDateTimeSynchronization
        //ANCHOR[c] ActionConfigSystemDeviceDateTimeSynchronization
        public ActionConfigSystemDeviceDateTimeSynchronization()
        {
        }
        #endregion

        #region [m_c] ActionConfigSystemDeviceDateTimeSynchronization
        //ANCHOR[c] ActionConfigSystemDeviceDateTimeSynchronization
        public ActionConfigSystemDeviceDateTimeSynchronization(Type serviceType)
        {
            // Makes the config active at once. The parameterless constructor leaves Activated
            // false until deserialization sets it.
            this.ServiceType = serviceType;
            this.Activated = true;
        }
        #endregion

        #region [m_p][override] ActionType
        //ANCHOR[p][m] ActionType
        public override String ActionType
        {
            get
            {
                return ActionTypeName;
            }
            // Ignored, so ActionType always equals ActionTypeName.
            set
            {
            }
        }
        #endregion

        #region [m_o] ToString
        //ANCHOR[m] ToString
        public override String ToString()
        {
            // Calls the ServiceTypeName getter, so ServiceType must be set.
            return String.Format("Act {0} for {1}", ActionType, ServiceTypeName);
        }
        #endregion

        #region [m_o] Equals
        //ANCHOR[m] Equals
        public override Boolean Equals(Object obj)
        {
            Boolean Value = false;
            // The as cast yields null for null or any other type, which makes Equals return false.
            ActionConfigSystemDeviceDateTimeSynchronization lObj = obj as ActionConfigSystemDeviceDateTimeSynchronization;

            if (lObj != null)
            {
                // Id and service type decide equality, since ActionType is fixed for this class
                // and Activated is not compared.
                Value = (this.Id == lObj.Id) && (ActionType == lObj.ActionType) && (ServiceTypeName == lObj.ServiceTypeName);
            }

            return Value;
        }
        #endregion
    }
    #endregion
}
#endregion
