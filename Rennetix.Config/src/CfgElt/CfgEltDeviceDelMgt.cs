/*
 * Deletes a device from the configuration database and then asks the site's concentrator service
 * to drop it. DoTheJob removes the row matched by site and device id, then RemoveDeviceFromDcs
 * opens a WCF client to the site's IpAddress, calls RemoveDevice and releases the service.
 */
using System;
using System.Linq;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.DCSClient;
using Rennetix.ConfigBothSidesItf.CfgElt;
using log4net;

namespace Rennetix.Config.CfgElt
{
    public class CfgEltDeviceDelMgt : CfgEltBaseMgt
    {
        public CfgEltDeviceDel DeviceCfg { get { return CfgElt as CfgEltDeviceDel; } }

        public CfgEltDeviceDelMgt(CfgEltDeviceDel cfg) : base(cfg)
        {
           
        }

        private static ILog s_logger = LogManager.GetLogger(typeof (CfgEltDeviceDelMgt));

        public override bool DoTheJob()
        {
            bool isOk = false;
            try
            {
                var dev =
                    DbContext.Instance.Db.Device.FirstOrDefault(
                        d => d.SiteId == DeviceCfg.Device.Site.SiteId && d.DeviceId == DeviceCfg.Device.DeviceId);

                if (dev != null)
                {
                    DbContext.Instance.Db.DeleteObject(dev);
                    DbContext.Instance.Db.SaveChanges();
                }
               // Runs whether or not a row was found, and its result is ignored: the job reports
               // true once both steps finish without throwing.
               RemoveDeviceFromDcs();
                isOk = true;
            }
            catch (Exception ex)
            {
               s_logger.Error(ex);
            }

            return isOk;
        }

        private bool RemoveDeviceFromDcs()
        {
            bool isOk = false;
             var clientTCP = new ConcWCFClientTCP(DeviceCfg.Device.Site.IpAddress);
            var concWCFService = clientTCP.InitService() as IConcWCFService;
            if (concWCFService != null)
            {
                try
                {
                    // A timeout leaves the result false; the finally block releases the service on
                    // every path once it was obtained.
                    isOk = concWCFService.RemoveDevice(DeviceCfg.Device.DeviceId);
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
