/*
 * Holds a value that is already text, together with a ServiceValueType tag. It is filled either by
 * the constructor, where the tag defaults to String, or by Initialize, which takes the type as a
 * name and maps it through EnumConversion. ToFormattedString ignores format and provider and
 * returns Value as stored.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CValueAG : CValue
    {

        public CValueAG()
        { 
        }

        /// <param name="serviceName"></param>
        /// <param name="value"></param>
        /// <param name="valueType"></param>
        public CValueAG(string serviceName, string value, ServiceValueType valueType = ServiceValueType.String)
        {
            this.ServiceName = serviceName;
            this.Value = value;
            this.ServiceValueType = valueType;
        }

        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        [DataMember]
        public ServiceValueType ServiceValueType
        {
            get;
            set;
        }

        public void Initialize(string value, string defaultUnit, string type, string serviceName = null)
        {
            // The TryParse result is discarded, so an unknown or null type name leaves parsedType
            // at default(ValType), and that default is what gets mapped.
            ValType parsedType; Enum.TryParse<ValType>(type, out parsedType);
            this.Value = value;
            // A unit of "-" is stored as empty text; defaultUnit must not be null, since Equals is
            // called on it.
            this.DefaultUnit = defaultUnit.Equals("-")? string.Empty : defaultUnit;
            // When serviceName is omitted, null is assigned, replacing any service name set
            // earlier.
            this.ServiceName = serviceName;
            this.ServiceValueType = EnumConversion.GetTypeOfServiceValue(parsedType);
        }
    } 
}
