/*
 * Abstract base that holds one config element; each subclass implements DoTheJob and reports
 * success as a bool.
 */
using Rennetix.ConfigBothSidesItf.CfgElt;

namespace Rennetix.Config.CfgElt
{
    public abstract class CfgEltBaseMgt
    {
        public CfgEltBase CfgElt { get; set; }

        protected CfgEltBaseMgt( CfgEltBase cfg )
        {
            CfgElt = cfg;
        }

        public abstract bool DoTheJob();
    }
}
