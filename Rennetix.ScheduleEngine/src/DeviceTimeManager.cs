/*
 * Pushes the host's current local time to each device of the site whose IP address
 * Toolbox.IsLocalIpAddress accepts. Synchronize first asks the configuration service for all sites
 * and takes the first local one, then browses that site's devices. For each device it opens a TCP
 * client to the site address, looks up the device's services matching the given type's name, and
 * writes DateTime.Now as a forced value to the first match. Errors are caught and logged per
 * device and per lookup, so one failing device does not stop the others.
 */
using Ixvetia.Framework.Network;
using System;
using System.Collections.Generic;
using System.Linq;
using SCd = Rennetix.ConcentratorWCFSvc;
using W = Rennetix.DCSClient;
using SC = Rennetix.ConfigClient;
using SD = Rennetix.Services.CDateTime;
using SM = Rennetix.Model.Base;
using SS = Rennetix.Services;
using SSI = Rennetix.ConfigBothSidesItf;
using SWI = Rennetix.WCFClient.Base;
using Ixvetia.Common.Misc.Extensions;
using System.Net;

using log4net;

namespace Rennetix.ScheduleEngine
{
    public class DeviceTimeManager
    {
        private static ILog s_log = LogManager.GetLogger(typeof(DeviceTimeManager));

        /// <summary>
        /// Created eagerly when the class is first used; Instance always returns this same object.
        /// </summary>
        private static DeviceTimeManager s_singleton = new DeviceTimeManager();
        public static DeviceTimeManager Instance
        {
            get
            {
                return s_singleton;
            }
        }

        /// <summary>
        /// Only updateTimeService.Name is used, as the filter for BrowseServicesNames; devices are
        /// handled one after another.
        /// </summary>
        public void Synchronize(Type updateTimeService)
        {
            RetrieveLocalDevices().ForEach(device => Synchronize(device, updateTimeService));
        }

        private void Synchronize(SM.DeviceModelBase device, Type updateTimeService)
        {
            W.ConcWCFClientTCP conc = null;
            try
            {
                conc = new W.ConcWCFClientTCP(device.Site.IpAddress);
                // If InitService returns an object that is not IConcWCFService, concWCF is null,
                // and the next call throws, which the catch below logs.
                SCd.IConcWCFService concWCF = conc.InitService() as SCd.IConcWCFService;

                List<string> servicesName = concWCF.BrowseServicesNames(device.DeviceId, updateTimeService.Name);
                if (!servicesName.IsNullOrEmpty())
                {
                    // Only the first matching service is written, and the time is read at the
                    // moment of the write.
                    SS.ICmdResult res = concWCF.WriteServiceForcedValue(device.DeviceId, servicesName.FirstOrDefault(), new SD(DateTime.Now), null);

                    if (!res.Success)
                    {
                        s_log.ErrorFormat("Could not write new Date Time to the device {0}. The error was : {1}", device.DeviceId, res.ErrorInfo);
                    }
                }
                else
                {
                    s_log.DebugFormat("The device {0} does not support System Date Time setting", device.DeviceId);
                }
            }
            catch (Exception ex)
            {
                s_log.Error(string.Format("An error occured while trying to set DateTime for the device {0}", device.DeviceId), ex);
            }
            finally
            {
                // Runs on success and on failure; conc stays null only when the client constructor
                // itself threw.
                if (conc != null)
                {
                    conc.Dispose();
                }
            }
        }

        private List<SM.DeviceModelBase> RetrieveLocalDevices()
        {
            List<SM.DeviceModelBase> devices = new List<SM.DeviceModelBase>();

            SC.Client config = new SC.Client(Constants.API_CONFIG_END_POINT);
            try
            {
                List<Rennetix.Base.Model.ModelBase> elts = config.Contract.BrowseElt(new SSI.BrowseElt.BrowseEltSite());
                // Cast throws if any element is not a SiteModelBase; the catch then logs it and an
                // empty list is returned.
                SM.SiteModelBase siteName = elts.Cast<SM.SiteModelBase>().FirstOrDefault(s => Toolbox.IsLocalIpAddress(s.IpAddress));
                if (siteName != null)
                {
                    devices = config.Contract.BrowseElt(new SSI.BrowseElt.BrowseEltDevice { DeviceId = null, SiteId = siteName.SiteId }).Cast<SM.DeviceModelBase>().ToList();
                }
                else
                {
                    // The message names the loopback address, not the addresses that were actually
                    // checked.
                    s_log.ErrorFormat("No site could be found for localhost {0}", IPAddress.Loopback);
                }
            }
            catch (Exception ex)
            {
                s_log.ErrorFormat("An error occured while trying to retrieve the list of devices : {0}", ex.ToString());
            }
            finally
            {
                // The service is released whether or not browsing succeeded.
                config.ReleaseService();
            }

            // Empty when no local site was found or browsing failed, so Synchronize then does
            // nothing.
            return devices;
        }
    }
}
