using System;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Common base for analog and logical inputs and outputs, holding module and position data.
    /// </summary>
    [DataContract]
    public class CfgInputOutputBase:CCfgSectionContentChildBase
    {
        public CfgInputOutputBase()
        { 
        
        }
        /// <summary>
        /// Option Module number
        /// </summary>
        [DataMember]
        public int OptionModuleNumber { get; set; }

        /// <summary>
        /// Index
        /// </summary>
        [DataMember]
        public int Index { get; set; }

        /// <summary>
        /// Sequence Number
        /// </summary>
        [DataMember]
        public int SequenceNumber { get; set; }

        /// <summary>
        /// IO Module Type
        /// </summary>
        [DataMember]
        public OptionModuleType ModuleType { get; set; }
    }
}
