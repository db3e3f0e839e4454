/*
 * Answers device service requests. Each public contract method creates an empty result of its type
 * and hands it to Call with the request, and each Visit method takes that result as its object
 * param. Every operation goes through Route, which gives the proxy manager for the device two
 * things: a distant call, whose answer replaces the result, and a local action. The local action
 * fills the result from the Device Communication service through CallDcs. Reads and writes collect
 * one command result per service name, and SetValues or ServiceValueDto turn those into values and
 * an overall outcome.
 */
using Ixvetia.RemoteReading.Contract;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;

namespace Ixvetia.RemoteReading.Service
{
    /// <summary>
    /// Browses, reads and writes the services of a device through the Device Communication
    /// service, adds and removes user-defined services and changes refresh rates. A device of
    /// another site is served by that site's API through the proxy manager.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class DeviceServiceService : Service, IDeviceService, IDeviceServiceRequestVisitor
    {
        /// <summary>
        /// Each entry point passes a new, empty result, and the matching Visit method below
        /// receives it as param and casts it back. The result type created here must therefore
        /// match the cast there.
        /// </summary>
        public ResultBrowseService BrowseService(RequestBrowseService request) { return Call(request, new ResultBrowseService()); }
        public ResultBrowseServicesNames BrowseServicesNames(RequestBrowseServicesNames request) { return Call(request, new ResultBrowseServicesNames()); }
        public ResultBrowseCommandableService BrowseCommandableService(RequestBrowseCommandableService request) { return Call(request, new ResultBrowseCommandableService()); }
        public ResultBrowseWritableService BrowseWritableService(RequestBrowseWritableService request) { return Call(request, new ResultBrowseWritableService()); }
        public ResultReadService ReadService(RequestReadService request) { return Call(request, new ResultReadService()); }
        public ResultReadServices ReadServices(RequestReadServices request) { return Call(request, new ResultReadServices()); }
        public ResultReadServiceByName ReadServiceByName(RequestReadServiceByName request) { return Call(request, new ResultReadServiceByName()); }
        public ResultWriteService WriteService(RequestWriteService request) { return Call(request, new ResultWriteService()); }
        public ResultAddService AddService(RequestAddService request) { return Call(request, new ResultAddService()); }
        public ResultRemoveService RemoveService(RequestRemoveService request) { return Call(request, new ResultRemoveService()); }
        public ResultUpdateServiceRefreshRate UpdateServiceRefreshRate(RequestUpdateServiceRefreshRate request) { return Call(request, new ResultUpdateServiceRefreshRate()); }

        /// <summary>
        /// The request has no visitor method of its own: the services asked for that the device
        /// offers, with their identifiers.
        /// </summary>
        public ResultCheckServices CheckServices(RequestCheckServices request)
        {
            // DeviceID is set before routing, so the local path only has to add the services and
            // the outcome.
            var result = new ResultCheckServices { DeviceID = request.DeviceID };
            // answer starts as the same object and is replaced by whatever Route returns: the
            // distant answer, or this result once the local action has filled it.
            var answer = result;
            CallInternalOperation(request, result, () => answer = Route(request.DeviceID, request, result, distant => distant.CheckServices(request), () =>
            {
                // A null name list becomes an empty list, so an unknown device gives an empty
                // Services list rather than an exception.
                var names = CallDcs(dcs => dcs.BrowseServicesNames(request.DeviceID, null)) ?? new List<string>();
                // Request order and repeats are kept. Asking for A, B, A where the device offers
                // only A gives A, A. Each kept name gets its number from ServiceId, which is 0
                // when the mapping file is missing.
                result.Services = request.Services.Where(names.Contains).Select(name => new ServiceIdentifierDto(ServiceId(name), name)).ToList();
                // Succeeds whether or not any of the asked services was found.
                SetOperationResult(result.Result, true, null);
            }));
            return answer;
        }

        /// <summary>
        /// The services asked for (all the device's services when none is named) with the names of
        /// their items.
        /// </summary>
        public object VisitRequestBrowseService(RequestBrowseService request, object param)
        {
            var result = (ResultBrowseService)param;
            return Route(request.DeviceID, request, result, distant => distant.BrowseService(request), () => CallDcs(dcs =>
            {
                // A null or empty ServicesName means every service of the device. The call with a
                // null name gives the device's service names, and the call with a service name
                // gives that service's item names.
                var names = request.ServicesName != null && request.ServicesName.Count > 0 ? request.ServicesName : dcs.BrowseServicesNames(request.DeviceID, null);
                result.DeviceID = request.DeviceID;
                // All the browsing happens on the one dcs instance inside this CallDcs. A name
                // repeated in the request makes ToDictionary throw, because its keys must be
                // unique.
                result.ServicesName = names.ToDictionary(name => name, name => (IList<string>)dcs.BrowseServicesNames(request.DeviceID, name));
                SetOperationResult(result.Result, true, null);
                return result;
            }));
        }

        public object VisitRequestBrowseServicesNames(RequestBrowseServicesNames request, object param)
        {
            var result = (ResultBrowseServicesNames)param;
            return Route(request.DeviceID, request, result, distant => distant.BrowseServicesNames(request), () =>
            {
                result.DeviceID = request.DeviceID;
                result.ServicesName = CallDcs(dcs => dcs.BrowseServicesNames(request.DeviceID, null));
                // A null list from the Device Communication service is reported as an unknown
                // device, with that text.
                SetOperationResult(result.Result, result.ServicesName != null, string.Format("Unknown device '{0}'", request.DeviceID));
            });
        }

        public object VisitRequestBrowseCommandableService(RequestBrowseCommandableService request, object param)
        {
            var result = (ResultBrowseCommandableService)param;
            return Route(request.DeviceID, request, result, distant => distant.BrowseCommandableService(request), () =>
            {
                result.DeviceID = request.DeviceID;
                // A null ServicesName is passed on as null; otherwise a List copy of the names is
                // sent.
                result.ServicesName = CallDcs(dcs => dcs.BrowseCommandableServices(request.DeviceID, request.ServicesName?.ToList()));
                SetOperationResult(result.Result, result.ServicesName != null, string.Format("Unknown device '{0}'", request.DeviceID));
            });
        }

        public object VisitRequestBrowseWritableService(RequestBrowseWritableService request, object param)
        {
            var result = (ResultBrowseWritableService)param;
            return Route(request.DeviceID, request, result, distant => distant.BrowseWritableService(request), () =>
            {
                result.DeviceID = request.DeviceID;
                // Same handling as the commandable browse, using the writable query instead.
                result.ServicesName = CallDcs(dcs => dcs.BrowseWritableServices(request.DeviceID, request.ServicesName?.ToList()));
                SetOperationResult(result.Result, result.ServicesName != null, string.Format("Unknown device '{0}'", request.DeviceID));
            });
        }

        public object VisitRequestReadService(RequestReadService request, object param)
        {
            var result = (ResultReadService)param;
            return Route(request.DeviceID, request, result, distant => distant.ReadService(request), () =>
            {
                result.DeviceID = request.DeviceID;
                // Not forced, so ReadService is used rather than ReadServiceForced. Each named
                // service gets its own parameter from ServicesParameters, or null.
                var reads = Read(request.DeviceID, request.ServicesName, request.ServicesParameters, false);
                // One failed service fails the whole request with the first failure's text, while
                // the services that succeeded still get their values.
                SetValues(result.Result, result.ServicesValue, reads);
            });
        }

        public object VisitRequestReadServiceByName(RequestReadServiceByName request, object param)
        {
            var result = (ResultReadServiceByName)param;
            return Route(request.DeviceID, request, result, distant => distant.ReadServiceByName(request), () =>
            {
                result.DeviceID = request.DeviceID;
                // No parameter dictionary is passed, so every service is read with a null
                // parameter.
                SetValues(result.Result, result.ServicesValue, Read(request.DeviceID, request.ServicesName, null, false));
            });
        }

        /// <summary>
        /// Each service's value, or its error code and text; the request succeeds as a whole and
        /// the failed services carry their errors. Force reads the device rather than the cache.
        /// </summary>
        public object VisitRequestReadServices(RequestReadServices request, object param)
        {
            var result = (ResultReadServices)param;
            return Route(request.DeviceID, request, result, distant => distant.ReadServices(request), () =>
            {
                result.DeviceID = request.DeviceID;
                // Force is nullable, and only an explicit true forces the read; null and false
                // read normally. For example, if A succeeds with 5 and B fails, the list holds a
                // value DTO for A and an error DTO carrying B's code and text.
                result.ServicesValue = Read(request.DeviceID, request.ServicesName, request.ServicesParameters, request.Force == true)
                    .Select(read => read.Value.Success ? new ServiceValueDto(read.Key, read.Value.Value) : new ServiceValueDto(read.Key, read.Value.ErrorCode, read.Value.ErrorInfo))
                    .ToList();
                // Always success here, since the per-service errors are carried in ServicesValue.
                SetOperationResult(result.Result, true, null);
            });
        }

        public object VisitRequestWriteService(RequestWriteService request, object param)
        {
            var result = (ResultWriteService)param;
            return Route(request.DeviceID, request, result, distant => distant.WriteService(request), () =>
            {
                result.DeviceID = request.DeviceID;
                // ToList runs inside the CallDcs lambda so that every write happens while the dcs
                // instance is in use; a lazy query would only run after CallDcs returned. Writes
                // go in request order, each with the parameter for its own service name.
                var writes = CallDcs(dcs => request.ServicesValue.Select(value => new KeyValuePair<string, ICmdResult>(value.ServiceName,
                    dcs.WriteServiceForcedValue(request.DeviceID, value.ServiceName, value, Parameter(request.ServicesParameters, value.ServiceName)))).ToList());
                // The values written successfully are stored back into ServicesValue under their
                // service names, and the first failed write decides the error text.
                SetValues(result.Result, result.ServicesValue, writes);
            });
        }

        public object VisitRequestUpdateServiceRefreshRate(RequestUpdateServiceRefreshRate request, object param)
        {
            var result = (ResultUpdateServiceRefreshRate)param;
            return Route(request.DeviceID, request, result, distant => distant.UpdateServiceRefreshRate(request), () =>
            {
                result.DeviceID = request.DeviceID;
                // ToDictionary runs inside CallDcs, making one refresh-rate call per entry. The
                // result is keyed by service name and holds whatever that call returns.
                result.ServicesNameRefreshRate = CallDcs(dcs => request.ServicesNameRefreshRate.ToDictionary(item => item.Key,
                    item => dcs.UpdateServiceRefreshRate(request.DeviceID, item.Key, item.Value)));
                // Reported as success regardless of each entry's outcome, which stays in the
                // per-service values.
                SetOperationResult(result.Result, true, null);
            });
        }

        /// <summary>
        /// Adds a user-defined Modbus service to the device (a generic Modbus device).
        /// </summary>
        public object VisitRequestAddService(RequestAddService request, object param)
        {
            var result = (ResultAddService)param;
            return Route(request.DeviceID, request, result, distant => distant.AddService(request), () =>
            {
                // The request's service is assigned to the addressed device before it is sent,
                // overriding any device name the client set.
                request.Service.DeviceName = request.DeviceID;
                result.DeviceID = request.DeviceID;
                // The result echoes the request's service object, which now carries the device
                // name.
                result.Service = request.Service;
                // Success is the boolean the Device Communication service returns for the add.
                SetOperationResult(result.Result, CallDcs(dcs => dcs.AddService(request.Service)),
                    string.Format("Unable to add the service '{0}' to the device '{1}'", request.Service.ServiceName, request.DeviceID));
            });
        }

        public object VisitRequestRemoveService(RequestRemoveService request, object param)
        {
            var result = (ResultRemoveService)param;
            return Route(request.DeviceID, request, result, distant => distant.RemoveService(request), () =>
            {
                result.DeviceID = request.DeviceID;
                result.ServiceName = request.ServiceName;
                // Success is the boolean returned by the remove call, which identifies the service
                // by both name and ServiceIndex.
                SetOperationResult(result.Result, CallDcs(dcs => dcs.RemoveService(request.DeviceID, request.ServiceName, request.ServiceIndex)),
                    string.Format("Unable to remove the service '{0}' from the device '{1}'", request.ServiceName, request.DeviceID));
            });
        }

        /// <summary>
        /// Returns the distant answer when distantCall runs, because that lambda assigns the
        /// captured result parameter; otherwise it returns the same result object that localCall
        /// filled. GetClient(request) supplies the client handed to the proxy manager.
        /// </summary>
        private TResult Route<TResult>(string deviceId, RequestMessage request, TResult result, Func<IDeviceService, TResult> distantCall, Action localCall)
        {
            ProxyManagerAbstractFactory.CreateDeviceServiceClientFactory().CreateProxyManagerFromDeviceId(deviceId)
                .CallMethod(GetClient(request), client => result = distantCall(client.Contract), localCall);
            return result;
        }

        private static List<KeyValuePair<string, ICmdResult>> Read(string deviceId, IList<string> servicesName, IDictionary<string, object> parameters, bool force)
        {
            // force picks ReadServiceForced over ReadService for every name, and ToList makes all
            // the reads run inside CallDcs, in the order of servicesName.
            return CallDcs(dcs => servicesName.Select(name => new KeyValuePair<string, ICmdResult>(name, force
                ? dcs.ReadServiceForced(deviceId, name, Parameter(parameters, name))
                : dcs.ReadService(deviceId, name, Parameter(parameters, name)))).ToList());
        }

        /// <summary>
        /// The values of the commands that succeeded; the request fails when one of them failed,
        /// with that command's error text.
        /// </summary>
        private void SetValues(ResultDto result, IDictionary<string, CValue> values, List<KeyValuePair<string, ICmdResult>> commands)
        {
            // Successful values are assigned by key, so a name listed twice keeps its last
            // successful value. Failed commands leave values untouched.
            commands.Where(command => command.Value.Success).ToList().ForEach(command => values[command.Key] = command.Value.Value);
            // This is the first failure in command order. With no commands, or none failed, failed
            // is null and the request succeeds.
            var failed = commands.Select(command => command.Value).FirstOrDefault(command => !command.Success);
            SetOperationResult(result, failed == null, failed?.ErrorInfo);
        }

        private static object Parameter(IDictionary<string, object> parameters, string serviceName)
        {
            object parameter = null;
            // A null parameter dictionary and a missing name both give null, because TryGetValue
            // leaves the out value at its default.
            parameters?.TryGetValue(serviceName, out parameter);
            return parameter;
        }

        /// <summary>
        /// The service's number from the service name mapping of the Device Communication data;
        /// 0 when the mapping or the name is unknown.
        /// </summary>
        private static int ServiceId(string serviceName)
        {
            try
            {
                // Only a missing mapping file is caught and turned into 0; any other exception
                // from the lookup propagates.
                return ServiceIdDictionary.GetInstance().GetIdFromName(serviceName);
            }
            catch (FileNotFoundException)
            {
                return 0;
            }
        }
    }
}
