/*
 * Base for browse handlers: the constructor stores the configuration in BrowseElt, subclasses
 * implement Browse, and Db exposes the shared DbContext instance.
 */
using Rennetix.Base.Model;
using System.Collections.Generic;
using Rennetix.ConfigBothSidesItf.BrowseElt;

namespace Rennetix.Config.BrowseElt
{
    public abstract class BrowseEltBaseMgt
    {

        public abstract IEnumerable<ModelBase> Browse();

        public BrowseEltBase BrowseElt { get; set; }


        protected BrowseEltBaseMgt(BrowseEltBase cfg)
        {
            BrowseElt = cfg;
        }
        public ConfigSqliteEntities Db {
            get { return DbContext.Instance.Db; }
        }
    }
}
