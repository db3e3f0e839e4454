/*
 * Abstract base for the ServerIT configuration elements, extending IConfElt with the index,
 * timestamp, parameter, reference, service type and quality members each element carries. Its
 * XmlInclude list names the concrete element types XmlSerializer may meet when a value is declared
 * as this base. A new subclass that must be serialized that way needs its own entry there.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel.Composition;
using Rennetix.ScheduleWCFSidesItf;

namespace Rennetix.ServerItExchange  
{
    [Serializable]
    [XmlInclude(typeof(ServerItConfEltAlarms))]
    [XmlInclude(typeof(ServerItConfEltBasic))]
    [XmlInclude(typeof(ServerItConfEltConfigurableState<string>))]
    [XmlInclude(typeof(ServerItConfEltSoftStateAlarms))]
    [XmlInclude(typeof(ServerItConfEltSoftThresholdAlarms))]
    [XmlInclude(typeof(ServerItConfEltSoftDifferentialAlarms))]
    [XmlInclude(typeof(ServerItConfEltCommunicationAlarms))]
    [XmlInclude(typeof(ServerItConfEltGenericSNMPAlarm))]
    [XmlInclude(typeof(ServerItConfEltGenericSNMPValue))]
    public abstract class IServerItConfElt : IConfElt
    {
        public abstract ushort Index { get; set; }

        public abstract DateTime? LastSampleTimeStamp { get; set; }

        public abstract object Param { get; set; }

        public abstract string ServerITReference { get; set; }

        /// <summary>
        /// XmlSerializer skips the Type itself; of this pair, only ServiceTypeName is written to
        /// XML.
        /// </summary>
        [XmlIgnore]
        public abstract Type ServiceType { get; set; }

        public abstract string ServiceTypeName { get; set; }

        /// <summary>
        /// Get-only, so XmlSerializer does not write it.
        /// </summary>
        public abstract string FriendlyName { get; }

        public abstract eBehavior TreatBehavior { get; set; }

        public abstract double UnitMultiplier { get; set; }

        /// <summary>
        /// the last sample train request gave an answer containig a good qulaity
        /// </summary>
        public abstract bool LastDataHadGoodQuality { get; set; }

        public abstract int ServiceDataType { get; set; }
    }
}
