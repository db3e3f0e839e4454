using Dart.Snmp;
using SimpleType = Dart.Snmp.SimpleType;

namespace Rennetix.ProtocolSNMP.Service {
    public partial class SNMPValue {
        /// <summary>
        /// Keeps the variable and its value; the typed field that matches the value's SNMP type is
        /// set from it. A missing variable changes nothing.
        /// </summary>
        public bool UpdateWith(Variable variable) {
            if (variable == null) {
                _log.ErrorFormat("SNMP variable read is null");
                return false;
            }
            _variable = variable;
            _objectValue = variable.Value;
            if (variable.Value is SimpleType.Opaque) {
                _byteValue = (variable.Value as SimpleType.Opaque).Data;
                _stringValue = variable.Value.ToString();
            } else if (variable.Value is SimpleType.Counter64) {
                _uLongValue = (ulong)variable.Value.Value;
            } else if (variable.Value is SimpleType.UInteger) {
                _longValue = (uint)variable.Value.Value;
            } else if (variable.Value is SimpleType.Integer) {
                _intValue = (int)variable.Value.Value;
            }
            return true;
        }
    }
}
