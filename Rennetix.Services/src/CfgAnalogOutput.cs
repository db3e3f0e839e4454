using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{ 
    /// <summary>
    /// Analog output reuses all of the analog input's options and validation, adding service
    /// details.
    /// </summary>
    [DataContract]
    public class CfgAnalogOutput:CfgAnalogInput
    {
        /// <summary>
        /// The base constructor fills the mode and unit lists.
        /// </summary>
        public CfgAnalogOutput()
            : base()
        {

        }
        /// <summary>
        /// Service Key
        /// </summary>
        [DataMember]
        public String ServiceID { get; set; }

        /// <summary>
        /// Instance Type
        /// </summary>
        [DataMember]
        public int InstanceType { get; set; }

        /// <summary>
        ///Optional Module Service
        /// </summary>
        [DataMember]
        public IList<String> OptionModuleServices { get; set; }
    }
}
