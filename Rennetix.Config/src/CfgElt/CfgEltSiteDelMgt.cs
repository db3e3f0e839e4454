/*
 * Deletes the site whose SiteId matches the configuration and saves, returning true only when a
 * site was found and the save completed without an exception.
 */
using System;
using System.Linq;
using log4net;
using Rennetix.ConfigBothSidesItf.CfgElt;

namespace Rennetix.Config.CfgElt
{
    public class CfgEltSiteDelMgt : CfgEltBaseMgt
    {
        ILog m_log = LogManager.GetLogger(typeof (CfgEltSiteDelMgt));
        public CfgEltSiteDelMgt(CfgEltSiteDel cfg) : base(cfg)
        {
            
        }

        public CfgEltSiteDel SiteCfg { get { return CfgElt as CfgEltSiteDel; } }


        public override bool DoTheJob()
        {
            bool isOk = false;
            try
            {
                //delete
                var siteToRemove = DbContext.Instance.Db.Site.FirstOrDefault(s => s.SiteId == SiteCfg.SiteId);
                // No site with that id returns false without touching the database; an error from
                // the save is logged and also gives false.
                if (siteToRemove != null)
                {
                    DbContext.Instance.Db.DeleteObject(siteToRemove);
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
