/*
 * Discovers devices on the local network over SSDP and keeps a tree of gateways and the devices
 * behind them in AutoDiscoveryDevices. Start runs one blocking search and then repeats it on a
 * timer. Each search queries from every local IPv4 address and fetches each responder's
 * description. StoreInMemory turns each description into models through CreateModel and files them
 * as children of gateways or at the root. The new list is then merged with entries from the
 * previous pass that were not seen again but are still within the cache time, and it replaces the
 * property as a whole. Search probes one given address on demand and leaves the shared list
 * untouched.
 */
using Ixvetia.Framework.Extension;
using log4net;
using Rssdp;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Ixvetia.DiscoveryService
{
    public class AutoDiscoveryManager
    {
        private static ILog _logger = LogManager.GetLogger(typeof(AutoDiscoveryManager));
        /// <summary>
        /// SSDP search target sent by every locator in SearchForIxvetiaDevices.
        /// </summary>
        private const string _searchTarget = "upnp:ixvetiadevice";

        /// <summary>
        /// Names of the custom properties read from each device description.
        /// </summary>
        private const string IP_ADDRESS = "ixvetia.IPaddress";
        private const string PORT = "ixvetia.port";
        private const string PROTOCOL = "ixvetia.protocol";
        private const string MODBUS_ADDRESS = "ixvetia.address";
        /// <summary>
        /// Marks a sub-device with no address of its own, reached through its gateway;
        /// AddChildToGateway also writes it into children that share their gateway's IP.
        /// </summary>
        private const string EmptyIpAddress = "0.0.0.0";

        /// <summary>
        /// Set only by Start, so Stop before Start finds null and does nothing.
        /// </summary>
        Timer _timer;

        /// <summary>
        /// Shared one-line summary used by every log message that names a device.
        /// </summary>
        Func<DiscoveredDevice, string> _logDevice = (device) => $"Name={device.FriendlyName}::Type={device.DeviceType}::IP={device.AddressIP}::Modbus={device.AddressModbus}::NetId={device.NetID}";
        
        /// <summary>
        /// A search assigns a new list here rather than editing the old one, and a pass that throws
        /// leaves the previous list in place.
        /// </summary>
        public List<DiscoveredDevice> AutoDiscoveryDevices { get; private set; } = new List<DiscoveredDevice>();

        private AutoDiscoveryManager() { }

        static AutoDiscoveryManager _instance = null;

        /// <summary>
        /// Lazily creates the single instance on first read; the private constructor makes this the
        /// only way to get one.
        /// </summary>
        public static AutoDiscoveryManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new AutoDiscoveryManager();

                return _instance;
            }
        }

        /// <summary>
        /// The first search blocks the caller until it ends. The timer then fires after
        /// Settings.DiscoveryDueTime and every Settings.DiscoverPeriod after that, and each
        /// callback blocks its pool thread on a full search.
        /// </summary>
        public void Start()
        {
            // Search for device
            SearchForIxvetiaDevices().Wait();

            // Create timer
            _timer = new Timer((_) => { SearchForIxvetiaDevices().Wait(); }, null, Settings.DiscoveryDueTime, Settings.DiscoverPeriod);
        }

        /// <summary>
        /// Disposing the timer stops further callbacks but leaves AutoDiscoveryDevices as it is.
        /// </summary>
        public void Stop()
        {
            _timer?.Dispose();
        }

        public List<DiscoveredDevice> Search(string addressIP)
        {
            var _networks = new List<DiscoveredDevice>();

            // A DiscoveredSsdpDevice is built by hand so that the same GetDeviceInfo path used for
            // multicast responses can fetch the description.
            var ssdpGateway = GetDeviceInfo(new DiscoveredSsdpDevice { AsAt = DateTimeOffset.Now, CacheLifetime = TimeSpan.FromMinutes(1), DescriptionLocation = new Uri($"http://{addressIP}/device.xml") });
            if (ssdpGateway != null)
            {
                var gateway = CreateModel(ssdpGateway, ssdpGateway);

                foreach (var ssdpDevice in ssdpGateway.Devices)
                {
                    DiscoveredDevice networkModel = CreateModel(ssdpDevice, ssdpGateway);

                    // The tab string only indents the log line; sub-devices whose type is not
                    // mapped come back null and are skipped.
                    if (networkModel != null)
                        AddChildToGateway(gateway, networkModel, "\t\t");
                }

                _networks.Add(gateway);
            }

            return _networks;
        }

        /// <summary>
        /// Runs one discovery pass. The searches on all local addresses run together, and the
        /// results are resolved into models one responder at a time. The pass ends by merging with
        /// the cache.
        /// </summary>
        private async Task SearchForIxvetiaDevices()
        {
            try
            {
                var discoveryTaks = new Dictionary<string, Task<IEnumerable<DiscoveredSsdpDevice>>>();

                // One locator per IPv4 address of this host, so each network interface is searched
                // separately; IPv6 addresses are filtered out.
                var ipAddressList = Dns.GetHostAddresses(Dns.GetHostName())
                                       .Where(item => item.AddressFamily == AddressFamily.InterNetwork)
                                       .Select(ipAddress => new SsdpDeviceLocator(ipAddress.ToString()));

                foreach (var deviceLocator in ipAddressList.ToList())
                {
                    var discoveryTask = deviceLocator.SearchAsync(_searchTarget, Settings.DiscoverSearchWaitTime);

                    _logger.InfoFormat("Begin device discovery on {0}", deviceLocator.LocalAddress);

                    discoveryTaks.Add(deviceLocator.LocalAddress, discoveryTask);
                }

                // Waits for every search to finish, which makes the later reads of .Result
                // non-blocking.
                var tasksResults = await Task.WhenAll(discoveryTaks.Values);

                var autoDiscoveryDevices = new List<DiscoveredDevice>();

                foreach (var discoveryTask in discoveryTaks)
                {
                    _logger.InfoFormat("Result device discovery on {0} is {1}", discoveryTask.Key, discoveryTask.Value.Result.Count());

                    foreach (DiscoveredSsdpDevice item in discoveryTask.Value.Result)
                    {
                        // Responders are processed in order, so a gateway met later can replace or
                        // take over entries that an earlier one added to the same list.
                        StoreInMemory(autoDiscoveryDevices, item);
                    }
                }

                AutoDiscoveryDevices = CreateListOfValidAutoDiscoveryDevices(autoDiscoveryDevices);
            }
            catch (Exception e)
            {
                // Any exception ends the pass here, including one from DNS, a search, or a
                // FormatException from CreateModel, and AutoDiscoveryDevices keeps its previous
                // value.
                _logger.Error($"An error occured : {e.Message}", e);
            }
        }

        /// <summary>
        /// Returns the devices just discovered, preceded by those from the previous list that were
        /// not rediscovered and whose At is younger than Settings.DiscoverCacheTime. Older ones are
        /// only logged and then dropped.
        /// </summary>
        private List<DiscoveredDevice> CreateListOfValidAutoDiscoveryDevices(List<DiscoveredDevice> autoDiscoveryDevices)
        {
            _logger.Info($"Manage cached gateways::Cache time={Settings.DiscoverCacheTime.TotalMinutes}mn");

            // An old entry counts as rediscovered only when NetID, AddressIP and AddressModbus all
            // match a new root entry. Children are not compared.
            var existingDevices = AutoDiscoveryDevices.ToList()
                .Where(oldDevice => !autoDiscoveryDevices.Any(newDevice => newDevice.NetID == oldDevice.NetID && newDevice.AddressIP == oldDevice.AddressIP && newDevice.AddressModbus == oldDevice.AddressModbus));

            // Age is now minus At, compared with the cache time in milliseconds. For example, a
            // 5-minute cache gives 300000, so an entry whose At is 200000 behind now is kept and
            // one 300000 behind is dropped. At comes from CreateModel, so age counts from when the
            // device was last seen.
            var validCachedDevices = existingDevices.Where(oldDevice => (DateTime.UtcNow.ToUnixTimestamp() - oldDevice.At) < Settings.DiscoverCacheTime.TotalMilliseconds).ToList();
            var invalidCachedDevices = existingDevices.Where(oldDevice => (DateTime.UtcNow.ToUnixTimestamp() - oldDevice.At) >= Settings.DiscoverCacheTime.TotalMilliseconds).ToList();

            _logger.Info($"Invalid cached gateways::Count={invalidCachedDevices.Count()}");
            invalidCachedDevices.ForEach(device => { _logger.Info($"\tGateway::{_logDevice(device)}::At={device.At.FromUnixTimestamp()}"); });

            _logger.Info($"Valid cached gateways::Count={validCachedDevices.Count()}");
            validCachedDevices.ForEach(device => { _logger.Info($"\tGateway::{_logDevice(device)}::At={device.At.FromUnixTimestamp()}"); });

            _logger.Info($"Discovered gateways::Count={autoDiscoveryDevices.Count}");
            autoDiscoveryDevices.ForEach(device => { _logger.Info($"\tDiscovered gateway::{_logDevice(device)}::At={device.At.FromUnixTimestamp()}"); });

            // Cached entries go first, ahead of the fresh ones.
            autoDiscoveryDevices.InsertRange(0, validCachedDevices);

            return autoDiscoveryDevices;
        }

        /// <summary>
        /// Fetches one responder's description and builds its gateway model; unmapped types or a
        /// failed fetch add nothing. Sub-devices with the empty IP become this gateway's children.
        /// Sub-devices with their own IP are placed afterwards: gateway types go to the root and
        /// other types go under an existing parent.
        /// </summary>
        private void StoreInMemory(List<DiscoveredDevice> autoDiscoveryDevices, DiscoveredSsdpDevice discoveredDevice)
        {
            DiscoveredDevice gatewayModel = null;
            var devicesWithOwnIp = new List<SsdpDevice>();

            var ssdpDeviceResult = GetDeviceInfo(discoveredDevice);
            if (ssdpDeviceResult != null)
            {
                gatewayModel = CreateModel(ssdpDeviceResult, ssdpDeviceResult);

                if (gatewayModel != null)
                {
                    _logger.Info($"Add gateway::{_logDevice(gatewayModel)}");

                    if (ssdpDeviceResult.Devices.Any())
                    {
                        // Collects the sub-devices that carry their own IP;
                        // those with the empty IP sit behind this gateway and become its direct
                        // children below.
                        devicesWithOwnIp = ssdpDeviceResult.Devices.Where(device => GetSSDPCustomProperty(device, IP_ADDRESS) != EmptyIpAddress).ToList();
                        Log(ssdpDeviceResult);

                        _logger.Info($"\tAdd devices to gateway::{_logDevice(gatewayModel)}");

                        // These sub-devices carry the empty IP. Each mapped one is attached to
                        // this gateway.
                        foreach (var ssdpDevice in ssdpDeviceResult.Devices.Except(devicesWithOwnIp))
                        {
                            DiscoveredDevice deviceModel = CreateModel(ssdpDevice, ssdpDeviceResult);
                            if (deviceModel != null)
                            {
                                // Before attaching, every parent in the tree that has a child with
                                // this gateway's IP and the device's Modbus address loses its
                                // children that match the device's own IP and Modbus address.
                                autoDiscoveryDevices.Descendants((descendant) => descendant.Child)
                                                    .Where(descendant => descendant.Child.Any(child => child.AddressIP == gatewayModel.AddressIP && child.AddressModbus == deviceModel.AddressModbus))
                                                    .ForEach(descendant =>
                                                    {
                                                        _logger.Info($"\t\tRemove existing device::Supervisor gateway={descendant?.AddressIP}::{_logDevice(deviceModel)}");
                                                        descendant.Child.Remove(child => child.AddressIP == deviceModel.AddressIP && child.AddressModbus == deviceModel.AddressModbus);
                                                    });

                                AddChildToGateway(gatewayModel, deviceModel, "\t\t");
                            }
                        }
                    }

                    _logger.Info($"\tRemove gateway from root::{_logDevice(gatewayModel)}");

                    // Any root entry with the same NetID is replaced, so a gateway that answers on
                    // several interfaces ends up only once at the root, holding the children built
                    // in this call.
                    autoDiscoveryDevices.Remove(gateway => gateway.NetID == gatewayModel.NetID);
                    AddGatewayToRoot(autoDiscoveryDevices, gatewayModel, "\t");

                    _logger.Info($"\tAdd supervised gateway by gateway::{_logDevice(gatewayModel)}");

                    // Sub-devices of a gateway type that carry their own IP are added to the root,
                    // unless a root entry with that NetID already exists.
                    devicesWithOwnIp.Where(child => GetIsGatewayDeviceType(child.DeviceType)).ForEach(child =>
                    {
                        DiscoveredDevice supervisedGateway = CreateModel(child, ssdpDeviceResult);

                        if (!autoDiscoveryDevices.Any(item => item.NetID == supervisedGateway.NetID))
                        {
                            AddGatewayToRoot(autoDiscoveryDevices, supervisedGateway, "\t\t");
                        }
                    });

                    _logger.Info($"\tAdd supervised device by gateway::{_logDevice(gatewayModel)}");

                    // Non-gateway sub-devices with their own IP are placed in one of three ways.
                    // If a root entry has the same IP, they go under that entry. If some parent
                    // already lists them by IP and Modbus, they are left there. Otherwise they go
                    // under this gateway.
                    foreach (var ssdpDevice in devicesWithOwnIp.Where(child => !GetIsGatewayDeviceType(child.DeviceType)))
                    {
                        DiscoveredDevice device = CreateModel(ssdpDevice, ssdpDeviceResult);

                        if (device != null)
                        {
                            DiscoveredDevice deviceParentGateway = autoDiscoveryDevices.FirstOrDefault(item => item.AddressIP == device.AddressIP);

                            if (deviceParentGateway != null)
                            {
                                _logger.Info($"\t\tParent gateway already exist for this device::Parent gateway={deviceParentGateway.AddressIP}::{_logDevice(device)}");
                                AddChildToGateway(deviceParentGateway, device, "\t\t");
                                // Once the device is attached to the root entry with the same IP,
                                // it is not looked up in the tree or added to this gateway.
                                continue;
                            }

                            DiscoveredDevice supervisorGateway = autoDiscoveryDevices.Descendants((descendant) => descendant.Child)
                                                                                      .FirstOrDefault(descendant => descendant.Child.Any(item => item.AddressIP == device.AddressIP && item.AddressModbus == device.AddressModbus));

                            if (supervisorGateway == null)
                            {
                                AddChildToGateway(gatewayModel, device, "\t\t");
                            }
                            else
                            {
                                _logger.Info($"\t\tDevice already exist in an other supervisor gateway::Supervisor gateway={supervisorGateway.AddressIP}::{_logDevice(device)}");
                            }
                        }
                    }
                }
            }
        }

        private void AddGatewayToRoot(List<DiscoveredDevice> autoDiscoveryDevices, DiscoveredDevice gatewayModel, string prefix)
        {
            _logger.Info($"{prefix}Add gateway to root::{_logDevice(gatewayModel)}");
            autoDiscoveryDevices.Add(gatewayModel);
        }

        private static void Log(SsdpDevice ssdpDeviceResult)
        {
            if (_logger.IsDebugEnabled)
            {
                _logger.Debug($"\tList of devices");

                ssdpDeviceResult.Devices.ForEach(item =>
                {
                    _logger.Debug($"\t\tDevice::IP={GetSSDPCustomProperty(item, IP_ADDRESS)}::Name={item.FriendlyName}");
                });
            }
        }

        /// <summary>
        /// Appends a device to a gateway's children, and does nothing if either one is null. This
        /// call mutates the device.
        /// </summary>
        private void AddChildToGateway(DiscoveredDevice gateway, DiscoveredDevice device, string prefix)
        {
            if (gateway != null && device != null)
            {
                if (gateway.AddressIP == device.AddressIP)
                {
                    device.AddressIP = EmptyIpAddress;
                }

                // Duplicates are checked only against children with the empty IP and the same
                // Modbus address. A second Modbus "3" child behind the gateway is therefore
                // skipped, while children with their own IP are not compared.
                if (!gateway.Child.Any(item => item.AddressIP == EmptyIpAddress && item.AddressModbus == device.AddressModbus))
                {
                    _logger.Info($"{prefix}Add device::Gateway={gateway.AddressIP}::{_logDevice(device)}");

                    gateway.Child.Add(device);
                }
                else
                {
                    _logger.Info($"{prefix}Device alreay exist in gateway::Gateway={gateway.AddressIP}::{_logDevice(device)}");
                }
            }
        }

        /// <summary>
        /// Builds a model from a sub-device and appends it to the given list, logging the optional
        /// gateway's IP. Unmapped types are skipped.
        /// </summary>
        private void AddChildToGateway(List<DiscoveredDevice> children, SsdpDevice ssdpGateway, SsdpDevice ssdpDevice, DiscoveredDevice gateway = null)
        {
            DiscoveredDevice model = CreateModel(ssdpDevice, ssdpGateway);

            if (model != null)
            {
                _logger.InfoFormat("\tAdd device::Gateway={0}::Name={1}::Type={2}::IP={3}::Modbus={4}::NetId={5}",
                    gateway?.AddressIP,
                    model.FriendlyName,
                    model.DeviceType,
                    model.AddressIP,
                    model.AddressModbus,
                    model.NetID);

                children.Add(model);
            }
        }

        /// <summary>
        /// Blocks on the description download and returns null when the library returns no task or
        /// the download throws. The error is logged with the description location.
        /// </summary>
        private static SsdpDevice GetDeviceInfo(DiscoveredSsdpDevice discoveredDevice)
        {
            SsdpDevice ssdpDeviceResult = null;

            try
            {
                Task<SsdpDevice> deviceResult = discoveredDevice.GetDeviceInfo();
                if (deviceResult != null)
                {
                    ssdpDeviceResult = deviceResult.Result;
                    _logger.InfoFormat("Get device information for location '{0}'", discoveredDevice.DescriptionLocation);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"An error occured for description location '{discoveredDevice.DescriptionLocation}'", e);
            }

            return ssdpDeviceResult;
        }

        /// <summary>
        /// Returns null and logs a warning when the SSDP device type is not in DeviceTypeMapper;
        /// otherwise it copies the description and custom properties into a new model stamped with
        /// the current Unix time. ModelNumber and Port go through Convert.ToInt32, where null gives
        /// 0 and non-numeric text throws.
        /// </summary>
        private DiscoveredDevice CreateModel(SsdpDevice ssdpDevice, SsdpDevice gateway)
        {
            DiscoveredDevice model = null;

            if (DeviceTypeMapper.Instance.DeviceTypeMapping.ContainsKey(ssdpDevice.DeviceType))
            {
                var deviceTypeInfo = DeviceTypeMapper.Instance.DeviceTypeMapping[ssdpDevice.DeviceType];

                model = new DiscoveredDevice
                {
                    Uuid = ssdpDevice.Uuid,
                    NetID = ssdpDevice.SerialNumber,
                    FriendlyName = ssdpDevice.FriendlyName,
                    DeviceType = deviceTypeInfo.DeviceType,
                    ModelNumber = Convert.ToInt32(ssdpDevice.ModelNumber),
                    AddressIP = GetSSDPCustomProperty(ssdpDevice, IP_ADDRESS),
                    Port = Convert.ToInt32(GetSSDPCustomProperty(ssdpDevice, PORT)),
                    Protocol = GetSSDPCustomProperty(ssdpDevice, PROTOCOL),
                    AddressModbus = GetSSDPCustomProperty(ssdpDevice, MODBUS_ADDRESS),
                    IsGateway = deviceTypeInfo.IsGateway,
                    At = DateTime.UtcNow.ToUnixTimestamp()
                };
            }
            else
            {
                _logger.WarnFormat("Unable to find the device type '{0}' for device '{1}' at {2}:{3}",
                    ssdpDevice.DeviceType,
                    ssdpDevice.FriendlyName,
                    GetSSDPCustomProperty(gateway, IP_ADDRESS),
                    GetSSDPCustomProperty(ssdpDevice, MODBUS_ADDRESS));
            }

            return model;
        }

        /// <summary>
        /// Returns false for type ids that are absent from the mapping, so unknown types count as
        /// non-gateways.
        /// </summary>
        private bool GetIsGatewayDeviceType(string deviceTypeId)
        {
            bool isGateway = false;

            if (DeviceTypeMapper.Instance.DeviceTypeMapping.ContainsKey(deviceTypeId))
            {
                isGateway = DeviceTypeMapper.Instance.DeviceTypeMapping[deviceTypeId].MaybeValue(item => item.IsGateway);
            }

            return isGateway;
        }

        /// <summary>
        /// Uses the first custom property whose name matches exactly.
        /// </summary>
        private static string GetSSDPCustomProperty(SsdpDevice device, string propertyName)
        {
            return device.CustomProperties.FirstOrDefault(item => item.Name == propertyName).Maybe(ppty => ppty.Value);
        }
    }
}
