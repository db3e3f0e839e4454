/*
 * Finds devices in the configuration database by the criteria on a BrowseEltDevice and returns
 * them as DeviceModelBase objects. Browse picks one lookup from the criteria and collects Device
 * rows from the shared DbContext. It then hands them to MapDevicesToDeviceModelBases, which
 * deserializes each stored driver and protocol blob into a DeviceConfig. FindByDeviceConfiguration
 * serves the lookup by communication settings, and the name-based helpers offer separate lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Rennetix.Base.Model;
using Rennetix.ConfigBothSidesItf.BrowseElt;
using Rennetix.Driver;
using Rennetix.DriverEther;
using Rennetix.DriverSerial;
using Rennetix.Model.Base;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using DeviceConfig = Rennetix.Device.DeviceConfig;

namespace Rennetix.Config.BrowseElt
{
    public class BrowseEltDeviceMgt : BrowseEltBaseMgt
    {
        ILog m_log = LogManager.GetLogger(typeof (BrowseEltDeviceMgt));

        public BrowseEltDeviceMgt(BrowseEltDevice cfg) : base(cfg)
        {
            
        }

        public BrowseEltDevice DeviceBrowse { get { return BrowseElt as BrowseEltDevice; } }


        /// <summary>
        /// Looks up the site whose Name equals siteId, then the first of its devices whose Name
        /// equals deviceId; both parameters are matched against Name columns, and the result is
        /// null when either lookup finds nothing.
        /// </summary>
        public Device GetDeviceByName(string siteId, string deviceId)
        {
            var deviceQuery = GetDevices(siteId);
            Device device = null;
            if (deviceQuery != null)
            {
                device = deviceQuery.FirstOrDefault(d => d.Name == deviceId);
            }
            return device;
        }

        public Site GetSiteByName(string siteId)
        {
            return Db.Site.FirstOrDefault(s => s.Name == siteId);
        }

        /// <summary>
        /// Returns null when no site has that name; otherwise CreateSourceQuery gives an
        /// ObjectQuery over that site's related Device rows, which the caller can filter further
        /// before it runs.
        /// </summary>
        public System.Data.Objects.ObjectQuery<Device> GetDevices(string siteId)
        {
            Site site = GetSiteByName(siteId);
            System.Data.Objects.ObjectQuery<Device> deviceQuerry = null;
            if (site != null)
            {
                deviceQuerry = site.Device.CreateSourceQuery();
            }
            return deviceQuerry;
        }


        public override IEnumerable<ModelBase> Browse()
        {
            List<ModelBase> outDevices = new List<ModelBase>();
            List<string> attachedDevicesIds = new List<string>();
            try
            {
                 var devices = new List<Device>();
                // The first branch that applies decides the lookup: a non-empty ClientId takes the
                // client's attached devices; otherwise a DeviceId with SiteId above 0 matches
                // both, a DeviceId with SiteId 0 matches any site, a DCSConfig looks for one
                // device with the same communication settings, and anything else lists the devices
                // of SiteId. DeviceId is only tested against null, so an empty string still
                // selects a device-id branch.
                if (!string.IsNullOrEmpty(DeviceBrowse.ClientId))
                {
                    var devicesAttached =
                        DbContext.Instance.Db.AttachDevice.AsQueryable();
                    if (!string.IsNullOrEmpty(DeviceBrowse.ClientId))
                    {
                        attachedDevicesIds = devicesAttached.Where(row => row.ClientId == DeviceBrowse.ClientId )
                            .Select(ad => ad.DeviceId).ToList();
                    }

                 
                    // Each attached id resolves to the first Device with that DeviceId on any
                    // site; ids with no Device row are skipped, and an id attached twice adds the
                    // device twice.
                    foreach (var item in attachedDevicesIds)
                    {
                        var device =
                    DbContext.Instance.Db.Device.FirstOrDefault(d => string.Equals(d.DeviceId, item));

                        if (device != null)
                        {
                            devices.Add(device);
                        }
                    }
                }
               
                else if (DeviceBrowse.DeviceId != null && DeviceBrowse.SiteId > 0)
                {
                    //get specific device of a specific site
                   devices = DbContext.Instance.Db.Device.Where(
                        d => d.Site.SiteId == DeviceBrowse.SiteId && d.DeviceId == DeviceBrowse.DeviceId).ToList();
                }
               
                else if (DeviceBrowse.DeviceId != null && DeviceBrowse.SiteId == 0)
                {
                    //get specific device of any site
                    devices = DbContext.Instance.Db.Device.Where(d => d.DeviceId == DeviceBrowse.DeviceId).ToList();
                }
                else if (DeviceBrowse.DCSConfig != null)
                {
                    Device device = null;

                    // Every Device row is read and its blobs deserialized until the first match,
                    // so this branch yields at most one device.
                    foreach (var d in DbContext.Instance.Db.Device)
                    {
                        if (FindByDeviceConfiguration(d, DeviceBrowse.DCSConfig))
                        {
                            device = d;
                            break;
                        }
                    }
                    if (device != null)
                    {
                        devices.Add(device);
                    }
                }
                else
                {
                    devices =
                        DbContext.Instance.Db.Device.Where(d => d.Site.SiteId == DeviceBrowse.SiteId).
                            ToList();
                }

                // MapDevicesToDeviceModelBases handles its own errors, so a failure while mapping
                // gives a shorter list here rather than the null set below.
                outDevices =
                    MapDevicesToDeviceModelBases(devices).Select(d => (ModelBase) d).ToList();
            }
            catch (Exception ex)
            {
                m_log.ErrorFormat("Browse device exception: {0}", ex.Message);
                outDevices = null;
            }
            return outDevices;
        }


        /// <summary>
        /// Builds one model per device in input order, stopping at the first exception and
        /// returning the models built so far.
        /// </summary>
        protected List<DeviceModelBase> MapDevicesToDeviceModelBases(List<Device> devices)
        {
            var deviceModelBases = new List<DeviceModelBase>();
            try
            {
                foreach (var d in devices)
                {
                    var modelBase = new DeviceModelBase()
                    {
                        DeviceId = d.DeviceId,
                        Name = d.Name
                    };
                    DriverCfg driverCfg = null;
                    ProtoCfg protoCfg = null;
                    // A missing blob leaves the config null, and a blob that deserializes to
                    // another type also gives null through the as cast.
                    if (d.DriverCfgSerialized != null)
                    {
                        driverCfg =
                                d.DriverCfgSerialized.Deserialize() as
                                                                             DriverCfg;
                    }

                    if (d.ProtoCfgSerialized != null)
                    {
                        protoCfg =
                            d.ProtoCfgSerialized.Deserialize() as ProtoCfg;
                    }

                    modelBase.GroupName = d.GroupName;
                                modelBase.DCSConfig = new DeviceConfig()
                                {
                                    Name = d.DeviceId,
                                    TypeName = d.DeviceType,
                                    DriverConfig = driverCfg,
                                    ProtoConfig = protoCfg
                                };
                                modelBase.Site = new SiteModelBase 
                                    {
                                        SiteId=d.SiteId,
                                        Name=  d.Name,
                                        IpAddress = DbContext.Instance.Db.Site.FirstOrDefault(s=>s.SiteId==d.SiteId).IpAddress
                                    };
                              
                        
                            deviceModelBases.Add(modelBase);
                         
                }
            }
            catch (Exception ex)
            {
                m_log.ErrorFormat("MapDevicesToDeviceModelBases error, exception:{0}", ex.Message);
            }
            return deviceModelBases;
        }

        /// <summary>
        /// Matches a stored device against a new configuration by transport first: for Ethernet the
        /// IP addresses must be equal, otherwise the serial ports. Only when that holds is the
        /// protocol checked, and only a stored ModBus protocol compares slave addresses; any other
        /// stored protocol keeps the transport result. For example, the same IP address with stored
        /// slave 3 and new slave 4 gives false.
        /// </summary>
        private bool FindByDeviceConfiguration(Device currentDevice, DeviceConfig newDevice)
        {
            bool result = false;

            var resultDriverCfg =
                currentDevice.DriverCfgSerialized.Deserialize() as DriverCfg;

            var currentCfg = resultDriverCfg as DriverEtherCfg;
            if (currentCfg != null)
            {
                var newEth = newDevice.DriverConfig as DriverEtherCfg;
                result =  currentCfg.IpAddress == newEth?.IpAddress;
                
            }
            else
            {
                var currentCfgSerial = resultDriverCfg as DriverSerialCfg;
                   var newCfg = newDevice.DriverConfig as DriverSerialCfg;
                // When neither side is a serial config both ports read as null and compare equal,
                // so the result is true.
                result = currentCfgSerial?.Port == newCfg?.Port;
            }

            if (result) {
                var resultProtoCfg =
                    currentDevice.ProtoCfgSerialized.Deserialize() as ProtocolModBus.ProtocolModBusCfg;
                if (resultProtoCfg != null)
                {
                    var newCfg = newDevice.ProtoConfig as ProtocolModBusCfg;
                    result = resultProtoCfg.SlaveAddr == newCfg?.SlaveAddr;
                }
            }
            return result;
        }
    }
}
