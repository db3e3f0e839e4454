/*
 * Describes a MODBUS read as a server action extended with the register range, function code, unit
 * label and data type to decode.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    /// <summary>
    /// This variable allows to pick up a device measure with a modbus request
    /// </summary>
    [DataContract]
    public class ActionGenericMODBUSValueDto : ActionServerITDto
    {

        /// <summary>
        /// The base constructor still runs, so DeviceServiceUnitMultiplier starts at 1.
        /// </summary>
        public ActionGenericMODBUSValueDto()
        { }

        public const string MODBUSActionType = "MODBUS";

        [DataMember]
        public string ServiceLabel
        {
            get; set;
        }

        [DataMember]
        public string Unit
        {
            get; set;
        }

        [DataMember]
        public int FunctionCode
        {
            get; set;
        }

        [DataMember]
        public int StartAddress
        {
            get; set;
        }

        [DataMember]
        public int Len
        {
            get; set;
        }

        [DataMember]
        public DataType DataType
        {
            get; set;
        }

        /// <summary>
        /// Overrides the base hook, which returns an empty string, so callers can tell this action
        /// apart by the "MODBUS" tag.
        /// </summary>
        public override string GetActionType()
        {
            return MODBUSActionType;
        }

    }

}
