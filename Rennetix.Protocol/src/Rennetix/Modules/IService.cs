/*
 * Describes one device service: its configuration, names, polling rates, and the calls that read,
 * write and update its value. Most value calls take an optional param object that selects which
 * value is meant.
 */
using System;
using Rennetix.Services;

namespace Rennetix.Modules
{
    /// <summary>
    /// One service of a device: its configuration, its polling rates and its value.
    /// </summary>
    public interface IService
    {
        IServiceCfg Cfg { get; }
        string Name { get; }
        string FinalServiceName { get; set; }
        string DeviceName { get; }
        object DeviceGroupByKey { get; }
        bool Activated { get; }
        bool IsProductCompatible { get; set; }
        TimeSpan Frequency { get; set; }
        TimeSpan ConfigFrequency { get; set; }
        /// <summary>
        /// Unlike Frequency and ConfigFrequency, this rate has no setter.
        /// </summary>
        TimeSpan OnErrorFrequency { get; }

        /// <summary>
        /// The device name is passed in again here, beside the DeviceName property.
        /// </summary>
        ICmdResult ReadServiceForced(string s_dev_name, object param, bool forceReadService);
        ICmdResult WriteServiceForced(string s_dev_name, CValue value, object param);
        /// <summary>
        /// param defaults to null here and in LastUpdateDate, so callers may leave it out.
        /// </summary>
        CValue GetServiceValue(object param = null);
        DateTime LastUpdateDate(object param = null);
        bool IsUpToDateWithParam(object param);
        bool UpdateServiceWith(object new_info, object cacheParam);
        void UnloadService();
    }
}
