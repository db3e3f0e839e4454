/*
 * Updates a device's stored configuration and pushes the new settings to the concentrator service.
 * DoTheJob first saves through UpdateDeviceToDb, which edits the matching row or, when none
 * exists, adds one through CfgEltDeviceAddMgt. UpdateDeviceToDcs then sends the DCSConfig over
 * WCF.
 */
using System;
using System.Linq;
using Ixvetia.Framework.Network;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.DCSClient;
using Rennetix.ConfigBothSidesItf.CfgElt;
using Rennetix.Protocol;
using log4net;
using Rennetix.Device;

namespace Rennetix.Config.CfgElt
{
    public class CfgEltDeviceUpdMgt : CfgEltBaseMgt
    {
        public CfgEltDeviceUpd DeviceCfg { get { return CfgElt as CfgEltDeviceUpd; } }
        ILog m_log= LogManager.GetLogger(typeof (CfgEltDeviceUpdMgt));

        public CfgEltDeviceUpdMgt(CfgEltDeviceUpd cfg) : base(cfg)
        {
        }

        public override bool DoTheJob()
        {
            bool isOk = false;
            try
            {
                if (DeviceCfg.Device != null)
                {
                    try
                    {
                        //update configuration in db
                        Rennetix.Config.Device device = UpdateDeviceToDb();
                        // The service is only called when the site IpAddress is empty or passes
                        // Toolbox.IsLocalIpAddress; for any other address the database change
                        // stays saved but the job returns false.
                        if (device != null && (string.IsNullOrEmpty(DeviceCfg.Device.Site.IpAddress) || Toolbox.IsLocalIpAddress(DeviceCfg.Device.Site.IpAddress)))
                        {
                            isOk = UpdateDeviceToDcs(device); 
                        }
                    } catch (Exception exc)
                    {
                        m_log.ErrorFormat("Error in Update device:{0}, error:{1}", DeviceCfg.Device, exc.Message);
                    }
                    
                }
                else
                {
                    m_log.ErrorFormat("Error in Update device, because update information is null!");
                }
            }
            catch (Exception ex)
            {
                m_log.Error(ex);
            }
            return isOk;
        }


        /// <summary>
        ///Attention serialization --> converting a model to a byte array to store it in a blob 
        /// </summary>
        private Rennetix.Config.Device UpdateDeviceToDb()
        {
            // The row is matched on both DeviceId and site, so the same id on another site is not
            // touched.
            var deviceToUpdate = DbContext.Instance.Db.Device.FirstOrDefault(d => d.DeviceId == DeviceCfg.Device.DeviceId && d.SiteId == DeviceCfg.Device.Site.SiteId);
            if (deviceToUpdate != null)
            {
                // Both blobs are serialized before any field is assigned, so an exception from
                // Serialize leaves the tracked row unchanged and reaches the catch in DoTheJob.
                byte[] driverCfgSerialized =
                   (DeviceCfg.Device.DCSConfig.DriverConfig).Serialize();
                byte[] protoCfgSerialized = (DeviceCfg.Device.DCSConfig.ProtoConfig).Serialize();
                deviceToUpdate.Name = DeviceCfg.Device.Name;
                deviceToUpdate.DeviceType = DeviceCfg.Device.DCSConfig.TypeName;
                deviceToUpdate.DriverCfgSerialized = driverCfgSerialized;
                deviceToUpdate.ProtoCfgSerialized = protoCfgSerialized;
                deviceToUpdate.GroupName = DeviceCfg.Device.GroupName;
                DbContext.Instance.Db.SaveChanges();
            }
            else
            {
                //add device
                var deviceAddCfgElt = new CfgEltDeviceAdd()
                    {
                        DeviceId = DeviceCfg.Device.DeviceId,
                        DeviceName = DeviceCfg.Device.Name,
                        GroupName = DeviceCfg.Device.GroupName,
                        SiteId = DeviceCfg.Device.Site.SiteId,
                        DCSConfig = DeviceCfg.Device.DCSConfig
                    };
                // An update for an unknown device becomes an add, with the same id, name, group,
                // site and configuration.
                var devMgt = new CfgEltDeviceAddMgt(deviceAddCfgElt);
                deviceToUpdate = devMgt.AddDeviceToDb();
            }
            return deviceToUpdate;
        }

        private bool UpdateDeviceToDcs(Device device)
        {
            bool isOk = false;
            var clientTCP = new ConcWCFClientTCP(DeviceCfg.Device.Site.IpAddress);
            // The direct cast throws when InitService returns another type, and that exception is
            // caught in DoTheJob; a null result skips the call and returns false.
            var concWCFService = (IConcWCFService)clientTCP.InitService();
            if (concWCFService != null)
            {
                try
                {
                    // A timeout returns false; the service is released in finally on every path
                    // after it was obtained.
                    isOk = concWCFService.UpdateDeviceConfiguration(DeviceCfg.Device.DeviceId, DeviceCfg.Device.DCSConfig);
                }
                catch (System.TimeoutException exc)
                {
                }
                finally
                {
                    ConcWCFClientBase.ReleaseService(concWCFService);
                }
            }
            return isOk;
        }
    }
}
