/*
 * Deletes devices and their attachment rows for one client, first from the DCS service and then
 * from the configuration database. The device id, site id and client id that select them come from
 * the configuration element. DoTheJob runs DeleteAttachedDevice, which picks candidate devices
 * (those with no attachments, or attached only by this client) and narrows them by device or site.
 * Under a lock it then removes each device from the DCS and, when that succeeds, from the
 * database. Deletions are queued on the shared DbContext.Instance.Db context, and the save flags
 * passed between the helpers decide when a SaveChanges call commits them to the store.
 */
using Rennetix.ConcentratorWCFSvc;
using Rennetix.ConfigBothSidesItf.CfgElt;
using Rennetix.DCSClient;
using Rennetix.Model;
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;

namespace Rennetix.Config.CfgElt
{
    public class CfgEltDeviceDelAttachMgt : CfgEltBaseMgt
    {
        private static readonly log4net.ILog s_logger = log4net.LogManager.GetLogger(typeof(CfgEltDeviceDelAttachMgt));
        /// <summary>
        /// Instance field, so the lock serializes deletion runs only among calls on the same
        /// object; separate instances are not held back by it.
        /// </summary>
        private object _deleteLock = new object();
        #region Constructors & Destructors
        public CfgEltDeviceDelAttachMgt(CfgEltDeviceDelAttach cfg) : base(cfg) { }
        #endregion

        #region Properties
        public CfgEltDeviceDelAttach DeviceCfg
        {
            // Returns null when the element passed to the constructor is not a
            // CfgEltDeviceDelAttach, since the cast uses as.
            get { return CfgElt as CfgEltDeviceDelAttach; }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Entry point; any exception escaping DeleteAttachedDevice is logged and turned into
        /// false.
        /// </summary>
        public override bool DoTheJob()
        {
            var returnval = false;
            try
            {
                returnval = DeleteAttachedDevice();
            }
            catch (Exception ex)
            {
                s_logger.Error(ex);
            }
            return returnval;
        }
        #endregion

        #region Private method
        
        private bool DeleteAttachedDevice()
        {
            // Empty id values are logged as ALL, matching how an empty value widens the selection
            // below.
            s_logger.DebugFormat("Starting delete all attached devices with the configuration DeviceId : {0}, Site Id : {1}, Client Id : {2}",
                string.IsNullOrEmpty(DeviceCfg.DeviceID) ? "ALL" : DeviceCfg.DeviceID,
                string.IsNullOrEmpty(DeviceCfg.SiteId) ? "ALL" : DeviceCfg.SiteId,
                string.IsNullOrEmpty(DeviceCfg.ClientId) ? "ALL" : DeviceCfg.ClientId);
            var result = true;
            
            try
            {
                var context = DbContext.Instance.Db;
                s_logger.DebugFormat("Determining devices withouth Attached devices or with one attached device that will be removed from the DCS");

                // An empty or non-numeric SiteId leaves isSiteIdSpecified false and siteId 0; the
                // non-numeric case is rejected further down, after both queries have already run.
                bool isSiteIdSpecified = long.TryParse(DeviceCfg.SiteId, out var siteId);
                // First set: devices with no AttachDevice row for any client.
                var devices = context.Device
                    .Where(device => !context.AttachDevice.Any(ad => ad.DeviceId == device.DeviceId))
                    .ToList();

                // Second set: devices with at least one attachment by this client and none by
                // another client. When a site id parsed, both counts also require device.SiteId ==
                // siteId, so devices on other sites get a count of 0 and drop out. The sets cannot
                // overlap because one needs zero attachment rows and the other at least one.
                // Example: a device attached by clients A and B is left out when ClientId is A.
                devices.AddRange(context.Device.Where(device => context.AttachDevice.Where(ad => ad.ClientId == DeviceCfg.ClientId)
                                                            .Where(ad => isSiteIdSpecified ? device.SiteId == siteId : true )
                                                            .Where(ad => ad.DeviceId == device.DeviceId).Count() >= 1 
                                                         &&
                                                          context.AttachDevice.Where(ad => ad.ClientId != DeviceCfg.ClientId)
                                                            .Where(ad => isSiteIdSpecified ? device.SiteId == siteId : true)
                                                            .Where(ad => ad.DeviceId == device.DeviceId).Count() == 0 )
                                            .ToList());

                // With neither DeviceID nor SiteId given, the list stays unfiltered, so every
                // unattached device and every device attached only by this client is removed.
                if (!string.IsNullOrEmpty(DeviceCfg.DeviceID))
                {
                    devices = devices.Where(d => d.DeviceId == DeviceCfg.DeviceID).ToList();
                }
                else if (isSiteIdSpecified)
                {
                    devices = devices.Where(d => d.SiteId == siteId).ToList();
                }
                else if (!string.IsNullOrEmpty(DeviceCfg.SiteId))
                {
                    s_logger.ErrorFormat("Given site Id was not a long value : {0}", DeviceCfg.SiteId);
                    return false;
                }

                lock (_deleteLock)
                {
                    // The &= keeps result false once any step fails, while the later steps still
                    // run.
                    result &= RemoveAllDevicesForCurrentSite(devices);

                    if (!string.IsNullOrEmpty(DeviceCfg.DeviceID))
                    {
                        // Removes and saves this client's attachment rows for the device. This
                        // also reaches a device left out of the list, for example one attached by
                        // another client too, so only this client's link goes and the device
                        // itself stays.
                        result &= RemoveAttachedDevice(DeviceCfg.DeviceID, true);
                    }
                    else if (isSiteIdSpecified)
                    {
                        // All of this client's AttachDevice rows whose own SiteId matches are
                        // deleted and saved, including links to devices that were not removed.
                        result &= RemoveAttachedDevices(siteId);
                    }
                }
            }
            catch (FormatException fex)
            {
                s_logger.ErrorFormat("Given device Id was not a long value : {0}. Error : {1}", DeviceCfg.DeviceID, fex.ToString());
                result = false;
            }
            catch (Exception ex)
            {
                s_logger.ErrorFormat("Unexpected error occured while trying to delete all attached devices. Error : {0}", ex.ToString());
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Works through the list in order over one DCS client connection. An empty list removes
        /// nothing and returns true. An exception anywhere in the loop skips the remaining devices
        /// and returns false.
        /// </summary>
        private bool RemoveAllDevicesForCurrentSite(List<Device> attachedDevicesToRemove)
        {
            var result = true;
            ConfigSqliteEntities context = DbContext.Instance.Db;

            try
            {
                s_logger.DebugFormat("Starting Remove All Devices for Current site and connecting to DCS Service");
                using (var dcsClient = new Rennetix.DCSClient.ConcWCFClientTCP())
                {
                    IConcWCFService dcsContract = dcsClient.InitService() as IConcWCFService;

                    // Only the last device's database removal passes save true, so successful
                    // deletions are queued and then committed together by one SaveChanges; the
                    // comparison is by reference.
                    var lastDevice = attachedDevicesToRemove.LastOrDefault();
                    attachedDevicesToRemove.ForEach(deviceToRemove =>
                    {
                        s_logger.DebugFormat("Get Device configuration from DCS for Device {0}", deviceToRemove.DeviceId);

                        if (RemoveAttachedDeviceFromDCS(dcsContract, deviceToRemove))
                        {
                            // Each iteration and-s into result, so any device failure is
                            // reflected in the value returned.
                            result &= RemoveAttachedDeviceFromDB(deviceToRemove, deviceToRemove == lastDevice);
                        }
                        else
                        {
                            s_logger.InfoFormat("Failed removing device {0} in DCS", deviceToRemove.DeviceId);

                            s_logger.Debug("Save remove device");

                            // A DCS failure commits whatever earlier devices had queued. Example:
                            // with A, B, C where A and B succeed and C fails, A and B were only
                            // queued, and this call saves them. If B fails instead, A is saved
                            // here and C is saved later as the last device.
                            context.SaveChanges(SaveOptions.AcceptAllChangesAfterSave | SaveOptions.DetectChangesBeforeSave);

                            s_logger.Debug("Devices removed succesfuly in Config Database");

                            result = false;
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                s_logger.ErrorFormat("Unknown error occured while removing All Devices from Current site. Error : {0}", ex.ToString());
                result = false;
            }

            s_logger.DebugFormat("End removing devices from Config and DCS. Current result is {0}", result);

            return result;
        }

        /// <summary>
        /// Queues deletion of this client's attachment rows for the device, then of the device
        /// itself. Both reach the store only when save is true or a later SaveChanges runs on the
        /// shared context. Exceptions from Refresh, DeleteObject or SaveChanges are not caught here
        /// and reach RemoveAllDevicesForCurrentSite's handler. If attachment removal fails, the
        /// device is left in place and false is returned.
        /// </summary>
        private bool RemoveAttachedDeviceFromDB(Device deviceToRemove, bool save)
        {
            bool result = true;
            ConfigSqliteEntities context = DbContext.Instance.Db;

            if (RemoveAttachedDevice(deviceToRemove.DeviceId, false))
            {
                s_logger.Debug("Remove device");

                // StoreWins reloads the device from the store, discarding local changes to it,
                // before it is marked deleted.
                context.Refresh(RefreshMode.StoreWins, deviceToRemove);
                context.DeleteObject(deviceToRemove);

                if(save)
                {
                    s_logger.Debug("Save remove device");

                    context.SaveChanges(SaveOptions.AcceptAllChangesAfterSave | SaveOptions.DetectChangesBeforeSave);

                    s_logger.Debug("Devices removed succesfuly in Config Database");
                }
                
            }
            else
            {
                s_logger.ErrorFormat("Device {0}  Not removed succesfuly in Config Database", deviceToRemove.DeviceId);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Targets only rows with this client id and the given device id, so rows of other clients
        /// stay. Zero matching rows counts as success. With save false, the deletions stay pending
        /// on the shared context for the caller to commit.
        /// </summary>
        private bool RemoveAttachedDevice(string deviceId, bool save)
        {
            var result = true;
            s_logger.DebugFormat("Removing attached::Device={0}::Save={1}", deviceId, save);
            try
            {

                var context = DbContext.Instance.Db;

                s_logger.DebugFormat("Browsing all Attached devices with client ID {0} and deviceId {1}", DeviceCfg.ClientId, deviceId);

                var itemsToRemove = context.AttachDevice.Where((item) => item.ClientId == DeviceCfg.ClientId &&
                                                                         item.DeviceId == deviceId);

                // Count() runs the query once, and the foreach below runs it again to load the
                // rows.
                if (itemsToRemove != null && itemsToRemove.Count() > 0)
                {

                    s_logger.Debug("Removing each attached device");

                    foreach (var itemToRemove in itemsToRemove)
                    {
                        context.Refresh(RefreshMode.StoreWins, itemToRemove);
                        context.DeleteObject(itemToRemove);
                    }

                    s_logger.Debug("Save removing each attached device");

                    if (save)
                    {
                        context.SaveChanges(SaveOptions.AcceptAllChangesAfterSave | SaveOptions.DetectChangesBeforeSave);
                    }               
                }

            }
            catch (Exception ex)
            {
                s_logger.ErrorFormat("Error while trying to remove attached device {0}. Error : {1}", deviceId, ex.ToString());
                result = false;
            }

            s_logger.DebugFormat("Removing attached device {0}. Current result is {1}", deviceId, result);
            return result;
        }

        /// <summary>
        /// Matches on the AttachDevice row's SiteId and this client id, and saves when anything
        /// matched; zero matches returns true without saving.
        /// </summary>
        private bool RemoveAttachedDevices(long siteId)
        {
            var result = true;

            s_logger.DebugFormat("Removing all attached Devices matching site Id {0} and client Id {1}", siteId, DeviceCfg.ClientId);

            try
            {
                var context = DbContext.Instance.Db;

                var itemsToRemove = context.AttachDevice.Where((item) => item.ClientId == DeviceCfg.ClientId &&
                                                                         item.SiteId == siteId );

                if (itemsToRemove != null && itemsToRemove.Count() > 0)
                {
                    foreach (var itemToRemove in itemsToRemove)
                    {
                        context.Refresh(RefreshMode.StoreWins, itemToRemove);
                        context.DeleteObject(itemToRemove);
                    }

                    context.SaveChanges(SaveOptions.AcceptAllChangesAfterSave | SaveOptions.DetectChangesBeforeSave);
                }

            }
            catch (Exception ex)
            {
                s_logger.ErrorFormat("Error while trying to remove attached devices with site {0}. Error : {1}", siteId, ex.ToString());
                result = false;
            }

            s_logger.DebugFormat("Removing all attached Devices matching site Id {0} and client Id {1}. Current result is {2}", siteId, DeviceCfg.ClientId, result);
            return result;
        }

        /// <summary>
        /// The DCS is asked by device id only; the site IP, null when the device has no site,
        /// appears only in log messages. A false reply or any exception counts as failure, and
        /// RemoveAllDevicesForCurrentSite then keeps the device in the database.
        /// </summary>
        private bool RemoveAttachedDeviceFromDCS(IConcWCFService service, Device device)
        {
            var result = true;
            
            var ipAddress = (device.Site?.IpAddress);

            try
            {
                s_logger.DebugFormat("Try to delete Device {0} from DCS {1}", device.DeviceId, ipAddress);

                if (service.RemoveDevice(device.DeviceId))
                {
                    s_logger.DebugFormat("Device {0} removed from DCS {1}", device.DeviceId, ipAddress);
                }    
                else
                {
                    s_logger.WarnFormat("Device {0} NOT removed from DCS {1}", device.DeviceId, ipAddress);
                    result = false;
                }
                
            }
            catch (Exception ex)
            {
                s_logger.ErrorFormat("Error while trying to remove device {0} from DCS {1}. Error : {2}", device.DeviceId, ipAddress, ex);
                result = false;
            }

            return result;
        }

        #endregion
    }
}
