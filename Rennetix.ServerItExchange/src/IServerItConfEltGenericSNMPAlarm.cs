/*
 * Describes an SNMP alarm element. The abstract class extends the alarm base with enable and
 * disable OIDs, an alarm mode and an occurrence count. ServerItConfEltGenericSNMPAlarm keeps these
 * and IsAlarmActive on itself and forwards the common element properties to a wrapped
 * ServerItConfEltBasic. Both constructors leave the occurrence count at zero.
 */
using System;
using System.Xml.Serialization;

using Rennetix.Services;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Element class used to store an instance of a IConfigGenericSNMPValue
    /// </summary>
    [Serializable()]
    public abstract class IServerItConfEltGenericSNMPAlarm : IServerItConfEltAlarms
    {
        public abstract string EnableOID { get; set; }

        public abstract string DisableOID { get; set; }

        public abstract SNMPAlarmMode AlarmMode { get; set; }

        /// <summary>
        /// Unsigned 64-bit counter, so it cannot go negative; incrementing past ulong.MaxValue
        /// wraps to zero unless done in a checked context.
        /// </summary>
        public abstract ulong NumberOfOccurency { get; set; }

    }


    [Serializable()]
    public class ServerItConfEltGenericSNMPAlarm : IServerItConfEltGenericSNMPAlarm
    {
        /// <summary>
        /// Only the common element properties go to this shared object; the OIDs, mode, count and
        /// active flag stay on this element.
        /// </summary>
        ServerItConfEltBasic _ServerItConf = null;       

        //necessary for serialization 
        internal ServerItConfEltGenericSNMPAlarm()
            : this(new ServerItConfEltBasic())
        {
            NumberOfOccurency = 0;
        }

        //do not use directly
        internal ServerItConfEltGenericSNMPAlarm(ServerItConfEltBasic serverItbase)
        {
            // Keeps the caller's ServerItConfEltBasic by reference, so changes made to it show
            // through this element.
            _ServerItConf = serverItbase;            
            // Sets the occurrence count to zero; the parameterless constructor chains here, so
            // both ways of building the element start at zero.
            NumberOfOccurency = 0;
        }

        #region Implementation IServerItConfEltGenericSNMPValue

        public override string EnableOID { get; set; }

        public override string DisableOID { get; set; }

        public override SNMPAlarmMode AlarmMode { get; set; }
       
        public override ulong NumberOfOccurency { get; set; }

        //use to check if state can be sent through  
        //use to store the last state sent through ServerIT; 
        //if TreatBehavior is Indicator, this field can be used.
        //if TreatBehavior is Value, this field can be used to indicate if Alarm is active or not.  
        public override bool IsAlarmActive { get; set; }

        public override string ToString()
        {
            // Prints IsAlarmActive as LastState, then both OIDs and the mode, and ends with the
            // wrapped element's own ToString text; NumberOfOccurency is not included.
            return string.Format("ServerItConfEltGenericSNMPAlarms::LastState={0}::EnableOID{1}::AlarmMode{2}::DisableOID{3}::{4}",
                IsAlarmActive, EnableOID,AlarmMode ,DisableOID, _ServerItConf);
        }
        #endregion

        #region Implementation IServerItElement



        /// <summary>
        /// From here on the element properties forward to the wrapped object and throw
        /// NullReferenceException if it was passed in as null.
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
        /// Excluded from XML serialization; reads and writes go to the ServiceType of the wrapped
        /// element.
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
            get
            {
                // Constant label with no setter, independent of the OIDs, mode or state.
                return "Generic SNMP Alarm";
            }
        }

        #endregion
    }
}
