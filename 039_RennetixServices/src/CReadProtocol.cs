using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.Services.Exception;
using Rennetix.Services.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of ReadProtocol
    /// </summary>
    [DataContract]
    public class CReadProtocol : CGenericValue,IReadProtocol
    {                                   
        /// <summary>
        /// DefaultUnit Value accessor.
        /// </summary>
        public override string DefaultUnit
        {
            // The serialized DefaultUnit simply mirrors Unit. It can therefore be null when Unit
            // was never set.
            get
            {
                return Unit;
            }
        }           
        string unit;
        /// <summary>
        /// Unit accessor.
        /// </summary>
        [DataMember]
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }           
    }                   
}
