using System;
using System.Linq;
using log4net;
using Rennetix.ConfigBothSidesItf.CfgElt;

namespace Rennetix.Config.CfgElt
{
    /// <summary>
    /// Attaches a device of a site to a client: writes the attach row, once.
    /// </summary>
    public class CfgEltDeviceAttachMgt : CfgEltBaseMgt
    {
        ILog m_log = LogManager.GetLogger(typeof(CfgEltDeviceAttachMgt));

        public CfgEltDeviceAttachMgt(CfgEltDeviceAttach cfg) : base(cfg)
        {
        }

        public CfgEltDeviceAttach AttachCfg { get { return CfgElt as CfgEltDeviceAttach; } }

        /// <summary>
        /// False when the site holds no such device or on a database error; an attach row that
        /// already exists counts as done.
        /// </summary>
        public override bool DoTheJob()
        {
            bool isOk = false;
            try
            {
                var db = DbContext.Instance.Db;
                var device = db.Device.FirstOrDefault(d => d.DeviceId == AttachCfg.DeviceId && d.SiteId == AttachCfg.SiteId);
                if (device == null)
                {
                    m_log.WarnFormat("Device {0} of site {1} does not exist, not attached to client {2}", AttachCfg.DeviceId, AttachCfg.SiteId, AttachCfg.ClientId);
                }
                else if (db.AttachDevice.Any(a => a.DeviceId == AttachCfg.DeviceId && a.SiteId == AttachCfg.SiteId && a.ClientId == AttachCfg.ClientId))
                {
                    isOk = true;
                }
                else
                {
                    db.AddToAttachDevice(AttachDevice.CreateAttachDevice(AttachCfg.DeviceId, AttachCfg.ClientId, AttachCfg.SiteId));
                    db.SaveChanges();
                    isOk = true;
                }
            }
            catch (Exception ex)
            {
                m_log.Error(ex);
            }
            return isOk;
        }
    }
}
