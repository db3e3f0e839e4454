/*
 * Extends IProtoValue so an SNMP value can return its Dart.Snmp variables.
 */
using Dart.Snmp;

namespace Rennetix.ProtocolSNMP.Service {
    public interface ISNMPValue : Rennetix.Services.IProtoValue {
        VariableCollection RetrieveVariables();
    }
}
