/*
 * Overwrites the IP address and name of the site matching the configuration's SiteId, returning
 * true only when the site exists and the save succeeds.
 */
using System;
using System.Linq;
using log4net;
using Rennetix.ConfigBothSidesItf.CfgElt;

namespace Rennetix.Config.CfgElt
{
    public class CfgEltSiteUpdMgt : CfgEltBaseMgt
    {
        ILog m_log = LogManager.GetLogger(typeof (CfgEltSiteUpdMgt));
        public CfgEltSiteUpdMgt(CfgEltSiteUpd cfg) : base(cfg)
        {
            
        }

        public CfgEltSiteUpd SiteCfg { get { return CfgElt as CfgEltSiteUpd; } }


        public override bool DoTheJob()
        {
            bool isOk = false;
            try
            {
                var siteToUpdate = DbContext.Instance.Db.Site.FirstOrDefault(s => s.SiteId == SiteCfg.Site.SiteId);
                // An unknown SiteId returns false with no change; the SiteId itself is never
                // altered, so it only selects the row.
                if (siteToUpdate != null)
                {
                    siteToUpdate.IpAddress = SiteCfg.Site.IpAddress;
                    siteToUpdate.Name = SiteCfg.Site.Name;
                    DbContext.Instance.Db.SaveChanges();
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
