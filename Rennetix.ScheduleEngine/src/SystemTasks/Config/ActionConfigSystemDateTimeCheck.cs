//ANCHOR.. [using]
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;
using Rennetix.ScheduleEngine.SystemTasks;
using Rennetix.ScheduleWCFSidesItf;

#region [NameSpace] Config
namespace Rennetix.ScheduleEngine.SystemTasks.Config
{
    #region [Export] ActionConfigSystemDateTimeCheck
    //ANCHOR[Export] ActionConfigSystemDateTimeCheck
    [Export(typeof(ActionConfigSystem))]
    public class ActionConfigSystemDateTimeCheck : ActionConfigSystem
    {
	    #region STATIC

	    #region ActionTypeName
	    //ANCHOR[c][p][m] ActionTypeName
	    public static String ActionTypeName
	    {
		    // Full type name of this config class; the matching action code returns the same
		    // string as its ActionType.
		    get
		    {
			    return typeof(ActionConfigSystemDateTimeCheck).FullName;
		    }
		    // Empty setter: assigned values are discarded, so the name never changes.
		    set
		    {
		    }
	    }
	    #endregion

	    #endregion

        /// <summary>
        /// Default threshold of 10 minutes, which the action code compares as 600000 ms.
        /// </summary>
        private TimeSpan m_ThresholdForSystemChangeDetection = new TimeSpan(0, 10, 0);

        #region [m_p] DeltaInMilliseconds
        /// <summary>
        /// Runtime state of the check, not serialized. After deserialization it is null, so the
        /// first run takes a new baseline.
        /// </summary>
        [XmlIgnore]
        public Nullable<Int64> DeltaInMilliseconds { get; set; }
        #endregion
        #region [m_p] InternalStopWatch
        /// <summary>
        /// Created on the first run and read on every later one; not serialized.
        /// </summary>
        [XmlIgnore]
        public Stopwatch InternalStopWatch { get; set; }
        #endregion
        #region [m_p] ThresholdForSystemChangeDetection
        /// <summary>
        /// Kept out of the XML because the TimeSpan is written through the string property below.
        /// </summary>
        [XmlIgnore]
        public TimeSpan ThresholdForSystemChangeDetection
        {
            get { return m_ThresholdForSystemChangeDetection; }
            set { m_ThresholdForSystemChangeDetection = value; }
        }
        [XmlElement(ElementName="ThresholdForSystemChangeDetection")]
        public String ThresholdForSystemChangeDetectionAsString
        {
            get
            {
                // For the default value, TimeSpan.ToString gives "00:10:00".
                return this.ThresholdForSystemChangeDetection.ToString();
            }
            set
            {
                // TimeSpan.Parse throws on text it cannot read, so a malformed element makes
                // deserialization of this config fail.
                this.ThresholdForSystemChangeDetection = TimeSpan.Parse(value);
            }
        }
        #region [m_p] ServiceType
        /// <summary>
        /// The Type itself is not serialized; ServiceTypeName carries it as text.
        /// </summary>
        [XmlIgnore]
        public Type ServiceType { get; set;}
        #endregion
        [XmlElement(ElementName="ServiceType")]
        public String ServiceTypeName
        {
            get
            {
                // Builds "FullName,AssemblyName", for example "Ns.Service,Ns.Assembly". Reading it
                // requires ServiceType to be set.
                return String.Format("{0},{1}", this.ServiceType.FullName, this.ServiceType.Assembly.GetName().Name);
            }
            set
            {
                // Type.GetType resolves that assembly-qualified form and returns null when the
                // type cannot be found.
                this.ServiceType = Type.GetType(value);
            }
        }
        #endregion

        #region [m_c] ActionConfigSystemDateTimeCheck
        //ANCHOR[c] ActionConfigSystemDateTimeCheck
        public ActionConfigSystemDateTimeCheck()
        {
        }
        #endregion

        #region [m_c] ActionConfigSystemDateTimeCheck
        //ANCHOR[c] ActionConfigSystemDateTimeCheck
        public ActionConfigSystemDateTimeCheck(Type serviceType)
        {
            // Makes the config active at once. The parameterless constructor leaves Activated
            // false unless deserialization sets it.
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
            // Empty setter keeps ActionType fixed to ActionTypeName.
            set
            {
            }
        }
        #endregion

        #region [m_o] ToString
        //ANCHOR[m] ToString
        public override String ToString()
        {
            // Reads ServiceTypeName, so ServiceType must be set.
            return String.Format("Act {0} for {1}", ActionType, ServiceTypeName);
        }
        #endregion

        #region [m_o] Equals
        //ANCHOR[m] Equals
        public override Boolean Equals(Object obj)
        {
            Boolean Value = false;

            if (obj is ActionConfigSystemDateTimeCheck)
            {
                ActionConfigSystemDateTimeCheck lObj = obj as ActionConfigSystemDateTimeCheck;

                // Identity is Id plus service type; ActionType is equal for any two instances of
                // this class. Threshold, Activated and runtime state are ignored.
                if (
                       (this.Id == lObj.Id)
                    && (ActionType == lObj.ActionType)
                    && (ServiceTypeName == lObj.ServiceTypeName)
                    )
                {
                    Value = true;
                }
            }

            return Value;
        }
        #endregion
    }
    #endregion
}
#endregion
