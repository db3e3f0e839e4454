/*
 * Reply that lists generic device info entries, handled by VisitResultGetGenericDeviceInfo.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Rennetix.Services;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class ResultGetGenericDeviceInfo : ResultMessage
    {
        public ResultGetGenericDeviceInfo()
        {
            // Starts as an empty list, so entries can be added straight away.
            this.GenericDevices = new List<GenericDeviceInfoDto>();
        }

        /// <summary>
        /// Gets or sets the GenericDevices
        /// </summary>
        [DataMember]
        public List<GenericDeviceInfoDto> GenericDevices { get; set; }
        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string which contains the generic devices.</returns>
        public override string ToString()
        {
            // Each entry's own text is joined with semicolons; entries "A" and "B" give
            // "<base>::GenericDevices=A;B". Both a null list and an empty list leave nothing after
            // the equals sign.
            return string.Format("{0}::GenericDevices={1}",
                base.ToString(),
                this.GenericDevices == null ? "" : string.Join(";", this.GenericDevices.Select(s => s.ToString())));
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultGetGenericDeviceInfo(this, param);
        }
    }
}
