/*
 * Maps each browse configuration type to its handler: the first is-test that matches builds the
 * corresponding Mgt object. A configuration of any other type, or null, falls through every test
 * and yields null, so callers must check the result.
 */
using Rennetix.ConfigBothSidesItf.BrowseElt;

namespace Rennetix.Config.BrowseElt
{
    /// <summary>
    /// Static factory
    /// </summary>
    public static class BrowseEltMgtFactory
    {
        /// <summary>
        /// Static method to create a new Browse
        /// </summary>
        public static BrowseEltBaseMgt GetBrowseElt(BrowseEltBase cfg)
        {
            if (cfg is BrowseEltDevice)
            {
                return new BrowseEltDeviceMgt(cfg as BrowseEltDevice);
            }
            if (cfg is BrowseEltSite)
            {
                return new BrowseEltSiteMgt(cfg as BrowseEltSite);
            }
            if (cfg is BrowseEltAttachDevice)
            {
                return new BrowseEltAttachDeviceMgt(cfg as BrowseEltAttachDevice);
            }

            if (cfg is BrowseEltDevices)
            {
                return new BrowseEltDevicesMgt(cfg as BrowseEltDevices);
            }
            return null;
        }
    }
}
