/*
 * Turns a device browse request into one model object per matching database device, or null when
 * there is nothing to look up or the lookup fails. The constructor keeps the request in the base
 * class. Browse reads the requested ids from it, queries the Device table, deserializes each row's
 * driver and protocol configuration, and attaches a site record whose IP address comes from the
 * Site table.
 */
using log4net;
using log4net.Config;
using Rennetix.Base.Model;
using Rennetix.ConfigBothSidesItf.BrowseElt;
using Rennetix.Device;
using Rennetix.Model.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.Config.BrowseElt
{
    public class BrowseEltDevicesMgt : BrowseEltBaseMgt
    {
        /// <summary>
        /// This is null when the stored request is not a BrowseEltDevices, and Browse then treats
        /// it as an empty id list.
        /// </summary>
        public BrowseEltDevices? DevicesBrowse
        {
            get { return BrowseElt as BrowseEltDevices; }
        }

        private ILog m_log = LogManager.GetLogger(typeof(BrowseEltDevicesMgt));

        public BrowseEltDevicesMgt(BrowseEltDevices cfg) : base(cfg)
        {
        }

        public override IEnumerable<Rennetix.Base.Model.ModelBase>? Browse()
        {
            List<ModelBase> result = new List<ModelBase>();
            try
            {
                
                IQueryable<Device> devices;
                // A missing id list and an empty one both fall through to the warning branch, so
                // callers receive null rather than an empty list.
                if (DevicesBrowse is not null &&
                    DevicesBrowse.DevicesId is not null &&
                    DevicesBrowse.DevicesId.Count() > 0)

                {
                    // The query runs only when the foreach enumerates it, so database errors
                    // raised there still reach the catch block.
                    devices = DbContext.Instance.Db.Device.Where(d => DevicesBrowse.DevicesId.Contains(d.DeviceId) == true);
                    if (devices is not null)
                    {
                        foreach (var d in devices)
                        {
                            Rennetix.Model.Base.DeviceModelBase device = new Rennetix.Model.Base.DeviceModelBase();

                            device.DeviceId = d.DeviceId;
                            device.Name = d.Name;

                            Rennetix.Driver.DriverCfg driverCfg = null;
                            Rennetix.Protocol.ProtoCfg? protoCfg = null;


                            if (d.DriverCfgSerialized is not null)
                            {
                                // The "as" cast leaves the configuration null when the stored
                                // value deserializes to some other type.
                                driverCfg = d.DriverCfgSerialized.Deserialize() as Rennetix.Driver.DriverCfg;
                            }
                            if (d.ProtoCfgSerialized is not null)
                            {
                                protoCfg = d.ProtoCfgSerialized.Deserialize() as Rennetix.Protocol.ProtoCfg;
                            }

                            device.GroupName = d.GroupName;
                            // The device id is used as the configuration name, paired with the
                            // device type and both deserialized configurations.
                            device.DCSConfig = new DeviceConfig() { Name = d.DeviceId, TypeName = d.DeviceType, DriverConfig = driverCfg, ProtoConfig = protoCfg };
                            device.Site = new SiteModelBase() { SiteId = d.SiteId, Name = d.Name, IpAddress = DbContext.Instance.Db.Site.FirstOrDefault(s => s.SiteId == d.SiteId).IpAddress };

                            result.Add(device);
                        }
                    }
                    else
                    {
                        m_log.WarnFormat("Impossible to retrieve the device info!: Devices ID::{0}", DevicesBrowse.ToString());
                        result = null;
                    }
                }
                else
                {
                    m_log.WarnFormat("The list of devices ID to browse is empty!");
                    result = null;
                }
            }
            catch (Exception e)
            {
                // Any failure discards the devices already built, so the method never returns a
                // partial list.
                m_log.ErrorFormat("Browse error: {0}", e.Message);
                result = null;
            }

            return result;
        }
    }
}
