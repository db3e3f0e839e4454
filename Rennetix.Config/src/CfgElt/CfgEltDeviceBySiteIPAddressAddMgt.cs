using log4net;
using System;
using Rennetix.ConfigBothSidesItf.CfgElt;
using Rennetix.Driver;
using Rennetix.DriverSerial;
using Rennetix.DriverEther;
using Ixvetia.Framework.Network;
namespace Rennetix.Config.CfgElt
{
    /// <summary>
    /// Adds a device to the site whose IP address is given, creating that site first when none
    /// exists.
    /// </summary>
    public class CfgEltDeviceBySiteIPAddressAddMgt : CfgEltBaseMgt
    {
        public CfgEltDeviceBySiteIPAddressAdd DeviceCfg { get { return CfgElt as CfgEltDeviceBySiteIPAddressAdd; } }

        ILog m_log = LogManager.GetLogger(typeof (CfgEltDeviceBySiteIPAddressAddMgt));
        public CfgEltDeviceBySiteIPAddressAddMgt(CfgEltDeviceBySiteIPAddressAdd cfg) : base(cfg)
        {
           
        }

        /// <summary>
        /// True only when the device row was saved.
        /// </summary>
        public override bool DoTheJob()
        {
            bool isOk = false;
            try
            {
                var device = AddDeviceToDb();
                if (device != null)
                {
                    isOk = true;
                }


            }
            catch (Exception e)
            {
                m_log.ErrorFormat("", e.Message);
            }

            return isOk;
        }

        private Rennetix.Config.Device AddDeviceToDb()
        {
            Rennetix.Config.Device deviceToAdd = null;
            if (DeviceCfg == null)
            {
                m_log.Error("Cannot add device because DeviceCfg is not initialized");
                return deviceToAdd;
            }
            try
            {
                var deviceSite = DbContext.Instance.GetSiteByIPAddress(DeviceCfg.SiteIPAddress);
                //if the site does not exist (ip to be given by the graphical tool (but make sure that this IP refers to communication to another concentrator in site network)
                if (deviceSite == null)
                {
                    try
                    {
                        //creation of the new site
                        var site = new Site();
                        site.Name = DeviceCfg.SiteIPAddress;
                        site.IpAddress = DeviceCfg.SiteIPAddress;
                        deviceSite = site;
                        DbContext.Instance.Db.AddToSite(deviceSite);
                        DbContext.Instance.Db.SaveChanges();
                    }
                    catch (Exception e)
                    {
                        // When the site cannot be created, no device is added and the method
                        // returns null; the unsaved site leaves the shared context, so that later
                        // saves do not insert it again.
                        if (deviceSite != null) DbContext.Instance.Db.Detach(deviceSite);
                        deviceSite = null;
                        m_log.ErrorFormat("Impossible to create and add this new site: {0}, Exception: {1}",
                                          DeviceCfg.SiteIPAddress, e.Message);

                    }
                }
                if (deviceSite != null)
                {
                    //set device serialized
                    byte[] driverCfgBytes = DeviceCfg.DCSConfig.DriverConfig.Serialize();
                    byte[] protoCfgBytes = DeviceCfg.DCSConfig.ProtoConfig.Serialize();

                    Rennetix.Config.Device dev = new Rennetix.Config.Device()
                        {
                            DeviceId = DeviceCfg.DeviceId,
                            Name = DeviceCfg.DeviceName,
                            SiteId = deviceSite.SiteId,
                            Site = deviceSite,
                            DeviceType = DeviceCfg.DCSConfig.TypeName,
                            DriverCfgSerialized = driverCfgBytes,
                            ProtoCfgSerialized = protoCfgBytes,
                            GroupName = DeviceCfg.GroupName
                        };
                    deviceToAdd = dev;
                    //ajout dans Db
                    DbContext.Instance.Db.AddToDevice(dev);
                    DbContext.Instance.Db.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                m_log.ErrorFormat("Unexpected error when trying to add device to the site : {0}, Exception: {1}",
                    DeviceCfg.SiteIPAddress, exc.Message);
                // The unsaved device leaves the shared context, so that later saves do not
                // insert it again.
                if (deviceToAdd != null) DbContext.Instance.Db.Detach(deviceToAdd);
                deviceToAdd = null;
            }
            return deviceToAdd;
        }
    }
}
