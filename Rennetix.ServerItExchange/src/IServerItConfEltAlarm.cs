/*
 * Defines the alarm element base, which adds an IsAlarmActive flag to IServerItConfElt, and the
 * communication-alarm element. That element keeps IsAlarmActive itself and forwards every other
 * element property to a wrapped ServerItConfEltBasic. The wrapped object is shared with whoever
 * passed it in, and FriendlyName is fixed text.
 */
using System;
using System.Xml.Serialization;

using Rennetix.Services;
using log4net;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Alarms element base class
    /// </summary>
    [Serializable()]
    public abstract class IServerItConfEltAlarms : IServerItConfElt
    {
        /// <summary>
        /// In the implementations here the flag is an auto-property on the element itself, not
        /// forwarded to the wrapped basic element.
        /// </summary>
        public abstract bool IsAlarmActive { get; set; }
    }

    [Serializable()]
    public class ServerItConfEltCommunicationAlarms : IServerItConfEltAlarms
    {
        /// <summary>
        /// Holds all element data except IsAlarmActive; the parameterless constructor supplies a
        /// new ServerItConfEltBasic, and the other one stores whatever it is given, null included.
        /// </summary>
        ServerItConfEltBasic _ServerItConf = null;       

        //necessary for serialization 
        internal ServerItConfEltCommunicationAlarms()
            : this(new ServerItConfEltBasic())
        {
        }

        //do not use directly
        internal ServerItConfEltCommunicationAlarms(ServerItConfEltBasic serverItbase)
        {
            // ServerItConfEltBasic is a class, so this keeps a reference: later changes made
            // through either object are seen by both.
            _ServerItConf = serverItbase;            
        }
        #region Implementation IServerItConfEltAlarm

        //use to check if state can be sent through  
        //use to store the last state sent through ServerIT; 
        //if TreatBehavior is Indicator, this field can be used.
        //if TreatBehavior is Value, this field can be used to indicate if Alarm is active or not.  
        public override bool IsAlarmActive { get; set; }

        /// <summary>
        /// Prints IsAlarmActive under the LastState label, then the wrapped element's own ToString
        /// text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ServerItConfEltCommunicationAlarms::LastState={0}::{1}",
                IsAlarmActive, _ServerItConf);
        }

        #endregion

        #region Implementation IServerItElement

        /// <summary>
        /// Index, like the properties after it, reads and writes the wrapped element, so it throws
        /// NullReferenceException if that element is null.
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
        /// XmlSerializer skips this System.Type property; ServiceTypeName, next, has no such
        /// attribute and is written.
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

        //use to check if state can be sent through  
        public override Boolean LastDataHadGoodQuality
        {
            get
            {
                return _ServerItConf.LastDataHadGoodQuality;
            }
            set
            {
                _ServerItConf.LastDataHadGoodQuality = value;
            }
        }

        //to avoid ServerITExchange depending on ServerITManager get information to send through serverIt
        public override string FriendlyName
        {
            // Constant text with no setter, so this label cannot be changed by configuration or by
            // serialization.
            get
            {
                return "Communication Alarm";
            }
        }

        #endregion
    }
}
