/*
 * Implements a software state alarm element. The alarm and state flags and the activation setting
 * live on this object, while index, timestamps, references, service type and scaling are forwarded
 * to a wrapped ServerItConfEltBasic. Init derives the starting state flag from
 * RaiseAlarmOnStateActivation and clears the alarm, so that setting must be assigned before Init
 * is called.
 */
using System;
using System.Xml.Serialization;


namespace Rennetix.ServerItExchange
{
    #region Implementation
    [Serializable()]
    public class ServerItConfEltSoftStateAlarms : IServerItConfEltSoftStateAlarms
    {
        /// <summary>
        /// Shared by reference with whoever built the element; only the forwarded properties are
        /// stored here.
        /// </summary>
        ServerItConfEltBasic _ServerItConf = null;       

        //necessary for serialization 
        internal ServerItConfEltSoftStateAlarms()
            : this(new ServerItConfEltBasic())
        {
        }

        //do not use directly
        internal ServerItConfEltSoftStateAlarms(ServerItConfEltBasic serverItbase)
        {
            // Stores the argument as given; a null makes every forwarding property throw
            // NullReferenceException on use.
            _ServerItConf = serverItbase;            
        }

        /// <summary>
        /// Sets IsStateActive to the opposite of RaiseAlarmOnStateActivation, so true gives
        /// IsStateActive false and false gives true. It then marks the alarm inactive and the last
        /// data as good quality.
        /// </summary>
        public void Init() {

            if (RaiseAlarmOnStateActivation)
            {
                IsStateActive = false;                
            }
            else
            {
                IsStateActive = true;               
            }

            IsAlarmActive = false;
            LastDataHadGoodQuality = true;
        }

        #region Implementation IServerItConfEltAlarm

     
        /// <summary>
        /// Kept on this element, not on the wrapped object, so two elements sharing one basic
        /// element still keep separate alarm flags.
        /// </summary>
        public override Boolean IsAlarmActive { get; set; }



        public override Boolean LastDataHadGoodQuality { get; set; }
        #endregion


        #region Implementation IServerItConfEltSoftStateAlarms

        public override Boolean IsStateActive { get; set; }

        /// <summary>
        /// Read by Init; changing it afterwards leaves IsStateActive as it was until Init runs
        /// again.
        /// </summary>
        public override Boolean RaiseAlarmOnStateActivation { get; set; }

        #endregion

        #region Method
        #region Implementation


        public override string ToString()
        {
            // The LastState slot prints RaiseAlarmOnStateActivation, followed by the wrapped
            // element's own ToString text.
            return string.Format("ServerItConfEltSoftStateAlarms::LastState={0}::{1}",
                RaiseAlarmOnStateActivation,_ServerItConf);
        }
        #endregion
        #region Implementation IServerItElement

        /// <summary>
        /// From here on, each element property reads and writes the wrapped ServerItConfEltBasic.
        /// </summary>
        public override ushort Index
        {
            get
            {
                return _ServerItConf.Index;
            }
            set
            {
                _ServerItConf.Index = value;
            }
        }

        public override DateTime? LastSampleTimeStamp
        {
            get
            {
                return _ServerItConf.LastSampleTimeStamp;
            }
            set
            {
                _ServerItConf.LastSampleTimeStamp = value;
            }
        }

        public override object Param
        {
            get
            {
                return _ServerItConf.Param;
            }
            set
            {
                _ServerItConf.Param = value;
            }
        }

        public override String ServerITReference
        {
            get
            {
                return _ServerItConf.ServerITReference;
            }
            set
            {
                _ServerItConf.ServerITReference = value;
            }
        }

        /// <summary>
        /// Excluded from XML serialization; the Type itself is held by the wrapped element.
        /// </summary>
        [XmlIgnore]
        public override Type ServiceType
        {
            get
            {
                return _ServerItConf.ServiceType;
            }
            set
            {
                _ServerItConf.ServiceType = value;
            }
        }

        public override String ServiceTypeName
        {
            get
            {
                return _ServerItConf.ServiceTypeName;
            }
            set
            {
                _ServerItConf.ServiceTypeName = value;
            }
        }

        public override int ServiceDataType
        {
            get
            {
                return _ServerItConf.ServiceDataType;
            }
            set
            {
                _ServerItConf.ServiceDataType = value;
            }
        }

        public override eBehavior TreatBehavior
        {
            get
            {
                return _ServerItConf.TreatBehavior;
            }
            set
            {
                _ServerItConf.TreatBehavior = value;
            }
        }

        public override double UnitMultiplier
        {
            get
            {
                return _ServerItConf.UnitMultiplier;
            }
            set
            {
                _ServerItConf.UnitMultiplier = value;
            }
        }

        //to avoid ServerITExchange depending on ServerITManager get information to send through serverIt
        public override string FriendlyName
        {
            get
            {
                // Constant label with no setter, independent of the alarm settings.
                return "Software state alarm";
            }
        }

        #endregion
        #endregion
    }
    #endregion
}
