/*
 * Declares the operations clients call on the Device Communication service. They fall into
 * browsing devices and services, reading and writing service values, registering for change
 * notifications, device and service configuration, definition lookups, and serial port listing.
 * Every operation carries KnownTypesBehavior, which installs the serializer that knows the
 * concrete types behind ICmdResult, CValue and object parameters. Registered values arrive through
 * IConcentratorEventsCallback on the caller's channel, so a client keeps its channel open while
 * registered.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Rennetix.Device;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.DCSDataAccessLayer.Model.Services;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.ConcentratorWCFSvc
{
    /// <summary>
    /// The Device Communication service as its clients call it. The registrations need the
    /// caller's callback channel, so the contract is duplex.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IConcentratorEventsCallback))]
    public interface IConcWCFService : IWCFService
    {
        #region Browse
        /// <summary>
        /// WCF refuses overloaded operation names, including those inherited by IConcWCFServiceEx1,
        /// so each new operation here needs a name of its own.
        /// </summary>
        [OperationContract, KnownTypesBehavior]
        List<string> BrowseDevicesTypesNames();

        [OperationContract, KnownTypesBehavior]
        List<string> BrowseDevices();

        /// <summary>
        /// The null default applies only to C# callers compiling against this interface; the
        /// parameter itself always travels in the message.
        /// </summary>
        [OperationContract, KnownTypesBehavior]
        List<string> BrowseServicesNames(string s_device, string service_name = null);

        [OperationContract, KnownTypesBehavior]
        List<ServiceDto> BrowseServices(string s_device);

        [OperationContract, KnownTypesBehavior]
        List<string> BrowseDevicesByServiceName(string serviceName);

        [OperationContract, KnownTypesBehavior]
        List<string> BrowseCommandableServices(string s_device, List<string> service_names);

        [OperationContract, KnownTypesBehavior]
        List<string> BrowseWritableServices(string deviceId, List<string> services);
        #endregion

        #region Read/Write
        /// <summary>
        /// param is typed object, so its runtime type must be among the serializer's known types,
        /// or the call fails to serialize.
        /// </summary>
        [OperationContract, KnownTypesBehavior]
        ICmdResult ReadService(string s_dev_name, string s_service_name, object param);

        [OperationContract, KnownTypesBehavior]
        ICmdResult ReadServiceForced(string s_dev_name, string s_service_name, object param);

        /// <summary>
        /// The value travels here as text, while WriteServiceForcedValue sends a typed CValue
        /// together with an object parameter.
        /// </summary>
        [OperationContract, KnownTypesBehavior]
        ICmdResult WriteServiceForced(string s_dev_name, string s_service_name, string s_value);

        [OperationContract, KnownTypesBehavior]
        ICmdResult WriteServiceForcedValue(string s_dev_name, string s_service_name, CValue o_value, object param);
        #endregion

        #region Register
        /// <summary>
        /// Sync and frequency registrations each have their own unregister call; the bool is the
        /// service's answer.
        /// </summary>
        [OperationContract, KnownTypesBehavior]
        bool RegisterForServiceSync(string s_dev_name, string s_service_name);

        [OperationContract, KnownTypesBehavior]
        bool UnRegisterForServiceSync(string s_dev_name, string service_name);

        /// <summary>
        /// The frequency is a TimeSpan, which the data contract serializer writes as an
        /// xs:duration.
        /// </summary>
        [OperationContract, KnownTypesBehavior]
        bool RegisterForServiceFreq(string s_dev_name, string service_name, TimeSpan frequency);

        [OperationContract, KnownTypesBehavior]
        bool UnRegisterForServiceFreq(string s_dev_name, string service_name);

        [OperationContract, KnownTypesBehavior]
        bool CheckCommunication(string s_device);
        #endregion

        #region Device
        [OperationContract, KnownTypesBehavior]
        bool AddDevice(DeviceConfig device_config);

        [OperationContract, KnownTypesBehavior]
        bool RemoveDevice(string s_device_name);

        [OperationContract, KnownTypesBehavior]
        bool UpdateDeviceConfiguration(string s_device_name, DeviceConfig device_config);

        [OperationContract, KnownTypesBehavior]
        DeviceConfig GetNewDeviceCfg(string s_device_name, string s_device_type);

        [OperationContract, KnownTypesBehavior]
        DeviceConfig GetDeviceCfg(string s_device_name);

        [OperationContract, KnownTypesBehavior]
        bool SetDeviceParameters(DeviceParameters request);
        #endregion

        #region Definitions
        /// <summary>
        /// GetDeviceDefinitions and GetServiceDefinitions take the same kinds of arguments and
        /// return the same type; only their operation names tell them apart.
        /// </summary>
        [OperationContract, KnownTypesBehavior]
        DevicesDefinitions GetDeviceDefinitions(string deviceType, string protocolType);

        [OperationContract, KnownTypesBehavior]
        IList<string> GetDeviceTypeNames();

        [OperationContract, KnownTypesBehavior]
        DevicesDefinitions GetServiceDefinitions(string s_device_type, string s_protocol_type);

        [OperationContract, KnownTypesBehavior]
        ServiceDefinitions GetCommonServicesDefinitions();

        [OperationContract, KnownTypesBehavior]
        ConfigurationDescription GetDeviceCfgDescription(string s_device_type);
        #endregion

        #region Service
        [OperationContract, KnownTypesBehavior]
        bool AddService(ServiceConfigurationDto serviceCfg);

        [OperationContract, KnownTypesBehavior]
        bool RemoveService(string deviceName, string serviceName, int serviceIndex);

        [OperationContract, KnownTypesBehavior]
        TimeSpan UpdateServiceRefreshRate(string deviceName, string serviceName, TimeSpan rate);
        #endregion

        #region Serial Port
        [OperationContract, KnownTypesBehavior]
        IList<string> GetComPortList();

        [OperationContract, KnownTypesBehavior]
        IList<string> GetComPortListExtended();
        #endregion
    }
}
