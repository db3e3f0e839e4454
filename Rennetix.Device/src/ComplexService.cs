/*
 * Combines several sub services of the same device into one value. The constructor collects sub
 * services by name, from the configured list or else from the frame manager's services for the
 * configured frame, and creates a per-parameter value holder from the configured value strategy.
 * ReadServiceForced reads one compatible sub service per frame and stops on error code -4. On
 * success it lets the strategy build the complex value from all sub services into the holder.
 * AddSubService and RemoveSubService change the sub-service list afterwards through the device's
 * ServicesManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

using Rennetix.Modules;
using Rennetix.Protocol;
using Rennetix.Services;

using Ixvetia.Framework.Extension;

namespace Rennetix.Device
{
    public class ComplexService : BaseService, IComplexService
    {
        /// <summary>
        /// <see cref="CValue"/>
        /// </summary>
        private CValueWithParamHandler _valueWithParam;
        private IValueStrategy _valueStrategy;
        /// <summary>
        /// Runtime type of the strategy's value, passed to GetOrCreateServiceValue so values
        /// created for new parameters have that type.
        /// </summary>
        private Type _valueType;
        /// <summary>
        /// Set only when the constructor's guard passes; AddSubService and RemoveSubService
        /// dereference it.
        /// </summary>
        private BaseDevice _device;
        /// <summary>
        /// Sub services in the order they were found; the strategy builds the complex value from
        /// this list.
        /// </summary>
        private List<IService> _serviceList = new List<IService>();

        private static ILog _Log = LogManager.GetLogger(typeof(ComplexService));

        public ComplexService(string finalServiceName, ComplexServiceCfg cfg, Protocol.Protocol protocol, BaseDevice baseDev)
            : base(finalServiceName, cfg, protocol, baseDev)
        {
            // When the device has no services yet the whole setup is skipped: _device, the
            // strategy and the value holder stay null and the service counts as empty.
            if (Cfg != null && !baseDev.Services.IsEmpty())
            {
                _device = baseDev;
                _valueStrategy = cfg.ValueStrategy;
                _valueType = _valueStrategy.CreateValue(Cfg, _serviceList).GetType();
                _valueWithParam = new CValueWithParamHandler(_valueStrategy.CreateValue(Cfg, _serviceList));
                // An explicit SubServiceNameList takes precedence; otherwise names come from the
                // frame manager for FrameName, and a null Frames gives null, which the next check
                // treats like an empty list.
                List<string> l_servicesInsideComplexService = cfg.SubServiceNameList ?? baseDev.Frames?.FindServices(cfg.FrameName);
                if (!l_servicesInsideComplexService.IsNullOrEmpty())
                {
                    foreach (string serviceName in l_servicesInsideComplexService)
                    {
                        // The lookup skips the version check, so sub services incompatible with
                        // the firmware are still added; ReadServiceForced filters them by
                        // IsProductCompatible.
                        var iService = baseDev.Services.FindService(serviceName, null, false);
                        if (iService != null)
                        {
                            _serviceList.Add(iService);
                        }
                        else
                        {
                            _Log.WarnFormat(
                                "Device:{0}. No sub service name:{1} found for the complex service:{2}", baseDev.Name, serviceName, FinalServiceName);
                        }
                    }
                }
                else
                {
                    _Log.DebugFormat("Empty complex service::Service={0}::Name={1}::Device={2}", cfg.FrameName, cfg.FinalServiceName, this.DeviceName);
                }
            }
        }

        /// <summary>
        /// Return the date from when the encapsulated ComplexService was read
        /// </summary>
        /// <param name="param"></param>
        /// <returns>last update date</returns>
        public override DateTime LastUpdateDate(object param = null)
        {
            // Gives default DateTime (year 1) when no value exists for this param.
            return GetServiceValue(param) != null ? GetServiceValue(param).LastUpdateDate : new DateTime();
        }

        /// <summary>
        /// cf ISerevice description
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public override bool IsUpToDateWithParam(object param)
        {
            bool bLastServiceUpToDate = false;
            // With no value for param the result stays false.
            if (GetServiceValue(param) != null)
            {
                bLastServiceUpToDate = IsUpToDate(GetServiceValue(param).LastUpdateDate);
            }
            return bLastServiceUpToDate;
        }

        public override bool UpdateServiceWith(object new_info, object cacheParam)
        {
            return true;
        }

        public override void UnloadService()
        {
            foreach (IService service in _serviceList)
            {
                // The null-conditional call tolerates null entries in the list.
                service?.UnloadService();
            }
        }

        public override bool Activated
        {
            // True when at least one sub service is active; an empty list gives false.
            get { return _serviceList.Any(service => service.Activated); }
        }

        public bool IsEmpty
        {
            get { return _serviceList == null || !_serviceList.Any(); }
        }

        public override CValue GetServiceValue(object param)
        {
            return _valueWithParam.GetServiceValue(param);
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param, bool forceReadService)
        {
            _Log.InfoFormat("ComplexService.ReadServiceForced::Device={0}::Service={1}::ForceReadService={2}::Param={3}", s_dev_name, Name, forceReadService, param);

            ICmdResult resultRead = null;
            //Check if complex service contain sub services
            if (this._serviceList.Count > 0)
            {
                bool bStatusOK = true;

                // Groups sub services by frame, or by service name when FrameName is empty, and
                // keeps the first product-compatible member of each group, so there is one read
                // per frame. For example, A and B in frame F plus C with no frame give two reads:
                // F through A if A is compatible, and C. A group with no compatible member yields
                // null.
                var sublServicesGroupedByFrame = this._serviceList.GroupBy(service => service.Cfg.FrameName.IsNullOrEmpty() ? service.Cfg.ServiceName : service.Cfg.FrameName).Select(groupFrameServices => groupFrameServices.FirstOrDefault(service => service.IsProductCompatible)).ToList();

                foreach (IService service in sublServicesGroupedByFrame)
                {
                    // A sub service named "IDynamicService" is read only if its ComplexServiceCfg
                    // lists sub services. Null entries and empty dynamic ones are only logged and
                    // do not count as failures.
                    if (service != null && (service.FinalServiceName != "IDynamicService" || ((ComplexServiceCfg)service.Cfg).SubServiceNameList.Any()))
                    {
                        resultRead = service.ReadServiceForced(s_dev_name, param, forceReadService);
                        // Only error code -4, which Service returns when the protocol is not
                        // ready, marks the read as failed. Other errors leave bStatusOK true, so
                        // the complex value is still rebuilt.
                        bStatusOK &= resultRead.Success ||
                                     (!resultRead.Success && resultRead.ErrorCode != -4);
                        //Not continue to read other sub services in the case of connexion problem
                        if (!bStatusOK)
                        {
                            _Log.WarnFormat(
                                "Device: {0}. Impossible to read complex services. The reading of the sub services: {1} failed!", s_dev_name, service.FinalServiceName);
                            break;
                        }
                    }
                    else
                    {
                        _Log.Error(
                        string.Format("Unable to find a service compatible with the device version to read the complexe service::ComplexeService={0}::Device={1}::DeviceType={2}::DeviceVersion={3}",
                            this.FinalServiceName, this.ParentDevice, this.ParentDevice.DeviceConfig.TypeName, this.ParentDevice.DeviceFirmVersion));
                    }
                }

                if (bStatusOK)
                {
                    _Log.InfoFormat("Device:{0}. Succesfull read of complex services:{1}.", s_dev_name, FinalServiceName);
                    // The strategy builds from every sub service in _serviceList, including
                    // members skipped by the per-frame grouping. It writes into the holder's value
                    // for param, which is created with _valueType if none exists yet.
                    _valueStrategy.SetValue(_valueWithParam.GetOrCreateServiceValue(param, _valueType), _serviceList, param);
                    // return the new complex service value as a Complex service read result ! (refPos X)
                    resultRead = new CmdResultOK(s_dev_name, GetServiceValue(param).ServiceName, GetServiceValue(param));
                }
                else
                {
                    // On failure, the error code and info of the sub read that stopped the loop
                    // are passed on under this service's name.
                    if (resultRead != null)
                        resultRead = new CmdResult(s_dev_name, Name, resultRead.ErrorCode,
                            (GetServiceValue(param)?.ServiceName + " : Error in the reading of sub services : ") + resultRead.ErrorInfo);
                    else
                    {
                        resultRead = new CmdResult(s_dev_name, Name, -7,
                            (GetServiceValue(param)?.ServiceName + " : Error in the reading of sub services of: ") + Name);
                    }
                }
            }
            else
            {
                _Log.WarnFormat("Impossible to read complex services which contains 0 sub services::Service={0}::Device={1}", FinalServiceName, s_dev_name);
                // Error code -1 reports a complex service with no sub services found.
                resultRead = new CmdResult(s_dev_name, Name, -1, "Impossible to read an empty complex service!");
            }

            return resultRead;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, CValue value, object param)
        {
            return null;
        }

        /// <summary>
        /// For performance optimisation, the parser call NotifyParseResult only at the end of the parsing method.
        /// So, in the case of complex service, we need to give the name of the sub services which will be packed merged in one complex service.
        /// </summary>
        /// <param name="serviceName">service name</param>
        public void AddSubService(string serviceName)
        {
            // Looked up without the version check, as in the constructor; a name that is not found
            // is ignored without logging here.
            var subService = _device.Services.FindService(serviceName, null, false);
            if (subService != null)
            {
                _serviceList.Add(subService);
            }
        }

        /// <summary>
        /// In the case of a slave device we want to ignore the definition of some services.
        /// This method is used to remove a sub service from the complex service list.
        /// </summary>
        /// <param name="serviceName">service name</param>
        public void RemoveSubService(string serviceName)
        {
            // Removes the service from the complex service list and from the device registry.
            var subService = _device.Services.FindService(serviceName, null, false);
            if (subService != null)
            {
                // RemoveAll drops every reference to this sub service, including duplicates.
                _serviceList.RemoveAll(service => service == subService);
            }
            // The registry entry is removed even when the name was not in the sub-service list.
            _device.Services.RemoveService(serviceName);
        }
    }
}
