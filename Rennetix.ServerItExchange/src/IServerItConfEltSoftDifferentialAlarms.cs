using System;
using System.Linq;
using System.Xml.Serialization;


namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Alarms element base class
    /// </summary>
    [Serializable()]
    public abstract class IServerItConfEltSoftDifferentialAlarms : IServerItConfEltAlarms
    {
        /// <summary>
        /// Describes how a change of value between InitialValue and CurrentValue is compared with
        /// ThresholdValue.
        /// </summary>
        public abstract ThresholdExceedType ThresholdExceedType { get; set; }

        public abstract ActivationMode ActivationMode { get; set; }

        /// <summary>
        /// Null means no baseline is available yet. The differential cannot be evaluated until this
        /// is set.
        /// </summary>
        public abstract Nullable<Double> InitialValue { get; set; }

        public abstract Nullable<Double> CurrentValue { get; set; }

        public abstract Double ThresholdValue { get; set; }

        /// <summary>
        /// Latches that the threshold was passed at some point in the current period, even if the
        /// value has since come back.
        /// </summary>
        public abstract Boolean HasThresholdBeenExceededDuringPeriod { get; set; }

    }

    #region Implementation

    [Serializable()]
    public class ServerItConfEltSoftDifferentialAlarms : IServerItConfEltSoftDifferentialAlarms
    {
        /// <summary>
        /// Holds the common settings. Quality and the alarm fields below are kept here instead.
        /// </summary>
        ServerItConfEltBasic _ServerItConf = null;       

        //necessary for serialization 
        internal ServerItConfEltSoftDifferentialAlarms()
            : this(new ServerItConfEltBasic())
        {
        }

        //do not use directly
        internal ServerItConfEltSoftDifferentialAlarms(ServerItConfEltBasic serverItbase)
        {
            _ServerItConf = serverItbase;
            // This sets this class's own property, not the shared settings. Data is treated as
            // good until a reading says otherwise.
            LastDataHadGoodQuality = true;

        }

        #region Implementation IServerItConfEltAlarm

        //use to store Threshold has been exceeded during user defined period
        public override Boolean HasThresholdBeenExceededDuringPeriod { get; set; }

        
        //use to check if state can be sent through  
        //use to store the last state sent through ServerIT; 
        //if TreatBehavior is Indicator, this field can be used.
        //if TreatBehavior is Value, this field can be used to indicate if Alarm is active or not.  
        public override bool IsAlarmActive { get; set; }

        //if value is null, value is not initialized and not available; 
        //The value can be available if ther service uses it internally for a purpose like computation rrelated to the way the service works.
        //Of course, if value cannot be retrieved from service anymore, value should be set to null. 
        public override Nullable<double> InitialValue { get; set; }

        //if value is null, value is not initialized and not available
        //This value cannot be retrieved from the services.In this case, internal value updated by ServerITManager shall be used.
        public override Nullable<double> CurrentValue { get; set; }

        //use to check if state can be sent through  
        public override Boolean LastDataHadGoodQuality { get; set; }

        public override Double ThresholdValue { get; set; }

        public override ActivationMode ActivationMode { get; set; }

        public override ThresholdExceedType ThresholdExceedType { get; set; }
        #endregion

        #region Method
        /// <summary>
        /// Starts a fresh period. Both values become null, so the next readings rebuild the
        /// baseline. ThresholdValue, ActivationMode and ThresholdExceedType are kept.
        /// </summary>
        public void Reinitialize()
        {            
            HasThresholdBeenExceededDuringPeriod = false;

            InitialValue = null;

            CurrentValue = null;

            IsAlarmActive = false;
            // Matches the constructor, so a reinitialized element looks like a new one.
            LastDataHadGoodQuality = true;

        }

        public override string ToString()
        {            
            // LastState shows ThresholdValue, not the alarm flag.
            return string.Format("ServerItConfEltDifferentialAlarms::LastState={0}::{1}::{2}::{3}", 
                ThresholdValue, ActivationMode.ToString(), ThresholdExceedType.ToString(), _ServerItConf);
        }
        #endregion

        #region Implementation IServerItElement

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
        /// Not serialized. ServiceTypeName carries the type instead.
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
                return "Software differential Alarm";
            }
        }

        #endregion
    }
    #endregion
}
