/*
 * Declares the device management operations as WCF operations, each taking one request message and
 * returning its own result type. DeviceManagementService implements this contract. It also calls
 * this same contract on another site's API when it forwards a request there, so a change here
 * affects both sides of that hop.
 */
using System.ServiceModel;
using Extensions;
using Ixvetia.RemoteReading.Message;

namespace Ixvetia.RemoteReading.Contract
{
    /// <summary>
    /// Contract of the device management service: one operation per request of
    /// IDeviceManagementRequestVisitor.
    /// </summary>
    [ServiceContract]
    public interface IDeviceManagement
    {
        [OperationContract]
        [NetDataContract]
        ResultAddDevice AddDevice(RequestAddDevice request);

        [OperationContract]
        [NetDataContract]
        ResultUpdateDevice UpdateDevice(RequestUpdateDevice request);

        /// <summary>
        /// Gives a starting configuration under a fresh identifier; the shown implementation adds
        /// no device.
        /// </summary>
        [OperationContract]
        [NetDataContract]
        ResultGetNewDevice GetNewDevice(RequestGetNewDevice request);

        [OperationContract]
        [NetDataContract]
        ResultAttachToDevice AttachToDevice(RequestAttachToDevice request);

        [OperationContract]
        [NetDataContract]
        ResultRemoveAttachDevice RemoveAttachDevice(RequestRemoveAttachDevice request);

        /// <summary>
        /// Detaches the caller from every device it is attached to in the default site, not from a
        /// single one.
        /// </summary>
        [OperationContract]
        [NetDataContract]
        ResultRemoveAllAttachDevice RemoveAllAttachDevice(RequestRemoveAllAttachDevice request);

        [OperationContract]
        [NetDataContract]
        ResultBrowseDevice BrowseDevice(RequestBrowseDevice request);

        [OperationContract]
        [NetDataContract]
        ResultGetDevicesInfo GetDevicesInfo(RequestGetDevicesInfo request);

        [OperationContract]
        [NetDataContract]
        ResultGetGenericDeviceInfo GetGenericDeviceInfo(RequestGetGenericDeviceInfo request);

        [OperationContract]
        [NetDataContract]
        ResultGetServiceDefinitions GetServiceDefinitions(RequestGetServiceDefinitions request);

        [OperationContract]
        [NetDataContract]
        ResultGetDeviceCfgDescription GetDeviceCfgDescription(RequestGetDeviceCfgDescription request);

        /// <summary>
        /// The operation name differs from its message names, which are RequestDeviceCfg and
        /// ResultDeviceCfg.
        /// </summary>
        [OperationContract]
        [NetDataContract]
        ResultDeviceCfg GetDeviceConfig(RequestDeviceCfg request);

        [OperationContract]
        [NetDataContract]
        ResultCheckCommunication CheckCommunication(RequestCheckCommunication request);

        /// <summary>
        /// This operation and GetComPortListExtended both list the COM ports of the site named by
        /// the request's SiteIP. Each one makes its own Device Communication call.
        /// </summary>
        [OperationContract]
        [NetDataContract]
        ResultGetDCSComPorts GetDCSComPorts(RequestGetDCSComPorts request);

        [OperationContract]
        [NetDataContract]
        ResultGetComPortListExtended GetComPortListExtended(RequestGetComPortListExtended request);
    }
}
