/*
 * Turns a generic SNMP configuration element into an OID read on the device and wraps the answer
 * as a ServerIT data record.
 */
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    public partial class ServerItServiceGenericSNMPValue
    {
        /// <summary>
        /// Reads the element's OID through the device's generic read service.
        /// </summary>
        private DataRecordByRef GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item)
        {
            // Elements that are not generic SNMP ones return null with no read.
            var element = item as IServerItConfEltGenericSNMPValue;
            if (element == null)
                return null;
            // Only the OID is sent; CReadSNMPProtocolParam's Equals compares just this string.
            var param = new CReadSNMPProtocolParam { OID = element.OID };
            return Toolbox.BuildGenericDataRecord(ReadDeviceWithParam(dcsService, deviceID, item.ServiceType, param), item);
        }
    }
}
