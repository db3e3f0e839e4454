/*
 * Declares the device service operations for WCF, each mapping one request message to its own
 * result type. Like the other contracts, each operation carries the NetDataContract attribute, so
 * its messages travel in the same form.
 */
using System.ServiceModel;
using Extensions;
using Ixvetia.RemoteReading.Message;

namespace Ixvetia.RemoteReading.Contract
{
    /// <summary>
    /// Contract of the device service service: browse, read and write a device's services, add
    /// and remove user services, change a refresh rate; one operation per request of
    /// IDeviceServiceRequestVisitor, and the services check.
    /// </summary>
    [ServiceContract]
    public interface IDeviceService
    {
        /// <summary>
        /// Four browse operations differ only in what they list: all services, just their names,
        /// commandable services or writable services.
        /// </summary>
        [OperationContract]
        [NetDataContract]
        ResultBrowseService BrowseService(RequestBrowseService request);

        [OperationContract]
        [NetDataContract]
        ResultBrowseServicesNames BrowseServicesNames(RequestBrowseServicesNames request);

        [OperationContract]
        [NetDataContract]
        ResultBrowseCommandableService BrowseCommandableService(RequestBrowseCommandableService request);

        [OperationContract]
        [NetDataContract]
        ResultBrowseWritableService BrowseWritableService(RequestBrowseWritableService request);

        [OperationContract]
        [NetDataContract]
        ResultCheckServices CheckServices(RequestCheckServices request);

        /// <summary>
        /// Reading comes in three forms: a single service, several services in one call, or one
        /// service looked up by name.
        /// </summary>
        [OperationContract]
        [NetDataContract]
        ResultReadService ReadService(RequestReadService request);

        [OperationContract]
        [NetDataContract]
        ResultReadServices ReadServices(RequestReadServices request);

        [OperationContract]
        [NetDataContract]
        ResultReadServiceByName ReadServiceByName(RequestReadServiceByName request);

        [OperationContract]
        [NetDataContract]
        ResultWriteService WriteService(RequestWriteService request);

        [OperationContract]
        [NetDataContract]
        ResultAddService AddService(RequestAddService request);

        [OperationContract]
        [NetDataContract]
        ResultRemoveService RemoveService(RequestRemoveService request);

        /// <summary>
        /// Changing a refresh rate has an operation of its own, separate from WriteService.
        /// </summary>
        [OperationContract]
        [NetDataContract]
        ResultUpdateServiceRefreshRate UpdateServiceRefreshRate(RequestUpdateServiceRefreshRate request);
    }
}
