/*
 * Returns every site in the database as a model holding only its id and IP address, or null if the
 * query throws. SiteCfg is not consulted when building the list.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Base.Model;
using Rennetix.ConfigBothSidesItf.BrowseElt;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.Model.Base;
using Rennetix.Device;

namespace Rennetix.Config.BrowseElt
{
    public class BrowseEltSiteMgt : BrowseEltBaseMgt
    {
        public BrowseEltSiteMgt(BrowseEltSite cfg)
            : base(cfg)
        {
        }

        public BrowseEltSite? SiteCfg
        {
            get { return BrowseElt as BrowseEltSite; }
        }

        public override IEnumerable<Rennetix.Base.Model.ModelBase>? Browse()
        {
            IEnumerable<Rennetix.Base.Model.ModelBase>? result;

            try
            {
                // ToList runs the query inside the try, so database errors are caught here and not
                // in the caller's enumeration.
                result = DbContext.Instance.Db.Site
                    .Select(s => new SiteModelBase { SiteId = s.SiteId , IpAddress =s.IpAddress}).AsEnumerable().Cast<ModelBase>().ToList();
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }
    }
}
