/*
 * Describes an SNMP value element. The abstract class adds a single OID string to
 * IServerItConfElt, and ServerItConfEltGenericSNMPValue keeps the OID on itself while forwarding
 * every common element property to a wrapped ServerItConfEltBasic. ToString gives a one-line dump
 * and FriendlyName a fixed label.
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
    public abstract class IServerItConfEltGenericSNMPValue : IServerItConfElt
    {
        public abstract string OID { get; set; }
    }


    [Serializable()]
    public class ServerItConfEltGenericSNMPValue : IServerItConfEltGenericSNMPValue
    {
        /// <summary>
        /// Shared reference holding the common properties; only OID is stored on this element.
        /// </summary>
        ServerItConfEltBasic _ServerItConf = null;       

        //necessary for serialization 
        internal ServerItConfEltGenericSNMPValue()
            : this(new ServerItConfEltBasic())
        {
        }

        //do not use directly
        internal ServerItConfEltGenericSNMPValue(ServerItConfEltBasic serverItbase)
        {
            // No null check: a null argument makes every forwarding property below throw
            // NullReferenceException.
            _ServerItConf = serverItbase;            
        }

        #region Implementation IServerItConfEltGenericSNMPValue

        /// <summary>
        /// Auto-property, null until set; nothing here checks its format.
        /// </summary>
        public override string OID { get; set; }

        public override string ToString()
        {
            // Builds one line of Name=value pairs from the forwarded common properties and the
            // OID; a null OID or timestamp prints as empty text.
            return string.Format("ServerItConfEltGenericSNMPValue::ServerITReference={0}::ServiceTypeName={1}::TreatBehavior={2}::Index={3}::UnitMultiplier={4}::LastSampleTimeStamp={5}::OID={6}",
                ServerITReference, ServiceTypeName, TreatBehavior, Index, UnitMultiplier, LastSampleTimeStamp, OID);
        }

        #endregion

        #region Implementation IServerItElement

        /// <summary>
        /// Each common property from here on reads and writes the wrapped ServerItConfEltBasic, so
        /// elements sharing one basic object see each other's changes.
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

        public override String ServerITReference {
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
        /// Left out of XML serialization; the value lives on the wrapped element.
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
                // Fixed label with no setter, the same for every SNMP value element whatever its
                // OID.
                return "Generic SNMP Value";
            }
        }

        #endregion
    }
}
