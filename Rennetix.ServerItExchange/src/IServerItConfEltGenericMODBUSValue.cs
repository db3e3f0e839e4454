/*
 * Describes a generic Modbus read as a serialisable element. The abstract class adds label, unit,
 * function code, start address, length and data type to IServerItConfElt.
 * ServerItConfEltGenericMODBUSValue keeps those six on itself and forwards the common element
 * properties to a wrapped ServerItConfEltBasic.
 */
using System;
using System.Xml.Serialization;

using Rennetix.Services;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Element class used to store an instance of a IConfigGenericMODBUSValue
    /// </summary>
    [Serializable()]
    public abstract class IServerItConfEltGenericMODBUSValue : IServerItConfElt
    {
        public abstract string ServiceLabel { get; set; }
        
        public abstract string Unit { get; set; }

        /// <summary>
        /// No range check is made here; any int is accepted as a function code.
        /// </summary>
        public abstract int FunctionCode { get; set; }

        public abstract int StartAddress { get; set; }

        public abstract int Len { get; set; }

        public abstract DataType DataType { get; set; }

    }

    [Serializable()]
    public class ServerItConfEltGenericMODBUSValue : IServerItConfEltGenericMODBUSValue
    {
        /// <summary>
        /// Reference to the store for the common properties; the Modbus fields live on this object,
        /// so two elements sharing one basic element still keep their own Modbus settings.
        /// </summary>
        ServerItConfEltBasic _ServerItConf = null;   

        //necessary for serialization 
        internal ServerItConfEltGenericMODBUSValue()
            : this(new ServerItConfEltBasic())
        {
        }

        //do not use directly
        internal ServerItConfEltGenericMODBUSValue(ServerItConfEltBasic serverItbase)
        {
            // Stores the given reference unchecked; a null here makes every forwarding property
            // throw NullReferenceException on use.
            _ServerItConf = serverItbase;            
        }

        #region Implementation IServerItConfEltGenericMODBUSValue

        /// <summary>
        /// The Modbus settings are auto-properties on this element and start at their type defaults
        /// until set.
        /// </summary>
        public override string ServiceLabel { get; set; }
        
        public override string Unit { get; set; }

        public override int FunctionCode { get; set; }

        public override int StartAddress { get; set; }

        public override int Len { get; set; }

        public override DataType DataType { get; set; }

        /// <summary>
        /// Builds one line, separated by ::, from the forwarded common properties followed by the
        /// six Modbus fields.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ServerItConfEltGenericMODBUSValue::ServerITReference={0}::ServiceTypeName={1}::TreatBehavior={2}::Index={3}::UnitMultiplier={4}::LastSampleTimeStamp={5}::ServiceLabel{6}::FunctionCode={7}::Address={8}::Len={9}::DataType={10}",
                ServerITReference, ServiceTypeName, TreatBehavior, Index, UnitMultiplier, LastSampleTimeStamp,ServiceLabel, FunctionCode, StartAddress, Len, DataType.ToString());
        }

        #endregion

        #region Implementation IServerItElement

        /// <summary>
        /// The common properties from here on read and write the wrapped ServerItConfEltBasic, so
        /// they change for every element sharing it.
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
        /// XmlSerializer skips the Type; ServiceTypeName, below, carries no such attribute.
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
            // Fixed label with no setter; it depends on no stored setting.
            get
            {
                return "Generic MODBUS Value";
            }
        }

        #endregion
    }
}
