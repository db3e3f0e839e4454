/*
 * Alarm configuration element that keeps its own IsAlarmActive flag and the constant friendly name
 * "Alarm", and forwards every other IServerItConfElt property to a wrapped ServerItConfEltBasic.
 * Both constructors are internal: the parameterless one builds a fresh ServerItConfEltBasic, and
 * the other takes one from the caller. The wrapped element sits in a private field, so
 * XmlSerializer sees its data only through the forwarding properties.
 */
using Rennetix.ScheduleWCFSidesItf;
using System;
using System.Xml.Serialization;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Element de configuration pour un message à envoyer à ServerIT (alarm)
    /// </summary>
    [Serializable]
    public class ServerItConfEltAlarms : IServerItConfEltAlarms
    {

        /// <summary>
        /// Holds the state behind every forwarded property; it is set in the constructor and never
        /// reassigned in this class.
        /// </summary>
        private ServerItConfEltBasic _ServerItConf;

        internal ServerItConfEltAlarms()
            : this(new ServerItConfEltBasic())
        {
        }

        /// <summary>
        /// A null argument is stored as is, and the first forwarded property access then throws
        /// NullReferenceException.
        /// </summary>
        internal ServerItConfEltAlarms(ServerItConfEltBasic serverItbase)
		{
			_ServerItConf = serverItbase;
		}

        public override bool IsAlarmActive {
			get;set;
		}

        public override string ToString()
        {
            // With IsAlarmActive true, this starts "ServerItConfEltAlarms::LastState=True::"
            // followed by the wrapped element's own ToString.
            return string.Format("ServerItConfEltAlarms::LastState={0}::{1}", IsAlarmActive, _ServerItConf);
        }

        public override ushort Index {
			get { return _ServerItConf.Index; }
            set { _ServerItConf.Index = value; }
        }

        public override DateTime? LastSampleTimeStamp {
			get { return _ServerItConf.LastSampleTimeStamp; }
            set { _ServerItConf.LastSampleTimeStamp = value; }
        }

        public override object Param {
			get { return _ServerItConf.Param; }
            set { _ServerItConf.Param = value; }
        }

        public override string ServerITReference {
			get { return _ServerItConf.ServerITReference; }
            set { _ServerItConf.ServerITReference = value; }
        }

        [XmlIgnore]
        public override Type ServiceType
        {
			get { return _ServerItConf.ServiceType; }
            set { _ServerItConf.ServiceType = value; }
        }

        public override string ServiceTypeName
        {
			get { return _ServerItConf.ServiceTypeName; }
            set { _ServerItConf.ServiceTypeName = value; }
        }

        public override eBehavior TreatBehavior
		{
			get { return _ServerItConf.TreatBehavior; }
            set { _ServerItConf.TreatBehavior = value; }
        }

        public override double UnitMultiplier
        {
            get { return _ServerItConf.UnitMultiplier; }
            set { _ServerItConf.UnitMultiplier = value; }
        }

        public override bool LastDataHadGoodQuality
        {
            get { return _ServerItConf.LastDataHadGoodQuality; }
            set { _ServerItConf.LastDataHadGoodQuality = value; }
        }

        public override int ServiceDataType
        {
            get { return _ServerItConf.ServiceDataType; }
            set { _ServerItConf.ServiceDataType = value; }
        }

        public override string FriendlyName {
            get { return "Alarm"; }
        }
    }
}
