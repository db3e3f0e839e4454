/*
 * Turns a generic Modbus configuration element into a register read on the device and wraps the
 * answer as a ServerIT data record.
 */
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    public partial class ServerItServiceGenericMODBUSValue
    {
        /// <summary>
        /// Reads the element's registers (function code, address, length, data type) through the
        /// device's generic read service.
        /// </summary>
        private DataRecordByRef GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item)
        {
            // Elements of any other kind give null with no read, which the caller treats as no
            // data.
            var element = item as IServerItConfEltGenericMODBUSValue;
            if (element == null)
                return null;
            // DataType is converted by a plain enum cast, so the two enums' numeric values must
            // line up; the other fields are copied unchanged.
            var param = new CReadModbusGenericParam { ServiceLabel = element.ServiceLabel, Unit = element.Unit, FunctionCode = element.FunctionCode, StartAddress = element.StartAddress, Len = element.Len, DataType = (Rennetix.Services.DataType)element.DataType };
            return Toolbox.BuildGenericDataRecord(ReadDeviceWithParam(dcsService, deviceID, item.ServiceType, param), item);
        }
    }
}
