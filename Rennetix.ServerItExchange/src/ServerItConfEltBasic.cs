/*
 * Holds one serializable element of an exchange configuration: the ServerIT reference, the service
 * to read, an array index, a unit multiplier and the last sample state. Setting ServiceTypeName
 * resolves the matching Type through Toolbox and keeps ServiceType and the stored name in step, so
 * both are filled after XML deserialization even though ServiceType itself is not serialized.
 */
#region Using directives

using Rennetix.Services;
using System;
using System.Xml.Serialization;

#endregion Using directives

namespace Rennetix.ServerItExchange
{
    [Serializable]
    public class ServerItConfEltBasic : IServerItConfElt
    {
        internal ServerItConfEltBasic()
        {
        }

        public override string ServerITReference { get; set; }

        /// <summary>
        /// A Type cannot be written by XmlSerializer, so it is skipped here and rebuilt when
        /// ServiceTypeName is set during deserialization.
        /// </summary>
        [XmlIgnore]
        public override Type ServiceType { get; set; }

        private string _serviceTypeName;

        public override string ServiceTypeName
        {
            get
            {
                return _serviceTypeName;
            }
            set
            {
                ServiceType = Toolbox.CreateServiceTypeFromServiceName(value);
                // When the name resolves, the stored name becomes the type's full name, so a short
                // name reads back in its fully qualified form; when it doesn't resolve,
                // ServiceType is null and the raw value is kept.
                _serviceTypeName = ServiceType != null ? ServiceType.FullName : value;
            }
        }

        public override int ServiceDataType { get; set; }

        public override ushort Index { get; set; }

        public override eBehavior TreatBehavior { get; set; }

        public override double UnitMultiplier { get; set; }

        public override DateTime? LastSampleTimeStamp { get; set; }

        public override object Param { get; set; }

        public override bool LastDataHadGoodQuality { get; set; }

        public override string FriendlyName { get { return "Basic Element"; } }

        /// <summary>
        /// Param and LastDataHadGoodQuality are not part of this text.
        /// </summary>
        public override string ToString()
        {
            return String.Format("ServerItConfElt::ServerITReference={0}::ServiceTypeName={1}::TreatBehavior={2}::Index={3}::UnitMultiplier={4}::LastSampleTimeStamp={5}",
                ServerITReference, ServiceTypeName, TreatBehavior, Index, UnitMultiplier, LastSampleTimeStamp);
        }
    }
}
