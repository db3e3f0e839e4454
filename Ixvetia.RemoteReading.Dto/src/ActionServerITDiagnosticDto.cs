/*
 * Names a diagnostic service to run on a device and the variable to update; it derives from
 * ActionDto directly, so it keeps its own DeviceID instead of the one ActionDeviceDto defines.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{

    /// <summary>
    /// Diagnostic Action
    /// </summary>
    [DataContract]
    public class ActionServerITDiagnosticDto : ActionDto
    {

        public ActionServerITDiagnosticDto()
        { }

        /// <summary>
        /// Copies the three members one by one without a null check, so source must not be null.
        /// </summary>
        public ActionServerITDiagnosticDto(ActionServerITDiagnosticDto source)
        {
            DeviceID = source.DeviceID;
            DiagnosticServiceName = source.DiagnosticServiceName;
            VariableReference = source.VariableReference;
        }

        [DataMember]
        public string DeviceID { get; set; }

        /// <summary>
        /// Default Reference for the variable to update
        /// </summary>
        [DataMember]
        public string VariableReference { get; set; }

        [DataMember]
        public string DiagnosticServiceName { get; set; }

        public override string ToString()
        {
            return string.Format("{0}::DeviceID={1}::DiagnosticServiceName={2}::VariableReference={3}",
                base.ToString(), DeviceID, DiagnosticServiceName, VariableReference);
        }

    }}
