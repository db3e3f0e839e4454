/*
 * Lists device attachments as model objects, filtered by the client, device and site set on the
 * browse configuration. Browse builds a LINQ query on the shared DbContext's AttachDevice set,
 * narrows it with one Where per filled-in field, then projects each matching row into an
 * AttachDeviceModelBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Rennetix.Base.Model;
using System.Linq.Expressions;
using Rennetix.ConfigBothSidesItf.BrowseElt;
using Rennetix.Model.Base;

namespace Rennetix.Config.BrowseElt
{
    public class BrowseEltAttachDeviceMgt : BrowseEltBaseMgt
    {
        ILog m_log = LogManager.GetLogger(typeof(BrowseEltAttachDeviceMgt));
        public BrowseEltAttachDeviceMgt(BrowseEltAttachDevice cfg) : base(cfg)
        {
            
        }

        public BrowseEltAttachDevice AttachDeviceCfg { get { return BrowseElt as BrowseEltAttachDevice; } }

        public override IEnumerable<ModelBase> Browse()
        {
            IEnumerable<ModelBase> response;
            try
            {
                var query = DbContext.Instance.Db.AttachDevice.AsQueryable();
                // Filters combine with AND; an empty or null ClientId or DeviceId and a SiteId of
                // 0 add no condition, so a configuration with none of them set returns every
                // attachment.
                if (!string.IsNullOrEmpty(AttachDeviceCfg.ClientId))
                {
                    query = query.Where(row => row.ClientId == AttachDeviceCfg.ClientId);
                }

                if (!string.IsNullOrEmpty(AttachDeviceCfg.DeviceId))
                {
                    query = query.Where(row => row.DeviceId == AttachDeviceCfg.DeviceId);
                }

                if (AttachDeviceCfg.SiteId != 0)
                {
                    query = query.Where(row => row.SiteId == AttachDeviceCfg.SiteId);
                }

                // The query runs here, so a database error is caught below.
                response = query.Select(row => new AttachDeviceModelBase { ClientId = row.ClientId, DeviceId = row.DeviceId, SiteId = row.SiteId }).AsEnumerable().Cast<ModelBase>().ToList();
            }
            catch (Exception ex)
            {
                m_log.ErrorFormat("Error in BrowseEltAttachDeviceMgt.Browse :{0}", ex.Message);
                // Callers get null, not an empty list, when the query fails; an empty list means
                // no row matched.
                response = null;
            }
            return response;
        }
    }
}
