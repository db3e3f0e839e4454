/*
 * Carries a configuration task's type, mode and sequence as plain strings, printed as
 * "Type=...::Mode=...::Sequence=..." with no base prefix.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    public class CfgTaskDto : BaseDto
    {
        public CfgTaskDto()
        { }

        [DataMember]
        public string Type
        { get; set; }

        [DataMember]
        public string Mode
        { get; set; }

        [DataMember]
        public string Sequence
        { get; set; }

        public override string ToString()
        {
            return string.Format("Type={0}::Mode={1}::Sequence={2}", Type, Mode, Sequence);
        }

    }
}
