/*
 * Maps each configuration-change type, for devices, device attachments and sites, to the handler
 * whose DoTheJob applies it. Tests run in order and the first match wins, so a new type that
 * derives from a listed one must be tested before it.
 */
using Rennetix.ConfigBothSidesItf.CfgElt;

namespace Rennetix.Config.CfgElt
{
    /// <summary>
    /// Static factory
    /// </summary>
    public static class CfgEltMgtFactory
    {
        /// <summary>
        /// Static method to create a new Config
        /// </summary>
        public static CfgEltBaseMgt GetCfgElt(CfgEltBase cfg)
        {
            if (cfg is CfgEltDeviceAdd)
            {
                return new CfgEltDeviceAddMgt(cfg as CfgEltDeviceAdd);
            }
            if (cfg is CfgEltDeviceBySiteIPAddressAdd)
            {
                return new CfgEltDeviceBySiteIPAddressAddMgt(cfg as CfgEltDeviceBySiteIPAddressAdd);
            }
            if (cfg is CfgEltDeviceUpd)
            {
                return new CfgEltDeviceUpdMgt(cfg as CfgEltDeviceUpd);
            }
            if (cfg is CfgEltDeviceDel)
            {
                return new CfgEltDeviceDelMgt(cfg as CfgEltDeviceDel);
            }
            if (cfg is CfgEltDeviceAttach)
            {
                return new CfgEltDeviceAttachMgt(cfg as CfgEltDeviceAttach);
            }
            if (cfg is CfgEltDeviceDelAttach)
            {
                return new CfgEltDeviceDelAttachMgt(cfg as CfgEltDeviceDelAttach);
            }
            if (cfg is CfgEltSiteAdd)
            {
                return new CfgEltSiteAddMgt(cfg as CfgEltSiteAdd);
            }
            if (cfg is CfgEltSiteUpd)
            {
                return new CfgEltSiteUpdMgt(cfg as CfgEltSiteUpd);
            }
            if (cfg is CfgEltSiteDel)
            {
                return new CfgEltSiteDelMgt(cfg as CfgEltSiteDel);
            }
            // Any other type, and a null configuration, fall through every test and return null,
            // which callers must check before calling DoTheJob.
            return null;
        }
    }
}
