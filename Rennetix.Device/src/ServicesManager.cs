/*
 * Registry of a device's services, keyed by final service name in a concurrent dictionary.
 * AddService handles complex services that list their own name among their sub services by
 * renaming the existing entry with an _AG suffix and registering both. Otherwise a duplicate name
 * replaces the existing entry only when the newcomer has Force set and belongs to the same device.
 * FindService falls back to the part after the last dot, then to an indexed name, and hides
 * services incompatible with the product version unless asked not to check.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using log4net;

using Rennetix.Modules;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.Device
{
    public class ServicesManager
    {
        private ILog m_Log = LogManager.GetLogger(typeof(ServicesManager));

        private ConcurrentDictionary<string, IService> _services = new ConcurrentDictionary<string, IService>();

        public ServicesManager()
        {
            _services = new ConcurrentDictionary<string, IService>();
        }

        public void AddService(IService service)
        {
            if (service != null)
            {
                if (service is ComplexService)
                {
                    var complexService = service as ComplexService;
                    var subServices = (complexService.Cfg as ComplexServiceCfg).SubServiceNameList;
                    // Applies when the complex service lists its own final name as a sub service
                    // and either has other sub services or has Force set with that single one.
                    if (subServices != null && subServices.Contains(complexService.FinalServiceName)
                        && (subServices.Count > 1 ||
                            subServices.Count == 1 && service.Cfg.Force))
                    {
                        //On doit créer deux services complexes, l'un avec la valeur normal
                        //et un autre avec la valeur ag 
                        //(typiquement pour : voltage when view data is set to ph to ph)
                        if (_services.TryGetValue(service.FinalServiceName, out var serviceToReplace))
                        {
                            var newFinalServiceName = $"{serviceToReplace.FinalServiceName}_AG";

                            // ToList copies the renamed list before Clear empties the source, so
                            // AddRange still has the items.
                            var serviceList = serviceToReplace.Cfg.ServiceList.Select((item) => { return (item == serviceToReplace.FinalServiceName) ? newFinalServiceName : item; }).ToList();
                            serviceToReplace.Cfg.FinalServiceName = newFinalServiceName;
                            serviceToReplace.Cfg.ServiceList.Clear();
                            serviceToReplace.Cfg.ServiceList.AddRange(serviceList);
                            serviceToReplace.FinalServiceName = newFinalServiceName;

                            var serviceCfg = (complexService.Cfg as ComplexServiceCfg);
                            serviceCfg.SubServiceNameList = serviceCfg.SubServiceNameList.Select((item) => { return (item == complexService.FinalServiceName) ? newFinalServiceName : item; }).ToList();
                            _services.AddOrUpdate(serviceToReplace.FinalServiceName, serviceToReplace, (key, existingService) => serviceToReplace);
                        }
                        _services.AddOrUpdate(service.FinalServiceName, service, (key, existingService) => service);
                    }
                    else if ((subServices?.Count != 1) || (subServices.FirstOrDefault() != complexService.FinalServiceName))
                    {
                        _services.AddOrUpdate(service.FinalServiceName, service, (key, existingService) =>
                        {
                            // An existing entry is kept unless the newcomer has Force set and
                            // belongs to the same device.
                            return (service.Cfg.Force && service.DeviceName == existingService.DeviceName) ? service : existingService;
                        });
                    }
                }
                else
                {
                    _services.AddOrUpdate(service.FinalServiceName, service, (key, existingService) =>
                    {
                        return (service.Cfg.Force && service.DeviceName == existingService.DeviceName) ? service : existingService;
                    });
                }
            }
        }

        public void RemoveService(string serviceName)
        {
            if (!string.IsNullOrEmpty(serviceName))
            {
                _services.TryRemove(serviceName, out _);
            }
        }

        public IService FindService(string serviceName, int? serviceIndex = null, bool checkVersion = true)
        {
            if (!_services.TryGetValue(serviceName, out var service))
            {
                //Utilisé pour faire de la rétro-compatibilité pour ne pas avoir à passer dans le common
                var serviceNameWithoutFrame = serviceName.Split('.').LastOrDefault();
                if (serviceNameWithoutFrame != serviceName)
                {
                    if (_services.TryGetValue(serviceNameWithoutFrame, out service))
                    {
                        _services.TryAdd(serviceName, service);
                        m_Log.WarnFormat("Add of a full FinalServiceName:{0} in the services dictionary.", serviceName);
                    }
                }
                if (service == null && serviceIndex != null)
                {
                    // For example, "Current" with index 2 is looked up as "Current_Index2"; this
                    // is tried only after the other lookups fail.
                    var indexedServiceName = CreateIndexedServiceName(serviceName, serviceIndex);
                    _services.TryGetValue(indexedServiceName, out service);
                }
            }
            if (service == null)
            {
                m_Log.WarnFormat("Impossible to find serviceName:{0} in the services dictionary.", serviceName);
            }

            // Incompatible services are returned as null; callers pass checkVersion false to
            // bypass this.
            if (checkVersion && service?.IsProductCompatible == false)
            {
                m_Log.WarnFormat(
                    "Service not compatible with product version::ServiceName={0}::Compatibility={1}::DeviceFirmVersion={2}",
                    serviceName, service?.Cfg?.Compatibility, (service as Service)?.ParentDevice?.DeviceFirmVersion);
                service = null;
            }
            return service;
        }

        public string CreateIndexedServiceName(string serviceName, int? serviceIndex)
        {
            return (serviceIndex == null) ? serviceName : $"{serviceName}_Index{serviceIndex}";
        }

        public string ExtractIndexedServiceName(string serviceName)
        {
            // Returns the text before the first underscore: "Current_Index2" gives "Current", and
            // a base name containing an underscore is cut there too.
            return serviceName.Split('_').First();
        }

        public void UpdateServicesCompatibility(int version, string deviceName)
        {
            foreach (var service in _services.Values.Where((item) => item.DeviceName == deviceName))
            {
                // With version 5, a service with Compatibility 3 becomes compatible and one with
                // Compatibility 6 does not.
                service.IsProductCompatible = version >= service.Cfg.Compatibility;
            }
        }

        public void Clear()
        {
            _services.Clear();
        }

        public bool IsEmpty()
        {
            return !_services.Keys.Any();
        }

        public IEnumerable<IService> Where(Func<IService, bool> predicate)
        {
            return _services.Values.Where(predicate);
        }

        public IService FirstOrDefault(Func<IService, bool> predicate)
        {
            return _services.Values.FirstOrDefault(predicate);
        }

        public IEnumerable<T> OfType<T>()
        {
            return _services.Values.OfType<T>();
        }

        public IEnumerable<IGrouping<T, IService>> GroupBy<T>(Func<IService, T> keySelector)
        {
            return _services.Values.GroupBy(keySelector);
        }

        public IEnumerable<IService> Values => _services.Values;
    }
}
