/*
 * Abstract base for a device service: it holds the service's configuration, protocol and owning
 * device, plus the polling timing taken from the configured frequency, while subclasses supply
 * reading, writing, caching and unloading. The constructor copies Frequency from the configuration
 * and fixes OnErrorFrequency at 30 seconds. Name, DeviceName and DeviceGroupByKey read through Cfg
 * and ParentDevice, so both must be set before those are used. IsUpToDate judges a last update
 * time against Frequency.
 */
using System;

using Rennetix.Modules;
using Rennetix.Services;

namespace Rennetix.Device
{
    public abstract class BaseService : IService
    {
        private TimeSpan _configFrequency;

        public BaseService(string finalServiceName, IServiceCfg serviceCfg, Protocol.Protocol protocol, BaseDevice baseDev)
        {
            FinalServiceName = finalServiceName;
            ParentDevice = baseDev;
            Cfg = serviceCfg;
            Frequency = serviceCfg.Frequency;
            ConfigFrequency = serviceCfg.Frequency;
            Proto = protocol;
            OnErrorFrequency = TimeSpan.FromSeconds(30);
        }

        public Protocol.Protocol Proto { get; set; } = null;

        public DateTime NextPollingDate { get; set; } = DateTime.Now;

        public bool PendingWrite { get; set; } = false;

        public bool IsProductCompatible { get; set; } = true;

        public virtual bool Activated { get; }

        public BaseDevice ParentDevice { get; set; }

        public string FinalServiceName { get; set; }

        public IServiceCfg Cfg { get; protected set; }

        public TimeSpan Frequency { get; set; }

        public virtual TimeSpan ConfigFrequency
        {
            get { return _configFrequency; }
            // Assigning ConfigFrequency also overwrites Frequency, so any change made to Frequency
            // since the last assignment is lost.
            set
            {
                _configFrequency = value;
                Frequency = _configFrequency;
            }
        }

        public virtual TimeSpan OnErrorFrequency { get; set; }

        public string Name
        {
            get { return Cfg.ServiceName; }
        }

        public string DeviceName
        {
            get { return ParentDevice.Name; }
        }

        public object DeviceGroupByKey
        {
            get { return ParentDevice.DriverGroupByKey; }
        }

        public abstract ICmdResult ReadServiceForced(string s_dev_name, object param, bool forceReadService);

        public abstract ICmdResult WriteServiceForced(string s_dev_name, CValue value, object param);

        public abstract CValue GetServiceValue(object param = null);

        public abstract DateTime LastUpdateDate(object param = null);

        public abstract bool IsUpToDateWithParam(object param);

        public abstract bool UpdateServiceWith(object new_info, object cacheParam);

        public abstract void UnloadService();

        protected bool IsUpToDate(DateTime lastUpdateDate)
        {
            // A value is fresh while less than Frequency has passed: with Frequency of 10 s, a
            // value updated 4 s ago is up to date, while one updated 10 s or more ago is not.
            return lastUpdateDate + Frequency > DateTime.Now;
        }
    }
}
