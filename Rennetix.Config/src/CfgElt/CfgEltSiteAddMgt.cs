/*
 * Adds a site with the configured name and IP address to the database and reports whether the save
 * succeeded.
 */
using System;
using log4net;
using Rennetix.ConfigBothSidesItf.CfgElt;

namespace Rennetix.Config.CfgElt
{
    public class CfgEltSiteAddMgt : CfgEltBaseMgt
    {
        ILog m_log = LogManager.GetLogger(typeof(CfgEltSiteAddMgt));
        public CfgEltSiteAddMgt(CfgEltSiteAdd cfg) : base(cfg)
        {
            
        }

        public CfgEltSiteAdd SiteCfg { get { return CfgElt as CfgEltSiteAdd; } }


        public override bool DoTheJob()
        {
            // Returns true only when SaveChanges completes; any exception is logged and gives
            // false.
            bool result = false;
            // The site is created outside the try so the catch can still detach it after a failed
            // save.
            Site site = new Site();
            try
            {
                ConfigSqliteEntities db = DbContext.Instance.Db;
                site.Name = SiteCfg.Name;
                site.IpAddress = SiteCfg.IpAddress;
                db.AddToSite(site);
                DbContext.Instance.Db.SaveChanges();
                result = true;
            }
            catch (Exception ex)
            {
                m_log.Error(ex);
                // The unsaved site leaves the shared context, so that later saves do not insert it
                // again.
                if (site.EntityState != System.Data.EntityState.Detached) DbContext.Instance.Db.Detach(site);
            }
            return result;
        }
    }
}
