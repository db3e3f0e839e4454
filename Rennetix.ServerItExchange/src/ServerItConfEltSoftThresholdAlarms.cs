/*
 * Threshold alarm configuration element that keeps its own IsAlarmActive, LastDataHadGoodQuality,
 * ThresholdValue, ActivationMode and Hysteresis, and reports "Threshold Alarm" as its friendly
 * name. It forwards the remaining IServerItConfElt properties to a wrapped ServerItConfEltBasic.
 * The parameterless internal constructor builds a fresh wrapped element, while the other stores
 * the one it is given. Only public properties reach XmlSerializer, so the wrapped state is written
 * through the forwarders.
 */
using Rennetix.ScheduleWCFSidesItf;
using System;
using System.Xml.Serialization;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange  
{
    /// <summary>
    /// Element de configuration pour un message à envoyer à ServerIT (threshold alarm)
    /// </summary>
    [Serializable]
    public class ServerItConfEltSoftThresholdAlarms : IServerItConfEltSoftThresholdAlarms
    {
        private ServerItConfEltBasic _ServerItConf;

        internal ServerItConfEltSoftThresholdAlarms()
            : this(new ServerItConfEltBasic())
        {
        }

        internal ServerItConfEltSoftThresholdAlarms(ServerItConfEltBasic serverItbase)
		{
			// A null argument is stored as is and makes the first forwarded property access throw
			// NullReferenceException.
			_ServerItConf = serverItbase;
		}

        public override bool IsAlarmActive {
			get;set;
		}

        /// <summary>
        /// Unlike ServerItConfEltAlarms, quality is stored here and not forwarded, so setting it
        /// leaves the wrapped element's LastDataHadGoodQuality unchanged.
        /// </summary>
        public override bool LastDataHadGoodQuality {
            get;set;
        }

        public override double ThresholdValue {
            get;set;
        }

        public override ThresholdComparatorMode ActivationMode {
            get;set;
        }

        public override double Hysteresis {
            get;set;
        }

        public override string ToString()
        {
            // The value after LastState= is ThresholdValue. With 30, Hysteresis 2 and some mode,
            // this gives "ServerItConfEltThresholdAlarms::LastState=30::<mode name>::2::" plus the
            // wrapped element's text, with doubles formatted in the current culture.
            return string.Format("ServerItConfEltThresholdAlarms::LastState={0}::{1}::{2}::{3}", ThresholdValue, ActivationMode.ToString(), Hysteresis, _ServerItConf);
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

        public override int ServiceDataType
        {
            get { return _ServerItConf.ServiceDataType; }
            set { _ServerItConf.ServiceDataType = value; }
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

        public override string FriendlyName {
            get { return "Threshold Alarm"; } 
        } 
    }  
}
