/*
 * Serves the device management contract. Each operation passes its request and a fresh result to
 * Call, and the matching Visit method receives that result as param and fills it. Operations tied
 * to one device or one site go through Route, which hands the proxy manager both a remote call
 * over this same contract and a local branch. Local branches reach the Device Communication
 * service through CallDcs, the Config service through CallConfig and the scheduler through
 * CallSchedule, then report through SetOperationResult. Attach and Detach keep the
 * client-to-device links of the default site.
 */
using Ixvetia.RemoteReading.Contract;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using Rennetix.ConfigBothSidesItf.BrowseElt;
using Rennetix.ConfigBothSidesItf.CfgElt;
using Rennetix.Model.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace Ixvetia.RemoteReading.Service
{
    /// <summary>
    /// Manages the devices of the installation: the Device Communication service runs them, the
    /// Config service keeps them under the default site with the clients attached to each.
    /// Requests for a device of another site go to that site's API through the proxy manager.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class DeviceManagementService : Service, IDeviceManagement, IDeviceManagementRequestVisitor
    {
        /// <summary>
        /// Each Visit method casts param back to the result type created here, so the request and
        /// result types paired on each line must match.
        /// </summary>
        public ResultAddDevice AddDevice(RequestAddDevice request) { return Call(request, new ResultAddDevice()); }
        public ResultUpdateDevice UpdateDevice(RequestUpdateDevice request) { return Call(request, new ResultUpdateDevice()); }
        public ResultGetNewDevice GetNewDevice(RequestGetNewDevice request) { return Call(request, new ResultGetNewDevice()); }
        public ResultAttachToDevice AttachToDevice(RequestAttachToDevice request) { return Call(request, new ResultAttachToDevice()); }
        public ResultRemoveAttachDevice RemoveAttachDevice(RequestRemoveAttachDevice request) { return Call(request, new ResultRemoveAttachDevice()); }
        public ResultRemoveAllAttachDevice RemoveAllAttachDevice(RequestRemoveAllAttachDevice request) { return Call(request, new ResultRemoveAllAttachDevice()); }
        public ResultBrowseDevice BrowseDevice(RequestBrowseDevice request) { return Call(request, new ResultBrowseDevice()); }
        public ResultGetDevicesInfo GetDevicesInfo(RequestGetDevicesInfo request) { return Call(request, new ResultGetDevicesInfo()); }
        public ResultGetGenericDeviceInfo GetGenericDeviceInfo(RequestGetGenericDeviceInfo request) { return Call(request, new ResultGetGenericDeviceInfo()); }
        public ResultGetServiceDefinitions GetServiceDefinitions(RequestGetServiceDefinitions request) { return Call(request, new ResultGetServiceDefinitions()); }
        public ResultGetDeviceCfgDescription GetDeviceCfgDescription(RequestGetDeviceCfgDescription request) { return Call(request, new ResultGetDeviceCfgDescription()); }
        public ResultDeviceCfg GetDeviceConfig(RequestDeviceCfg request) { return Call(request, new ResultDeviceCfg()); }
        public ResultCheckCommunication CheckCommunication(RequestCheckCommunication request) { return Call(request, new ResultCheckCommunication()); }
        public ResultGetDCSComPorts GetDCSComPorts(RequestGetDCSComPorts request) { return Call(request, new ResultGetDCSComPorts()); }
        public ResultGetComPortListExtended GetComPortListExtended(RequestGetComPortListExtended request) { return Call(request, new ResultGetComPortListExtended()); }

        /// <summary>
        /// A device without identifier gets a new one. It is added to the Device Communication
        /// service, then to the default site of the Config service, attached to the requesting
        /// client, and its alarms are scheduled when it has them.
        /// </summary>
        public object VisitRequestAddDevice(RequestAddDevice request, object param)
        {
            var result = (ResultAddDevice)param;
            // The proxy manager is chosen by the device's site IP address, and the remote API
            // receives the request unchanged.
            return Route(ProxyManagerAbstractFactory.CreateDeviceManagementClientFactory().CreateProxyManager(request.Device.SiteIPAddress), request, result,
                distant => distant.AddDevice(request),
                () =>
                {
                    // A caller-supplied ID is kept. Only a null or empty one is replaced by a new
                    // GUID string, which is also written back into the request.
                    if (string.IsNullOrEmpty(request.Device.ID))
                    {
                        request.Device.ID = Guid.NewGuid().ToString();
                    }
                    // From here on, the mapped configuration's Name is used as the device
                    // identifier, both in the Config element and in the attachment.
                    var deviceConfig = Mapper.Map(request.Device);
                    // The && chain stops at the first failure. If the Device Communication service
                    // rejects the device, Config is not called and no client is attached. Steps
                    // that already succeeded stay as they are.
                    var added = CallDcs(dcs => dcs.AddDevice(deviceConfig))
                        && CallConfig(config => config.AddCfgElt(new CfgEltDeviceAdd
                        {
                            DeviceId = deviceConfig.Name,
                            DeviceName = request.Device.Name,
                            GroupName = request.Device.GroupName,
                            SiteId = DefaultSite.SiteId,
                            DCSConfig = deviceConfig
                        }))
                        && Attach(request.Client, deviceConfig.Name);
                    // DeviceID is returned even when adding failed, so callers must check the
                    // result's success before using it.
                    result.DeviceID = deviceConfig.Name;
                    SetOperationResult(result.Result, added, string.Format("Unable to add the device '{0}' of type '{1}'", deviceConfig.Name, deviceConfig.TypeName));
                    if (added)
                    {
                        // Alarms are activated only when all three steps succeeded.
                        DeviceAlarmController.Instance.ActiveAlarms(true, deviceConfig.Name, request.Client);
                    }
                });
        }

        /// <summary>
        /// The Config service updates the device in the site and in the Device Communication
        /// service.
        /// </summary>
        public object VisitRequestUpdateDevice(RequestUpdateDevice request, object param)
        {
            var result = (ResultUpdateDevice)param;
            return Route(ProxyManagerAbstractFactory.CreateDeviceManagementClientFactory().CreateProxyManager(request.Device.SiteIPAddress), request, result,
                distant => distant.UpdateDevice(request),
                () =>
                {
                    // The device is looked up in the default site only; with no match,
                    // FirstOrDefault gives null.
                    var device = CallConfig(config => config.BrowseElt(new BrowseEltDevice { DeviceId = request.Device.ID, SiteId = DefaultSite.SiteId }))
                        .Cast<DeviceModelBase>().FirstOrDefault();
                    if (device != null)
                    {
                        device.Name = request.Device.Name;
                        device.GroupName = request.Device.GroupName;
                        // DCSConfig is replaced by a fresh mapping of the whole request rather
                        // than merged with the stored configuration.
                        device.DCSConfig = Mapper.Map(request.Device);
                    }
                    // For a missing device, && skips the Config call and the update is reported as
                    // failed.
                    var updated = device != null && CallConfig(config => config.AddCfgElt(new CfgEltDeviceUpd { Device = device }));
                    SetOperationResult(result.Result, updated, string.Format("Unable to update the device '{0}'", request.Device.ID));
                });
        }

        /// <summary>
        /// The configuration a new device of the type and protocol starts with, from the device's
        /// plug-in, under a new identifier.
        /// </summary>
        public object VisitRequestGetNewDevice(RequestGetNewDevice request, object param)
        {
            var result = (ResultGetNewDevice)param;
            // The mapper combines the request's type and protocol into the single type name the
            // Device Communication service takes.
            var typeName = Mapper.MapToDeviceConfigTypeName(request.DeviceType, request.DeviceProtocol);
            // Each call draws a new GUID, so two requests for the same type give different
            // identifiers. A null mapping is reported on the next line as an unknown type.
            result.Device = Mapper.Map(CallDcs(dcs => dcs.GetNewDeviceCfg(Guid.NewGuid().ToString(), typeName)));
            SetOperationResult(result.Result, result.Device != null, string.Format("Unknown device type '{0}'", typeName));
            return result;
        }

        public object VisitRequestAttachToDevice(RequestAttachToDevice request, object param)
        {
            var result = (ResultAttachToDevice)param;
            // Attach runs before '&& ok', so every device is tried even after one fails, and the
            // total is false if any failed. For IDs A, B and C where B fails, the running value
            // goes true, false, false. DevicesID must not be null.
            var attached = request.DevicesID.Aggregate(true, (ok, deviceId) => Attach(request.Client, deviceId) && ok);
            SetOperationResult(result.Result, attached, "Unable to attach the devices");
            return result;
        }

        /// <summary>
        /// The client's tasks on the device are removed; the Config service removes the device
        /// from the Device Communication service and the site when no other client is attached.
        /// </summary>
        public object VisitRequestRemoveAttachDevice(RequestRemoveAttachDevice request, object param)
        {
            var result = (ResultRemoveAttachDevice)param;
            // This operation is routed by device identifier rather than by site address.
            return Route(ProxyManagerAbstractFactory.CreateDeviceManagementClientFactory().CreateProxyManagerFromDeviceId(request.DeviceID), request, result,
                distant => distant.RemoveAttachDevice(request),
                () => SetOperationResult(result.Result, Detach(request.Client, request.DeviceID), string.Format("Unable to detach the device '{0}'", request.DeviceID)));
        }

        public object VisitRequestRemoveAllAttachDevice(RequestRemoveAllAttachDevice request, object param)
        {
            var result = (ResultRemoveAllAttachDevice)param;
            // A null device ID makes Detach handle every device attached to the client.
            SetOperationResult(result.Result, Detach(request.Client, null), "Unable to detach the devices");
            return result;
        }

        /// <summary>
        /// The devices of the default site attached to the client (all of them without a client).
        /// </summary>
        public object VisitRequestBrowseDevice(RequestBrowseDevice request, object param)
        {
            var result = (ResultBrowseDevice)param;
            var devices = CallConfig(config => config.BrowseElt(new BrowseEltDevice { SiteId = DefaultSite.SiteId, ClientId = request.Client?.Identifier }));
            // Devices the mapper cannot convert come back as null and are dropped. Browsing is
            // always reported as successful.
            result.Devices = devices.Cast<DeviceModelBase>().Select(Mapper.Map).Where(device => device != null).ToList();
            SetOperationResult(result.Result, true, null);
            return result;
        }

        public object VisitRequestGetDevicesInfo(RequestGetDevicesInfo request, object param)
        {
            var result = (ResultGetDevicesInfo)param;
            // A null answer from Config leaves Devices null and marks a failure, while any list,
            // even an empty one, counts as success.
            var devices = CallConfig(config => config.BrowseElt(new BrowseEltDevices { DevicesId = request.DevicesID }));
            result.Devices = devices?.Cast<DeviceModelBase>().Select(Mapper.Map).Where(device => device != null).ToList();
            SetOperationResult(result.Result, devices != null, "Unable to find the devices");
            return result;
        }

        public object VisitRequestGetGenericDeviceInfo(RequestGetGenericDeviceInfo request, object param)
        {
            var result = (ResultGetGenericDeviceInfo)param;
            var definitions = CallDcs(dcs => dcs.GetDeviceDefinitions(request.DeviceType, request.DeviceProtocolType));
            // The result has one generic entry per device type, and GenericDevices stays null for
            // an unknown type.
            result.GenericDevices = definitions?.DeviceTypes.Select(Mapper.MapToGenericDeviceInfoDto).ToList();
            SetOperationResult(result.Result, definitions != null, string.Format("Unknown device type '{0}'", request.DeviceType));
            return result;
        }

        /// <summary>
        /// The device types with, for each of their protocols, the services the device offers.
        /// </summary>
        public object VisitRequestGetServiceDefinitions(RequestGetServiceDefinitions request, object param)
        {
            var result = (ResultGetServiceDefinitions)param;
            var definitions = CallDcs(dcs => dcs.GetServiceDefinitions(request.DeviceType, request.DeviceProtocolType));
            result.Devices = definitions?.DeviceTypes.Select(deviceType =>
            {
                var info = Mapper.MapToGenericDeviceInfoDto(deviceType);
                // Protocol details and device definitions are paired by index, so
                // DeviceDefinitions needs an entry for every detail, in the same order. A
                // definition without services gives that protocol a null list.
                for (int i = 0; i < info.DetailsPerProtocol.Count; i++)
                {
                    info.DetailsPerProtocol[i].Services = deviceType.DeviceDefinitions[i].Services?.Select(Mapper.MapToServiceDto).ToList();
                }
                return info;
            }).ToList();
            SetOperationResult(result.Result, definitions != null, string.Format("Unknown device type '{0}'", request.DeviceType));
            return result;
        }

        public object VisitRequestGetDeviceCfgDescription(RequestGetDeviceCfgDescription request, object param)
        {
            var result = (ResultGetDeviceCfgDescription)param;
            var description = CallDcs(dcs => dcs.GetDeviceCfgDescription(request.DeviceType));
            // The requested type is echoed back even when no description exists.
            result.DeviceType = request.DeviceType;
            if (description != null)
            {
                // Each section is optional, and a missing one leaves its list null rather than
                // empty.
                result.CfgSections = description.DeviceCfgSections?.CfgSections.Select(Mapper.MapToCfgSectionDto).ToList();
                result.BeforeReadTasks = description.BeforeReadTasks?.Tasks.Select(Mapper.MapToCfgTaskDto).ToList();
                result.AfterReadTasks = description.AfterReadTasks?.Tasks.Select(Mapper.MapToCfgTaskDto).ToList();
                result.BeforeWriteTasks = description.BeforeWriteTasks?.Tasks.Select(Mapper.MapToCfgTaskDto).ToList();
                result.AfterWriteTasks = description.AfterWriteTasks?.Tasks.Select(Mapper.MapToCfgTaskDto).ToList();
            }
            SetOperationResult(result.Result, description != null, string.Format("Unknown device type '{0}'", request.DeviceType));
            return result;
        }

        public object VisitRequestDeviceConfig(RequestDeviceCfg request, object param)
        {
            var result = (ResultDeviceCfg)param;
            return Route(ProxyManagerAbstractFactory.CreateDeviceManagementClientFactory().CreateProxyManagerFromDeviceId(request.DeviceId), request, result,
                distant => distant.GetDeviceConfig(request),
                () =>
                {
                    var device = Mapper.Map(CallDcs(dcs => dcs.GetDeviceCfg(request.DeviceId)));
                    // An unknown device gives an empty list, never null, together with a failure.
                    result.Devices = device == null ? new List<DeviceDto>() : new List<DeviceDto> { device };
                    SetOperationResult(result.Result, device != null, string.Format("Unknown device '{0}'", request.DeviceId));
                });
        }

        public object VisitRequestCheckCommunication(RequestCheckCommunication request, object param)
        {
            var result = (ResultCheckCommunication)param;
            return Route(ProxyManagerAbstractFactory.CreateDeviceManagementClientFactory().CreateProxyManagerFromDeviceId(request.DeviceID), request, result,
                distant => distant.CheckCommunication(request),
                () =>
                {
                    // The check's outcome is carried in CommunicationStatus; the operation itself
                    // is reported successful whenever the local branch runs.
                    result.CommunicationStatus = CallDcs(dcs => dcs.CheckCommunication(request.DeviceID));
                    SetOperationResult(result.Result, true, null);
                });
        }

        public object VisitRequestGetDCSComPorts(RequestGetDCSComPorts request, object param)
        {
            var result = (ResultGetDCSComPorts)param;
            // COM ports belong to a site, so routing uses the request's SiteIP.
            return Route(ProxyManagerAbstractFactory.CreateDeviceManagementClientFactory().CreateProxyManager(request.SiteIP), request, result,
                distant => distant.GetDCSComPorts(request),
                () =>
                {
                    result.ComPortList = CallDcs(dcs => dcs.GetComPortList());
                    // Only a null list is a failure; an empty list still succeeds.
                    SetOperationResult(result.Result, result.ComPortList != null, "Unable to list the COM ports");
                });
        }

        public object VisitRequestGetComPortListExtended(RequestGetComPortListExtended request, object param)
        {
            var result = (ResultGetComPortListExtended)param;
            return Route(ProxyManagerAbstractFactory.CreateDeviceManagementClientFactory().CreateProxyManager(request.SiteIP), request, result,
                distant => distant.GetComPortListExtended(request),
                () =>
                {
                    result.ComPortList = CallDcs(dcs => dcs.GetComPortListExtended());
                    SetOperationResult(result.Result, result.ComPortList != null, "Unable to list the COM ports");
                });
        }

        /// <summary>
        /// No request is dispatched here; the result keeps its not-implemented code.
        /// </summary>
        object IDeviceManagementRequestVisitor.VisitGenericRequest(RequestMessage request, object param)
        {
            return param;
        }

        private TResult Route<TResult>(DeviceManagementProxyManager proxyManager, RequestMessage request, TResult result, Func<IDeviceManagement, TResult> distantCall, Action localCall)
        {
            // The lambda reassigns the captured result variable. If the remote branch runs, the
            // object returned is the remote result rather than the one passed in. If the local
            // branch runs, it fills the passed object in place.
            proxyManager.CallMethod(GetClient(request), client => result = distantCall(client.Contract), localCall);
            return result;
        }

        private bool Attach(ClientDto client, string deviceId)
        {
            // A request without a client counts as attached without calling Config, so additions
            // without a client can still succeed.
            return client == null || CallConfig(config => config.AddCfgElt(new CfgEltDeviceAttach { SiteId = DefaultSite.SiteId, DeviceId = deviceId, ClientId = client.Identifier }));
        }

        /// <summary>
        /// Without a device, every device of the site attached to the client is detached.
        /// </summary>
        private bool Detach(ClientDto client, string deviceId)
        {
            var clientId = client?.Identifier;
            // With a device ID, only that device is handled. Without one, the client's attachments
            // in the default site are listed and repeats removed: attachments to D1, D1 and D2
            // give D1 and D2.
            var deviceIds = deviceId != null ? new List<string> { deviceId }
                : CallConfig(config => config.BrowseElt(new BrowseEltAttachDevice { ClientId = clientId, SiteId = DefaultSite.SiteId }))
                    .Cast<AttachDeviceModelBase>().Select(attached => attached.DeviceId).Distinct().ToList();
            // CallSchedule runs before '&& ok', so each device's tasks for this client are removed
            // even after an earlier failure. The single '&' still sends the detach element to
            // Config after a task removal failed, and the result is true only if both parts
            // succeed. The element carries the original deviceId, which is null when all devices
            // are detached.
            return deviceIds.Aggregate(true, (ok, id) => CallSchedule(schedule => schedule.RemoveTasksByDevices(id, clientId)) && ok)
                & CallConfig(config => config.AddCfgElt(new CfgEltDeviceDelAttach { DeviceID = deviceId, SiteId = DefaultSite.SiteId.ToString(), ClientId = clientId }));
        }
    }
}
